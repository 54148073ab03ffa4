/*
 * Holds one entrant's name data, class, random start key and score tables, and turns those tables
 * into results. Scores arrive one table at a time through punkteSpeichern as 3×13 arrays.
 * berechneFlug1/2/3Ergebnis and berechneBauErgebnis weight each of the 13 columns by a coefficient
 * and sum the three rows. normalisiertePunkteSpeichern then scales these raw results against
 * maxima supplied by the caller, and berechneGesamtErgebnis adds the scaled values, so it must run
 * after scaling to see current numbers. Points passed to baupunkteUebernehmen replace the computed
 * Bau result, and CompareTo orders entrants by GesamtErgebnis.
 */
using System;
using System.Collections.Generic;

namespace Auswertung2019
{
    [Serializable]
    public class Teilnehmer:IComparable
    {
        /// <summary>
        /// Random key in thousandths from 0.000 to 0.999, set at construction. The start list is
        /// sorted ascending by it, and startkennzahlAendern can overwrite it.
        /// </summary>
        public float Startkennzahl { get; private set; }
        /// <summary>
        /// Expected to be 0 to 3. It chooses the Bau coefficient set; 2 lowers the scaled Bau
        /// maximum to 500 instead of 1000, and 3 gets no Bau points at all.
        /// </summary>
        public byte Klasse;

        public string Modell;
        public string Nachname;
        public string Verband;
        public string Vorname;
        /// <summary>
        /// Raw weighted sums from the berechne methods; the Normalisiert values below are these
        /// scaled against the maxima passed to normalisiertePunkteSpeichern.
        /// </summary>
        public double  Flug1Ergebnis { get; private set; }
        public double Flug2Ergebnis { get; private set; }
        public double Flug3Ergebnis { get; private set; }
        public double BauErgebnis { get; private set; }
        public double Flug1ErgebnisNormalisiert { get; private set; }
        public double Flug2ErgebnisNormalisiert { get; private set; }
        public double Flug3ErgebnisNormalisiert { get; private set; }
        public double BauErgebnisNormalisiert { get; private set; }
        public double GesamtErgebnis { get; private set; }
        /// <summary>
        /// Set by baupunkteUebernehmen; while true, berechneBauErgebnis keeps BauErgebnis as given
        /// instead of summing the Bau table.
        /// </summary>
        public bool baupunkteAusTeilwettbewerb1;
        /// <summary>
        /// Weight per scoring column, shared by all three flights; index 9 also drives the
        /// Kopfstand deduction.
        /// </summary>
        private int[] flugKoeffizienten;
        /// <summary>
        /// Weight per Bau column; all zeros for Klasse 3, so its computed BauErgebnis is always 0.
        /// </summary>
        private int[] bauKoeffizienten;
        /// <summary>
        /// Three rows by 13 columns; the berechne methods read indices 0..2 and 0..12, so a smaller
        /// array stored through punkteSpeichern throws IndexOutOfRangeException when results are
        /// computed.
        /// </summary>
        public double[,] Flug1 { get; private set; }
        public double[,] Flug2 { get; private set; }
        public double[,] Flug3 { get; private set; }
        public double[,] Bau { get; private set; }
        /// <summary>
        /// One flag per flight, index 0..2 matching Flug1..Flug3, set by punkteSpeichern.
        /// </summary>
        public bool[] Kopfstand { get; private set; }
        public bool[] PuppeNichtSichtbar { get; private set; }
        // One generator for all entrants: one per entrant would be seeded from the clock, and
        // entrants created in quick succession would draw the same Startkennzahl.
        private static Random random = new Random();



