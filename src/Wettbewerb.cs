/*
 * Keeps the entrants of one competition in four lists by class (0 F4C, 1 F4G, 2 F4H, 3
 * Einsteiger), creates and finds them, and drives scoring and start order.
 * berechneGesamtergebnisse first computes every entrant's raw flight and Bau results.
 * ergebnisseNormalisieren then finds the highest raw value of each result within each class,
 * passes those maxima to every entrant of that class for scaling, and finally recomputes all
 * totals from the scaled values. teilnehmerNachStartkennzahlSortieren reorders each list in place
 * by start key, which also changes the positions getTeilnehmer uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Auswertung2019
{
    [Serializable]
    public class Wettbewerb
    {

        public string Ort { get; private set; }
        /// <summary>
        /// Taken from the system clock's year when the object is created, not from any result data.
        /// </summary>
        public int Jahr { get; private set; }

        /// <summary>
        /// Status values exposed through properties; no method here reads or changes them.
        /// </summary>
        private bool startlisteErstellt;
        private bool nachrueckender;
        private bool tnAendern;
        private List<Teilnehmer> tnF4C = new List<Teilnehmer>();
        private List<Teilnehmer> tnF4G = new List<Teilnehmer>();
        private List<Teilnehmer> tnF4H = new List<Teilnehmer>();
        private List<Teilnehmer> tnEinsteiger = new List<Teilnehmer>();
        private string tnAendernString = "";

        /// <summary>
        /// A setter replaces the whole list. The methods here use both the backing fields and these
        /// properties, so both see the new list.
        /// </summary>
        internal List<Teilnehmer> TnF4C { get => tnF4C; set => tnF4C = value; }
        internal List<Teilnehmer> TnF4G { get => tnF4G; set => tnF4G = value; }
        internal List<Teilnehmer> TnF4H { get => tnF4H; set => tnF4H = value; }
        internal List<Teilnehmer> TnEinsteiger { get => tnEinsteiger; set => tnEinsteiger = value; }
        public bool StartlisteErstellt { get => startlisteErstellt; set => startlisteErstellt = value; }
        public bool Nachrueckender { get => nachrueckender; set => nachrueckender = value; }
        public bool TnAendern { get => tnAendern; set => tnAendern = value; }
        public string TnAendernString { get => tnAendernString; set => tnAendernString = value; }

        public Wettbewerb(string ort)
        {
            this.Ort = ort;
            this.Jahr = DateTime.Now.Year;
        }

        /// <summary>
        /// Klasse selects the list. A value above 3 still builds and returns an entrant but stores
        /// it in no list, so that entrant is never scored or found by getTeilnehmer. Duplicates are
        /// not checked.
        /// </summary>
        public Teilnehmer addTeilnehmer(string vorname, string nachname, string verband, string modell, byte klasse)
        {
            Teilnehmer neuerTeilnehmer = new Teilnehmer(vorname, nachname, verband, modell, klasse);

            switch (klasse)
            {
                case 0:
                    TnF4C.Add(neuerTeilnehmer);
                    break;
                case 1:
                    TnF4G.Add(neuerTeilnehmer);
                    break;
                case 2:
                    TnF4H.Add(neuerTeilnehmer);
                    break;
                case 3:
                    TnEinsteiger.Add(neuerTeilnehmer);
                    break;
            }

            return neuerTeilnehmer;
        }

        /// <summary>
        /// Treats the lists as one sequence in the order F4C, F4G, F4H, Einsteiger. Example: with 3
        /// F4C and 2 F4G entrants, nummer 4 gives TnF4G[1], and nummer 5 gives the first F4H
        /// entrant, or the first Einsteiger if F4H is empty. Negative or too large numbers throw
        /// ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public Teilnehmer getTeilnehmer(int nummer)
        {
            if (nummer < tnF4C.Count)
            {
                return TnF4C[nummer];
            }
            else if (nummer < tnF4C.Count + tnF4G.Count)
            {
                return TnF4G[nummer - tnF4C.Count];
            }
            else if (nummer < tnF4C.Count + tnF4G.Count + tnF4H.Count)
            {
                return TnF4H[nummer - (tnF4C.Count + tnF4G.Count)];
            }
            else
            {
                return TnEinsteiger[nummer - (tnF4C.Count + tnF4G.Count + tnF4H.Count)];
            }
        }

        /// <summary>
        /// Index within one class list. An unknown klasse returns null, and an out-of-range nummer
        /// throws ArgumentOutOfRangeException from ElementAt.
        /// </summary>
        public Teilnehmer getTeilnehmer(int klasse, int nummer)
        {
            Teilnehmer tn = null;
            switch (klasse)
            {
                case 0:
                    tn = TnF4C.ElementAt(nummer);
                    break;
                case 1:
                    tn = TnF4G.ElementAt(nummer);
                    break;
                case 2:
                    tn = TnF4H.ElementAt(nummer);
                    break;
                case 3:
                    tn = TnEinsteiger.ElementAt(nummer);
                    break;
            }
            return tn;
        }



        /// <summary>
        /// Raw results must exist before scaling reads them. The totals computed in these loops are
        /// replaced by the ones ergebnisseNormalisieren computes last from fresh scaled values.
        /// </summary>
        public void berechneGesamtergebnisse()
        {
            foreach (Teilnehmer tn in tnF4C)
            {
                tn.berechneFlug1Ergebnis();
                tn.berechneFlug2Ergebnis();
                tn.berechneFlug3Ergebnis();
                tn.berechneBauErgebnis();
                tn.berechneGesamtErgebnis();
            }

            foreach (Teilnehmer tn in tnF4G)
            {
                tn.berechneFlug1Ergebnis();
                tn.berechneFlug2Ergebnis();
                tn.berechneFlug3Ergebnis();
                tn.berechneBauErgebnis();
                tn.berechneGesamtErgebnis();
            }

            foreach (Teilnehmer tn in tnF4H)
            {
                tn.berechneFlug1Ergebnis();
                tn.berechneFlug2Ergebnis();
                tn.berechneFlug3Ergebnis();
                tn.berechneBauErgebnis();
                tn.berechneGesamtErgebnis();

            }

            foreach (Teilnehmer tn in tnEinsteiger)
            {
                tn.berechneFlug1Ergebnis();
                tn.berechneFlug2Ergebnis();
                tn.berechneFlug3Ergebnis();
                tn.berechneBauErgebnis();
                tn.berechneGesamtErgebnis();
            }

            ergebnisseNormalisieren();
        }

        /// <summary>
        /// Each class is scaled only against itself, because the maxima restart at 0 before every
        /// class. Starting at 0 also means that a class with no entrants, or with no result above
        /// 0, passes a maximum of 0, which normalisiertePunkteSpeichern turns into 0 points instead
        /// of dividing.
        /// </summary>
        public void ergebnisseNormalisieren()
        {
            double maxFlug1Ergebnis = 0.0;
            double maxFlug2Ergebnis = 0.0;
            double maxFlug3Ergebnis = 0.0;
            double maxBauPunkte = 0.0;

            #region F4C

            foreach (Teilnehmer tn in TnF4C)
            {
                if (maxFlug1Ergebnis < tn.Flug1Ergebnis)
                {
                    maxFlug1Ergebnis = tn.Flug1Ergebnis;
                }

                if (maxFlug2Ergebnis < tn.Flug2Ergebnis)
                {
                    maxFlug2Ergebnis = tn.Flug2Ergebnis;
                }

                if (maxFlug3Ergebnis < tn.Flug3Ergebnis)
                {
                    maxFlug3Ergebnis = tn.Flug3Ergebnis;
                }

                if (maxBauPunkte < tn.BauErgebnis)
                {
                    maxBauPunkte = tn.BauErgebnis;
                }
            }

            // A second pass is needed because every entrant's scale depends on the finished maxima
            // of the whole class.
            foreach (Teilnehmer tn in TnF4C)
            {
                tn.normalisiertePunkteSpeichern(maxFlug1Ergebnis, maxFlug2Ergebnis, maxFlug3Ergebnis, maxBauPunkte);

            }
            #endregion

            maxFlug1Ergebnis = 0.0;
            maxFlug2Ergebnis = 0.0;
            maxFlug3Ergebnis = 0.0;
            maxBauPunkte = 0.0;

            #region F4G

            foreach (Teilnehmer tn in TnF4G)
            {
                if (maxFlug1Ergebnis < tn.Flug1Ergebnis)
                {
                    maxFlug1Ergebnis = tn.Flug1Ergebnis;
                }

                if (maxFlug2Ergebnis < tn.Flug2Ergebnis)
                {
                    maxFlug2Ergebnis = tn.Flug2Ergebnis;
                }

                if (maxFlug3Ergebnis < tn.Flug3Ergebnis)
                {
                    maxFlug3Ergebnis = tn.Flug3Ergebnis;
                }

                if (maxBauPunkte < tn.BauErgebnis)
                {
                    maxBauPunkte = tn.BauErgebnis;
                }
            }

            foreach (Teilnehmer tn in TnF4G)
            {
                tn.normalisiertePunkteSpeichern(maxFlug1Ergebnis, maxFlug2Ergebnis, maxFlug3Ergebnis, maxBauPunkte);

            }

            #endregion

            maxFlug1Ergebnis = 0.0;
            maxFlug2Ergebnis = 0.0;
            maxFlug3Ergebnis = 0.0;
            maxBauPunkte = 0.0;

            #region F4H

            foreach (Teilnehmer tn in TnF4H)
            {
                if (maxFlug1Ergebnis < tn.Flug1Ergebnis)
                {
                    maxFlug1Ergebnis = tn.Flug1Ergebnis;
                }

                if (maxFlug2Ergebnis < tn.Flug2Ergebnis)
                {
                    maxFlug2Ergebnis = tn.Flug2Ergebnis;
                }

                if (maxFlug3Ergebnis < tn.Flug3Ergebnis)
                {
                    maxFlug3Ergebnis = tn.Flug3Ergebnis;
                }

                if (maxBauPunkte < tn.BauErgebnis)
                {
                    maxBauPunkte = tn.BauErgebnis;
                }
            }

            foreach (Teilnehmer tn in TnF4H)
            {
                tn.normalisiertePunkteSpeichern(maxFlug1Ergebnis, maxFlug2Ergebnis, maxFlug3Ergebnis, maxBauPunkte);

            }
            #endregion

            maxFlug1Ergebnis = 0.0;
            maxFlug2Ergebnis = 0.0;
            maxFlug3Ergebnis = 0.0;
            maxBauPunkte = 0.0;

            #region Einsteiger

            // No Bau maximum is collected for Einsteiger, so 0 is passed; entrants with Klasse 3
            // get a scaled Bau value of 0 either way.
            foreach (Teilnehmer tn in TnEinsteiger)
            {
                if (maxFlug1Ergebnis < tn.Flug1Ergebnis)
                {
                    maxFlug1Ergebnis = tn.Flug1Ergebnis;
                }

                if (maxFlug2Ergebnis < tn.Flug2Ergebnis)
                {
                    maxFlug2Ergebnis = tn.Flug2Ergebnis;
                }

                if (maxFlug3Ergebnis < tn.Flug3Ergebnis)
                {
                    maxFlug3Ergebnis = tn.Flug3Ergebnis;
                }
            }

            foreach (Teilnehmer tn in TnEinsteiger)
            {
                tn.normalisiertePunkteSpeichern(maxFlug1Ergebnis, maxFlug2Ergebnis, maxFlug3Ergebnis, maxBauPunkte);

            }
            #endregion

            // Totals come last, once every class has its scaled values, since
            // berechneGesamtErgebnis reads only those.
            foreach (Teilnehmer tn in TnF4C)
            {
                tn.berechneGesamtErgebnis();
            }
            foreach (Teilnehmer tn in TnF4G)
            {
                tn.berechneGesamtErgebnis();
            }
            foreach (Teilnehmer tn in TnF4H)
            {
                tn.berechneGesamtErgebnis();
            }
            foreach (Teilnehmer tn in TnEinsteiger)
            {
                tn.berechneGesamtErgebnis();
            }


        }

        /// <summary>
        /// Selection sort on each list, ascending by Startkennzahl: each pass finds the smallest
        /// key from position i onward and swaps it into position i. Example: keys 0.7, 0.2 and 0.5
        /// become 0.2, 0.7, 0.5 after the first pass and 0.2, 0.5, 0.7 after the second. With equal
        /// keys the first one met stays the minimum, but swaps can still change the order of equal
        /// entrants.
        /// </summary>
        public void teilnehmerNachStartkennzahlSortieren()
        {
            #region F4C
            for (int i = 0; i < tnF4C.Count; i++)
            {
                int zuVertauschen = i;

                for (int r = i + 1; r < tnF4C.Count; r++)
                {
                    if ((tnF4C[r].Startkennzahl) < (tnF4C[zuVertauschen].Startkennzahl))
                    {
                        zuVertauschen = r;
                    }
                }

                // When i already holds the minimum, the element is swapped with itself and the
                // list stays unchanged.
                Teilnehmer MerkeTN = tnF4C.ElementAt(zuVertauschen);
                tnF4C[zuVertauschen] = tnF4C[i];
                tnF4C[i] = MerkeTN;
            }
            #endregion

            #region F4G
            // Same selection sort on the F4G list.
            for (int i = 0; i < tnF4G.Count; i++)
            {
                int zuVertauschen = i;

                for (int r = i + 1; r < tnF4G.Count; r++)
                {
                    if ((tnF4G[r].Startkennzahl) < (tnF4G[zuVertauschen].Startkennzahl))
                    {
                        zuVertauschen = r;
                    }
                }

                Teilnehmer MerkeTN = tnF4G.ElementAt(zuVertauschen);
                tnF4G[zuVertauschen] = tnF4G[i];
                tnF4G[i] = MerkeTN;
            }

            #endregion

            #region F4H
            // Same selection sort on the F4H list.
            for (int i = 0; i < tnF4H.Count; i++)
            {
                int zuVertauschen = i;

                for (int r = i + 1; r < tnF4H.Count; r++)
                {
                    if ((tnF4H[r].Startkennzahl) < (tnF4H[zuVertauschen].Startkennzahl))
                    {
                        zuVertauschen = r;
                    }
                }

                Teilnehmer MerkeTN = tnF4H.ElementAt(zuVertauschen);
                tnF4H[zuVertauschen] = tnF4H[i];
                tnF4H[i] = MerkeTN;
            }

            #endregion

            #region Einsteiger
            // Same selection sort on the Einsteiger list.
            for (int i = 0; i < tnEinsteiger.Count; i++)
            {
                int zuVertauschen = i;

                for (int r = i + 1; r < tnEinsteiger.Count; r++)
                {
                    if ((tnEinsteiger[r].Startkennzahl) < (tnEinsteiger[zuVertauschen].Startkennzahl))
                    {
                        zuVertauschen = r;
                    }
                }

                Teilnehmer MerkeTN = tnEinsteiger.ElementAt(zuVertauschen);
                tnEinsteiger[zuVertauschen] = tnEinsteiger[i];
                tnEinsteiger[i] = MerkeTN;
            }
            #endregion

        }


    }
}
