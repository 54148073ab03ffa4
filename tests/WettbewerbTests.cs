/*
 * These tests check the contest model from outside: participants are sorted into per-class lists,
 * a start order is set by each participant's start key, and single flight and build scores are
 * weighted and penalised. They also check that class results are scaled against the best in the
 * class before totals are formed, and that a saved contest loads back through WettbewerbBinder.
 * Each test builds a fresh Wettbewerb, so no state is shared between them. Score sets are stored
 * first and computed afterwards, which is the order the assertions rely on.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Auswertung2019.Tests
{
    public class WettbewerbTests
    {
        // Three judges by 13 columns, every mark the same; with weights summing to 100 a flight
        // gives 300 times the mark.
        private static double[,] Noten(double note)
        {
            // Three judges by 13 columns, the grid shape every punkteSpeichern call in these tests
            // uses.
            double[,] noten = new double[3, 13];
            for (int richter = 0; richter < 3; richter++)
            {
                for (int spalte = 0; spalte < 13; spalte++)
                {
                    noten[richter, spalte] = note;
                }
            }
            return noten;
        }

        private static Teilnehmer Bewertet(Wettbewerb w, string name, byte klasse, double flug1, double flug2, double flug3, double bau)
        {
            // Score sets 0 to 2 are the three flights and 3 is the build, each stored with both
            // flags false.
            Teilnehmer tn = w.addTeilnehmer(name, "Muster", "Verband", "Modell", klasse);
            tn.punkteSpeichern(0, Noten(flug1), false, false);
            tn.punkteSpeichern(1, Noten(flug2), false, false);
            tn.punkteSpeichern(2, Noten(flug3), false, false);
            tn.punkteSpeichern(3, Noten(bau), false, false);
            return tn;
        }

        [Fact]
        public void TeilnehmerKommenInDieListeIhrerKlasse()
        {
            Wettbewerb w = new Wettbewerb("Musterstadt");
            Teilnehmer f4c = w.addTeilnehmer("Anna", "A", "V", "M", 0);
            Teilnehmer f4g = w.addTeilnehmer("Bert", "B", "V", "M", 1);
            Teilnehmer f4h = w.addTeilnehmer("Carl", "C", "V", "M", 2);
            Teilnehmer einsteiger = w.addTeilnehmer("Dora", "D", "V", "M", 3);
            Teilnehmer f4c2 = w.addTeilnehmer("Emil", "E", "V", "M", 0);

            Assert.Equal(new[] { f4c, f4c2 }, w.TnF4C);
            Assert.Equal(new[] { f4g }, w.TnF4G);
            Assert.Equal(new[] { f4h }, w.TnF4H);
            Assert.Equal(new[] { einsteiger }, w.TnEinsteiger);

            // The single-index lookup counts through the classes in the order F4C, F4G, F4H,
            // Einsteiger, not in the order of adding: Anna is 0, Emil 1, Bert 2, Carl 3 and Dora
            // 4.
            Assert.Same(f4c2, w.getTeilnehmer(1));
            Assert.Same(f4g, w.getTeilnehmer(2));
            Assert.Same(f4h, w.getTeilnehmer(3));
            Assert.Same(einsteiger, w.getTeilnehmer(4));

            // The two-index form takes class, then position within that class; class 4 has no
            // list, so the lookup yields null.
            Assert.Same(f4c2, w.getTeilnehmer(0, 1));
            Assert.Same(f4h, w.getTeilnehmer(2, 0));
            Assert.Null(w.getTeilnehmer(4, 0));
        }

        [Fact]
        public void StartlisteOrdnetJedeKlasseNachStartkennzahl()
        {
            Wettbewerb w = new Wettbewerb("Musterstadt");
            Teilnehmer a = w.addTeilnehmer("A", "A", "V", "M", 0);
            Teilnehmer b = w.addTeilnehmer("B", "B", "V", "M", 0);
            Teilnehmer c = w.addTeilnehmer("C", "C", "V", "M", 0);
            Teilnehmer d = w.addTeilnehmer("D", "D", "V", "M", 1);
            Teilnehmer e = w.addTeilnehmer("E", "E", "V", "M", 1);
            a.startkennzahlAendern(0.7f);
            b.startkennzahlAendern(0.2f);
            c.startkennzahlAendern(0.5f);
            d.startkennzahlAendern(0.9f);
            e.startkennzahlAendern(0.1f);

            // Each class is sorted on its own, ascending by start key: in F4C b (0.2), c (0.5), a
            // (0.7); in F4G e (0.1), d (0.9).
            w.teilnehmerNachStartkennzahlSortieren();

            Assert.Equal(new[] { b, c, a }, w.TnF4C);
            Assert.Equal(new[] { e, d }, w.TnF4G);
        }

        [Fact]
        public void PunkteergebnisseGewichtenUndZiehenStrafenAb()
        {
            Wettbewerb w = new Wettbewerb("Musterstadt");
            Teilnehmer tn = w.addTeilnehmer("A", "A", "V", "M", 0);
            double[,] kopfstand = Noten(5);
            kopfstand[0, 9] = 6;
            kopfstand[1, 9] = 6;
            kopfstand[2, 9] = 6;
            tn.punkteSpeichern(0, Noten(5), false, false);
            tn.punkteSpeichern(1, kopfstand, true, false);
            // Same marks as flight 2, but with the second flag also true; the assertion below
            // expects a further factor of 0.9.
            tn.punkteSpeichern(2, kopfstand, true, true);

            tn.berechneFlug1Ergebnis();
            tn.berechneFlug2Ergebnis();
            tn.berechneFlug3Ergebnis();

            Assert.Equal(1500, tn.Flug1Ergebnis, 6);
            // 1500 - 11 * 15 + 11 * 18 = 1533, less 30 % of column 9: 11 * 5.4 = 59.4.
            Assert.Equal(1473.6, tn.Flug2Ergebnis, 6);
            Assert.Equal(1473.6 * 0.9, tn.Flug3Ergebnis, 6);

            // Columns 0, 8 and 9 tell the class tables apart: F4C weighs them 13, 7, 12 and F4H
            // 13, 20, 0.
            double[,] bau = new double[3, 13];
            for (int richter = 0; richter < 3; richter++)
            {
                bau[richter, 0] = 1;
                bau[richter, 8] = 2;
                bau[richter, 9] = 3;
            }
            Teilnehmer f4h = w.addTeilnehmer("B", "B", "V", "M", 2);
            Teilnehmer einsteiger = w.addTeilnehmer("C", "C", "V", "M", 3);
            foreach (Teilnehmer t in new[] { tn, f4h, einsteiger })
            {
                // The build grid goes in through the two-argument overload; the class table chosen
                // by the participant's class then sets the weights.
                t.punkteSpeichern(3, bau);
                t.berechneBauErgebnis();
            }
            // F4C: 3 × (13·1 + 7·2 + 12·3) = 3 × 63 = 189; F4H: 3 × (13·1 + 20·2 + 0·3) = 159;
            // Einsteiger gets 0.
            Assert.Equal(189, tn.BauErgebnis, 6);
            Assert.Equal(159, f4h.BauErgebnis, 6);
            Assert.Equal(0, einsteiger.BauErgebnis, 6);

            // A taken-over build score replaces the grid result on the next berechneBauErgebnis.
            tn.baupunkteUebernehmen(321.5);
            tn.berechneBauErgebnis();
            Assert.Equal(321.5, tn.BauErgebnis, 6);
        }

        [Fact]
        public void ErgebnisseWerdenJeKlasseAufDieBestenSkaliert()
        {
            Wettbewerb w = new Wettbewerb("Musterstadt");
            Teilnehmer b = Bewertet(w, "B", 0, 2, 4, 0, 3);
            Teilnehmer a = Bewertet(w, "A", 0, 4, 2, 3, 5);
            Teilnehmer ohnePunkte = w.addTeilnehmer("G", "G", "V", "M", 1);
            Teilnehmer h1 = Bewertet(w, "H1", 2, 1, 1, 1, 2);
            Teilnehmer h2 = Bewertet(w, "H2", 2, 2, 2, 2, 1);
            Teilnehmer einsteiger = Bewertet(w, "E", 3, 1, 1, 1, 5);
            einsteiger.baupunkteUebernehmen(300);

            // This computes the raw results and scales each class against its best. For flight 1,
            // A has 4 × 300 = 1200 and B 600, so A gets 1000 and B 500. For the build, A has 1500
            // and B 900, giving 1000 and 600.
            w.berechneGesamtergebnisse();

            // All three flights above zero: the weakest, 500, is dropped.
            Assert.Equal(new[] { 1000.0, 500.0, 1000.0, 1000.0 }, new[] { a.Flug1ErgebnisNormalisiert, a.Flug2ErgebnisNormalisiert, a.Flug3ErgebnisNormalisiert, a.BauErgebnisNormalisiert });
            Assert.Equal(3000, a.GesamtErgebnis, 6);
            // A flight without points: nothing is dropped.
            Assert.Equal(500 + 1000 + 0 + 600, b.GesamtErgebnis, 6);
            // G has no stored scores and ends at zero without disturbing G's class.
            Assert.Equal(0, ohnePunkte.GesamtErgebnis, 6);
            // F4H build points scale to 500.
            Assert.Equal(500, h1.BauErgebnisNormalisiert, 6);
            Assert.Equal(250, h2.BauErgebnisNormalisiert, 6);
            // H1 drops one of its three 500-point flights, giving 500 + 500 + 500. H2 has three
            // flights at 1000 and drops one, giving 2000 + 250.
            Assert.Equal(1500, h1.GesamtErgebnis, 6);
            Assert.Equal(2250, h2.GesamtErgebnis, 6);
            // Einsteiger get no build points.
            Assert.Equal(0, einsteiger.BauErgebnisNormalisiert, 6);
            // The taken-over 300 build points do not count: Einsteiger alone in the class gets
            // 1000 per flight and drops one.
            Assert.Equal(2000, einsteiger.GesamtErgebnis, 6);

            List<Teilnehmer> f4c = new List<Teilnehmer>(w.TnF4C);
            // The default order puts B (2100) before A (3000), so reversing lists the best first.
            f4c.Sort();
            f4c.Reverse();
            Assert.Equal(new[] { a, b }, f4c);
        }

        [Fact]
        public void GespeicherterWettbewerbWirdGleichGeladen()
        {
            Wettbewerb w = new Wettbewerb("Musterstadt");
            // Flight 2 of A is overwritten with both flags set, so the round trip also has to
            // carry flag-dependent values such as Kopfstand.
            Bewertet(w, "A", 0, 4, 2, 3, 5).punkteSpeichern(1, Noten(2), true, true);
            Bewertet(w, "H", 2, 1, 2, 3, 2);
            w.berechneGesamtergebnisse();
            w.StartlisteErstellt = true;
            string datei = Path.GetTempFileName();

            FileStream fs = new FileStream(datei, FileMode.Create);
            // Saving uses a formatter without a binder; only loading is restricted.
            new BinaryFormatter().Serialize(fs, w);
            fs.Close();
            fs = new FileStream(datei, FileMode.Open);
            Wettbewerb geladen = (Wettbewerb)new BinaryFormatter { Binder = new WettbewerbBinder() }.Deserialize(fs);
            fs.Close();

            // A file that holds anything but a contest is refused before its objects are built.
            fs = new FileStream(datei, FileMode.Create);
            // A List<string> is not among the binder's allowed types, so loading this file must
            // throw.
            new BinaryFormatter().Serialize(fs, new List<string> { "Musterstadt" });
            fs.Close();
            fs = new FileStream(datei, FileMode.Open);
            Assert.Throws<SerializationException>(() => new BinaryFormatter { Binder = new WettbewerbBinder() }.Deserialize(fs));
            fs.Close();
            File.Delete(datei);

            // The loaded copy lives in memory, so it is checked after the temporary file is gone.
            Assert.Equal("Musterstadt", geladen.Ort);
            Assert.Equal(w.Jahr, geladen.Jahr);
            Assert.True(geladen.StartlisteErstellt);
            Teilnehmer vorher = w.TnF4C[0];
            Teilnehmer nachher = Assert.Single(geladen.TnF4C);
            Assert.Equal(vorher.Vorname, nachher.Vorname);
            Assert.Equal(vorher.Flug2, nachher.Flug2);
            Assert.Equal(vorher.Kopfstand, nachher.Kopfstand);
            Assert.Equal(vorher.Bau, nachher.Bau);
            Assert.Equal(vorher.GesamtErgebnis, nachher.GesamtErgebnis);
            Assert.Equal(w.TnF4H[0].BauErgebnisNormalisiert, Assert.Single(geladen.TnF4H).BauErgebnisNormalisiert);
        }
    }
}