        public Teilnehmer(string vorname, string nachname, string verband, string modell, byte klasse)
        {
            this.Vorname = vorname;
            this.Nachname = nachname;
            this.Verband = verband;
            this.Modell = modell;
            this.Klasse = klasse;

            Flug1 = new double[3, 13];
            Flug2 = new double[3, 13];
            Flug3 = new double[3, 13];
            Bau = new double[3, 13];

            this.GesamtErgebnis = random.Next(100, 1000);

            flugKoeffizienten = new int[13];
            flugKoeffizienten[0] = 11;
            flugKoeffizienten[1] = 7;
            flugKoeffizienten[2] = 7;
            flugKoeffizienten[3] = 7;
            flugKoeffizienten[4] = 7;
            flugKoeffizienten[5] = 7;
            flugKoeffizienten[6] = 7;
            flugKoeffizienten[7] = 7;
            flugKoeffizienten[8] = 7;
            flugKoeffizienten[9] = 11;
            flugKoeffizienten[10] = 4;
            flugKoeffizienten[11] = 9;
            flugKoeffizienten[12] = 9;

            if (klasse == 3)
            {
                bauKoeffizienten = new int[13];
            }
            else if (klasse == 2)
            {
                bauKoeffizienten = new int[13];
                bauKoeffizienten[0] = 13;
                bauKoeffizienten[1] = 13;
                bauKoeffizienten[2] = 13;
                bauKoeffizienten[3] = 7;
                bauKoeffizienten[4] = 3;
                bauKoeffizienten[5] = 10;
                bauKoeffizienten[6] = 5;
                bauKoeffizienten[7] = 16;
                bauKoeffizienten[8] = 20;
                bauKoeffizienten[9] = 0;
                bauKoeffizienten[10] = 0;
                bauKoeffizienten[11] = 0;
                bauKoeffizienten[12] = 0;
            }
            else
            {
                bauKoeffizienten = new int[13];
                bauKoeffizienten[0] = 13;
                bauKoeffizienten[1] = 13;
                bauKoeffizienten[2] = 13;
                bauKoeffizienten[3] = 3;
                bauKoeffizienten[4] = 2;
                bauKoeffizienten[5] = 8;
                bauKoeffizienten[6] = 3;
                bauKoeffizienten[7] = 7;
                bauKoeffizienten[8] = 7;
                bauKoeffizienten[9] = 12;
                bauKoeffizienten[10] = 5;
                bauKoeffizienten[11] = 9;
                bauKoeffizienten[12] = 5;
            }

            for (int flugdurchlauf = 0; flugdurchlauf < 3; flugdurchlauf++)
            {
                for (int wertungsart = 0; wertungsart < 13; wertungsart++)
                {
                    this.Flug1[flugdurchlauf, wertungsart] = 0;
                    this.Flug2[flugdurchlauf, wertungsart] = 0;
                    this.Flug3[flugdurchlauf, wertungsart] = 0;
                    this.Bau[flugdurchlauf, wertungsart] = 0;

                }
            }

            Kopfstand = new bool[3];
            PuppeNichtSichtbar = new bool[3];

            Startkennzahl = random.Next(1000) / 1000.0f;
        }

        /// <summary>
        /// Takes a Bau result computed elsewhere. normalisiertePunkteSpeichern still scales it like
        /// a computed one.
        /// </summary>
        public void baupunkteUebernehmen(double baupunkte)
        {
            baupunkteAusTeilwettbewerb1 = true;
            this.BauErgebnis = baupunkte;
        }

        /// <summary>
        /// art 0 to 2 store a flight table together with its two penalty flags; 3 stores the Bau
        /// table and ignores the flags; any other value changes nothing. The array reference itself
        /// is kept, so later writes by the caller to that array change this entrant's scores.
        /// </summary>
        public void punkteSpeichern(int art, double[,] punkte, bool kopfstand = false, bool puppeNichtSichtbar = false)
        {
            switch (art)
            {
                case 0:
                    Flug1 = punkte;
                    Kopfstand[0] = kopfstand;
                    PuppeNichtSichtbar[0] = puppeNichtSichtbar;
                    break;
                case 1:
                    Flug2 = punkte;
                    Kopfstand[1] = kopfstand;
                    PuppeNichtSichtbar[1] = puppeNichtSichtbar;
                    break;
                case 2:
                    Flug3 = punkte;
                    Kopfstand[2] = kopfstand;
                    PuppeNichtSichtbar[2] = puppeNichtSichtbar;
                    break;
                case 3:
                    Bau = punkte;
                    break;
            }
        }

        /// <summary>
        /// Ascending by GesamtErgebnis, so a sort puts the lowest total first. A non-Teilnehmer
        /// argument throws InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public int CompareTo(Object obj)
        {
            Teilnehmer otherTeilnehmer = (Teilnehmer)obj;
            return this.GesamtErgebnis.CompareTo(otherTeilnehmer.GesamtErgebnis);
        }

        /// <summary>
        /// Example: column 0 (weight 11) with rows 8, 7 and 9 adds 11 × 24 = 264. The Kopfstand
        /// deduction is 30 % of column 9's weighted sum; rows 6, 6, 6 take off 11 × 5.4 = 59.4. The
        /// 10 % cut for PuppeNichtSichtbar comes afterwards and applies to what remains, e.g. 450
        /// becomes 405.
        /// </summary>
        public void berechneFlug1Ergebnis()
        {
            Flug1Ergebnis = 0;

            for (int wertungsart = 0; wertungsart < 13; wertungsart++)
            {
                Flug1Ergebnis += flugKoeffizienten[wertungsart] * (Flug1[0, wertungsart] + Flug1[1, wertungsart] + Flug1[2, wertungsart]);
            }

            if (Kopfstand[0])
            {
                Flug1Ergebnis -= flugKoeffizienten[9] * (Flug1[0, 9] * 0.3 + Flug1[1, 9] * 0.3 + Flug1[2, 9] * 0.3);
                
            }

            if (PuppeNichtSichtbar[0])
            {
                Flug1Ergebnis -= Flug1Ergebnis / 10.0;
               
            }
        }

        /// <summary>
        /// Same steps as berechneFlug1Ergebnis on Flug2 with flag index 1; multiplying by 0.1 gives
        /// the same cut as dividing by 10.
        /// </summary>
        public void berechneFlug2Ergebnis()
        {
            Flug2Ergebnis = 0;

            for (int wertungsart = 0; wertungsart < 13; wertungsart++)
            {
                Flug2Ergebnis += flugKoeffizienten[wertungsart] * (Flug2[0, wertungsart] + Flug2[1, wertungsart] + Flug2[2, wertungsart]);
            }

            if (Kopfstand[1])
            {
                Flug2Ergebnis -= flugKoeffizienten[9] * (Flug2[0, 9] * 0.3 + Flug2[1, 9] * 0.3 + Flug2[2, 9] * 0.3);

            }
            if (PuppeNichtSichtbar[1])
            {
                Flug2Ergebnis -= Flug2Ergebnis * 0.1;
            }
        }

        /// <summary>
        /// Same steps on Flug3 with flag index 2.
        /// </summary>
        public void berechneFlug3Ergebnis()
        {
            Flug3Ergebnis = 0;

            for (int wertungsart = 0; wertungsart < 13; wertungsart++)
            {
                Flug3Ergebnis += flugKoeffizienten[wertungsart] * (Flug3[0, wertungsart] + Flug3[1, wertungsart] + Flug3[2, wertungsart]);
            }

            if (Kopfstand[2])
            {
                Flug3Ergebnis -= flugKoeffizienten[9] * (Flug3[0, 9] * 0.3 + Flug3[1, 9] * 0.3 + Flug3[2, 9] * 0.3);

            }

            if (PuppeNichtSichtbar[2])
            {
                Flug3Ergebnis -= Flug3Ergebnis * 0.1;


            }
        }

        /// <summary>
        /// Klasse 2 example: rows 10, 9 and 8 in column 8 (weight 20) add 20 × 27 = 540. When
        /// points were taken over, it returns at once, and BauErgebnis keeps the value from
        /// baupunkteUebernehmen.
        /// </summary>
        public void berechneBauErgebnis()
        {
            if (baupunkteAusTeilwettbewerb1)
            {
                return;
            }

            this.BauErgebnis = 0;

            for (int wertungsart = 0; wertungsart < 13; wertungsart++)
            {
                this.BauErgebnis += bauKoeffizienten[wertungsart] * (Bau[0, wertungsart] + Bau[1, wertungsart] + Bau[2, wertungsart]);
            }
        }

        /// <summary>
        /// Drops the lowest flight only if all three scaled flights are above 0; otherwise nothing
        /// is dropped. Example: flights 1000, 800 and 900 with Bau 500 give 1000 + 800 + 900 + 500
        /// − 800 = 2400. It reads the stored scaled values, so normalisiertePunkteSpeichern must
        /// run first.
        /// </summary>
        public void berechneGesamtErgebnis()
        {
            List<double> normalisierteErgebnisse = new List<double>();
            double schlechtestesErgebnis = 0.0;
            if (Flug1ErgebnisNormalisiert > 0 && Flug2ErgebnisNormalisiert > 0 && Flug3ErgebnisNormalisiert > 0)
            {
                schlechtestesErgebnis = Flug1ErgebnisNormalisiert;
                normalisierteErgebnisse.Add(Flug2ErgebnisNormalisiert);
                normalisierteErgebnisse.Add(Flug3ErgebnisNormalisiert);

                foreach (double ergebnis in normalisierteErgebnisse)
                {
                    if (schlechtestesErgebnis > ergebnis)
                    {
                        schlechtestesErgebnis = ergebnis;
                    }
                }
            }


            GesamtErgebnis = Flug1ErgebnisNormalisiert + Flug2ErgebnisNormalisiert + Flug3ErgebnisNormalisiert + BauErgebnisNormalisiert - schlechtestesErgebnis;
        }

        /// <summary>
        /// Scales each raw result so that the maximum passed in maps to 1000 (Bau maps to 1000, or
        /// 500 for Klasse 2), rounded to two decimals. Example: maxFlug1 250 and Flug1Ergebnis 200
        /// give 1000 / 250 × 200 = 800.00. A maximum of 0 sets the value to 0 instead of dividing,
        /// and Klasse 3 always gets 0 for Bau.
        /// </summary>
        public void normalisiertePunkteSpeichern(double maxFlug1, double maxFlug2, double maxFlug3, double maxBau)
        {
            double maxBauPunkte = 1000;
            if (Klasse == 2)
            {
                maxBauPunkte = 500;
            }
            if (maxFlug1 != 0)
            {
                Flug1ErgebnisNormalisiert = System.Math.Round(1000 / maxFlug1 * Flug1Ergebnis, 2);
            }
            else
            {
                Flug1ErgebnisNormalisiert = 0;
            }
            if (maxFlug2 != 0)
            {
                Flug2ErgebnisNormalisiert = System.Math.Round(1000 / maxFlug2 * Flug2Ergebnis, 2);
            }
            else
            {
                Flug2ErgebnisNormalisiert = 0;
            }
            if (maxFlug3 != 0)
            {
                Flug3ErgebnisNormalisiert = System.Math.Round(1000 / maxFlug3 * Flug3Ergebnis, 2);
            }
            else
            {
                Flug3ErgebnisNormalisiert = 0;
            }

            if (maxBau != 0 && this.Klasse != 3)
            {
                BauErgebnisNormalisiert = System.Math.Round(maxBauPunkte / maxBau * BauErgebnis, 2);
            }
            else
            {
                BauErgebnisNormalisiert = 0;
            }

        }

        /// <summary>
        /// Replaces the random key; the next teilnehmerNachStartkennzahlSortieren places the
        /// entrant by the new value.
        /// </summary>
        public void startkennzahlAendern(float neueStartkennzahl)
        {
            this.Startkennzahl = neueStartkennzahl;
        }
    }
}
