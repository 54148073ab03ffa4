/*
 * Loads one entrant's scores from the class lists in w into the entry boxes, reads the flight
 * boxes back into an array, and draws the start list and the result list onto their panels.
 * punkteLaden picks the entrant through getKlasseUndTeilnehmerindex and fills the flight boxes,
 * the two check boxes or the build boxes. getFlugPunkteVonTextBoxInArray reverses the flight fill.
 * flugPunkteGeaendert hands edits to punkteSpeichern, but only once startlisteSchreiben has set
 * w.StartlisteErstellt, so the start list has to be built before any edit is saved.
 * ergebnislisteSchreiben asks w to compute the results first, then prints sorted copies of each
 * class list with placings that restart at 1 for each class.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace Auswertung2019
{
    public partial class MainWindow : ModernWindow
    {
        /// <summary>
        /// art picks what is shown: 0, 1 and 2 load flights 1 to 3, and 3 loads the build scores.
        /// Any other value changes nothing. itemCmbBx is passed only to
        /// getKlasseUndTeilnehmerindex, which finds the entrant. Nothing happens while the entry
        /// panel is hidden or eingabeTn has no items.
        /// </summary>
        private void punkteLaden(int art, string itemCmbBx)
        {
            if (EingabePanel.IsVisible == false) { return; } // not visible, so no input

            if (eingabeTn.HasItems)
            {
                int[] klasseUndIndex;

                // The fresh 3 by 13 array is only a fallback. It stays all zeros when
                // klasseUndIndex[0] matches no class case, and then every field shows 0.
                double[,] fp = new double[3, 13];

                switch (art)
                {
                    case 0: // 1. Flug

                        // klasseUndIndex[0] is the class, with 0 for F4C, 1 for F4G, 2 for F4H and 3
                        // for Einsteiger. klasseUndIndex[1] is the entrant's position inside that class
                        // list. That index is used directly with ElementAt, so it has to be in range
                        // for the list, or the call throws.
                        klasseUndIndex = getKlasseUndTeilnehmerindex(itemCmbBx);

                        switch (klasseUndIndex[0])
                        {
                            case 0:
                                // fp now points at the entrant's own Flug1 array, because arrays
                                // are reference types, so it is the same array and not a copy.
                                // This method only reads from it. Index 0 of Kopfstand and
                                // PuppeNichtSichtbar belongs to flight 1, and flights 2 and 3 use
                                // indexes 1 and 2.
                                fp = w.TnF4C.ElementAt(klasseUndIndex[1]).Flug1;
                                checkBoxkopfstand.IsChecked = w.TnF4C.ElementAt(klasseUndIndex[1]).Kopfstand[0];
                                checkBoxpuppe.IsChecked = w.TnF4C.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[0];
                                break;
                            case 1:
                                fp = w.TnF4G.ElementAt(klasseUndIndex[1]).Flug1;
                                checkBoxkopfstand.IsChecked = w.TnF4G.ElementAt(klasseUndIndex[1]).Kopfstand[0];
                                checkBoxpuppe.IsChecked = w.TnF4G.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[0];
                                break;
                            case 2:
                                fp = w.TnF4H.ElementAt(klasseUndIndex[1]).Flug1;
                                checkBoxkopfstand.IsChecked = w.TnF4H.ElementAt(klasseUndIndex[1]).Kopfstand[0];
                                checkBoxpuppe.IsChecked = w.TnF4H.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[0];
                                break;
                            case 3:
                                fp = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).Flug1;
                                checkBoxkopfstand.IsChecked = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).Kopfstand[0];
                                checkBoxpuppe.IsChecked = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[0];
                                break;
                        }

                        // Flugpunkte an die Textboxen übergeben
                        for (int i = 0; i < 13; i++)
                        {
                            // Row 0 of fp goes to fp1, row 1 to fp2 and row 2 to fp3, so each of
                            // these must hold at least 13 boxes. Joining with "" formats the
                            // double in the current culture, so 7.5 can show as "7,5" under a
                            // German culture. getFlugPunkteVonTextBoxInArray reads such text back
                            // through textBoxenNurDouble.
                            fp1.ElementAt(i).Text = fp[0, i] + "";
                        }

                        for (int i = 0; i < 13; i++)
                        {
                            fp2.ElementAt(i).Text = fp[1, i] + "";
                        }

                        for (int i = 0; i < 13; i++)
                        {
                            fp3.ElementAt(i).Text = fp[2, i] + "";
                        }

                        break;

                    case 1: // 2. Flug

                        // The lookup is the same as for flight 1. Flight 2 reads Flug2 and index 1
                        // of both flag arrays.
                        klasseUndIndex = getKlasseUndTeilnehmerindex(itemCmbBx);

                        switch (klasseUndIndex[0])
                        {
                            case 0:
                                fp = w.TnF4C.ElementAt(klasseUndIndex[1]).Flug2;
                                checkBoxkopfstand.IsChecked = w.TnF4C.ElementAt(klasseUndIndex[1]).Kopfstand[1];
                                checkBoxpuppe.IsChecked = w.TnF4C.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[1];
                                break;
                            case 1:
                                fp = w.TnF4G.ElementAt(klasseUndIndex[1]).Flug2;
                                checkBoxkopfstand.IsChecked = w.TnF4G.ElementAt(klasseUndIndex[1]).Kopfstand[1];
                                checkBoxpuppe.IsChecked = w.TnF4G.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[1];
                                break;
                            case 2:
                                fp = w.TnF4H.ElementAt(klasseUndIndex[1]).Flug2;
                                checkBoxkopfstand.IsChecked = w.TnF4H.ElementAt(klasseUndIndex[1]).Kopfstand[1];
                                checkBoxpuppe.IsChecked = w.TnF4H.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[1];
                                break;
                            case 3:
                                fp = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).Flug2;
                                checkBoxkopfstand.IsChecked = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).Kopfstand[1];
                                checkBoxpuppe.IsChecked = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[1];
                                break;
                        }

                        // Flugpunkte an die Textboxen übergeben
                        for (int i = 0; i < 13; i++)
                        {
                            fp1.ElementAt(i).Text = fp[0, i] + "";
                        }

                        for (int i = 0; i < 13; i++)
                        {
                            fp2.ElementAt(i).Text = fp[1, i] + "";
                        }

                        for (int i = 0; i < 13; i++)
                        {
                            fp3.ElementAt(i).Text = fp[2, i] + "";
                        }
                        break;

                    case 2: // 3. Flug

                        // Flight 3 reads Flug3 and index 2 of both flag arrays.
                        klasseUndIndex = getKlasseUndTeilnehmerindex(itemCmbBx);

                        switch (klasseUndIndex[0])
                        {
                            case 0:
                                fp = w.TnF4C.ElementAt(klasseUndIndex[1]).Flug3;
                                checkBoxkopfstand.IsChecked = w.TnF4C.ElementAt(klasseUndIndex[1]).Kopfstand[2];
                                checkBoxpuppe.IsChecked = w.TnF4C.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[2];
                                break;
                            case 1:
                                fp = w.TnF4G.ElementAt(klasseUndIndex[1]).Flug3;
                                checkBoxkopfstand.IsChecked = w.TnF4G.ElementAt(klasseUndIndex[1]).Kopfstand[2];
                                checkBoxpuppe.IsChecked = w.TnF4G.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[2];
                                break;
                            case 2:
                                fp = w.TnF4H.ElementAt(klasseUndIndex[1]).Flug3;
                                checkBoxkopfstand.IsChecked = w.TnF4H.ElementAt(klasseUndIndex[1]).Kopfstand[2];
                                checkBoxpuppe.IsChecked = w.TnF4H.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[2];
                                break;
                            case 3:
                                fp = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).Flug3;
                                checkBoxkopfstand.IsChecked = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).Kopfstand[2];
                                checkBoxpuppe.IsChecked = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).PuppeNichtSichtbar[2];
                                break;
                        }

                        // Flugpunkte an die Textboxen übergeben
                        for (int i = 0; i < 13; i++)
                        {
                            fp1.ElementAt(i).Text = fp[0, i] + "";
                        }

                        for (int i = 0; i < 13; i++)
                        {
                            fp2.ElementAt(i).Text = fp[1, i] + "";
                        }

                        for (int i = 0; i < 13; i++)
                        {
                            fp3.ElementAt(i).Text = fp[2, i] + "";
                        }
                        break;

                    case 3: // Baubewertung

                        klasseUndIndex = getKlasseUndTeilnehmerindex(itemCmbBx);

                        // Like fp, this fresh array is only a fallback. It stays all zeros when no
                        // class case matches.
                        double[,] pBau = new double[3, 13];

                        switch (klasseUndIndex[0])
                        {
                            case 0:
                                // pBau now points at the entrant's Bau array itself. Only the
                                // columns that the chosen box set shows are read from it.
                                pBau = w.TnF4C.ElementAt(klasseUndIndex[1]).Bau;
                                break;
                            case 1:
                                pBau = w.TnF4G.ElementAt(klasseUndIndex[1]).Bau;
                                break;
                            case 2:
                                pBau = w.TnF4H.ElementAt(klasseUndIndex[1]).Bau;
                                break;
                            case 3:
                                pBau = w.TnEinsteiger.ElementAt(klasseUndIndex[1]).Bau;
                                break;
                        }

                        // The class is taken from the last three characters of the shown entry
                        // text, not from klasseUndIndex[0]. For example, "Max Muster (F4C)" ends in
                        // "4C)". The text must be at least 3 characters long, or Substring throws.
                        string klassenEndung = Convert.ToString(eingabeTn.SelectedItem).Substring(Convert.ToString(eingabeTn.SelectedItem).Length - 3);
                        // An ending that matches none of the four cases leaves every build box as
                        // it was.
                        switch (klassenEndung)
                        {
                            case "4C)":


                                // Jeder Richter vergibt für 13 Zielobjekte  Punkte
                                for (int i = 0; i < 13; i++)
                                {
                                    // bauF4C holds the three rows one after another: row 0 in
                                    // boxes 0 to 12, row 1 in 13 to 25 and row 2 in 26 to 38. That
                                    // needs at least 39 boxes. For example, pBau[1, 4] goes to box
                                    // 4 + 13 = 17.
                                    bauF4C.ElementAt(i).Text = pBau[0, i] + "";
                                }


                                for (int i = 0; i < 13; i++)
                                {
                                    bauF4C.ElementAt(i + 13).Text = pBau[1, i] + "";
                                }

                                for (int i = 0; i < 13; i++)
                                {
                                    bauF4C.ElementAt(i + 26).Text = pBau[2, i] + "";
                                }
                                break;
                            // An F4G entry fills the same bauF4C boxes, with the same layout as
                            // F4C.
                            case "4G)":
                                for (int i = 0; i < 13; i++)
                                {
                                    bauF4C.ElementAt(i).Text = pBau[0, i] + "";
                                }


                                for (int i = 0; i < 13; i++)
                                {
                                    bauF4C.ElementAt(i + 13).Text = pBau[1, i] + "";
                                }

                                for (int i = 0; i < 13; i++)
                                {
                                    bauF4C.ElementAt(i + 26).Text = pBau[2, i] + "";
                                }

                                break;
                            case "4H)":
                                // F4H uses bauF4H with 9 boxes per row: 0 to 8, 9 to 17 and 18 to
                                // 26, so it needs 27 boxes. For example, pBau[2, 3] goes to box 3
                                // + 18 = 21. Columns 9 to 12 of pBau are not shown here.
                                for (int i = 0; i < 9; i++)
                                {
                                    bauF4H.ElementAt(i).Text = pBau[0, i] + "";
                                }


                                for (int i = 0; i < 9; i++)
                                {
                                    bauF4H.ElementAt(i + 9).Text = pBau[1, i] + "";
                                }

                                for (int i = 0; i < 9; i++)
                                {
                                    bauF4H.ElementAt(i + 18).Text = pBau[2, i] + "";
                                }
                                break;


                            // An Einsteiger entry, whose text ends in "er)", shows no build
                            // scores, and the boxes keep whatever they held before.
                            case "er)":

                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs when a score box is left. An emptied box is set to "0" and saved like any other.
        /// Saving happens only after the start list exists.
        /// </summary>
        private void flugPunkteGeaendert(object sender, EventArgs e) // Flugpunkte geändert
        {
            // The cast throws InvalidCastException if the handler is attached to anything other
            // than a TextBox.
            TextBox textBox = (TextBox)sender;

            if (textBox.Text == "")
            {
                textBox.Text = "0";
            }
            // w.StartlisteErstellt is set at the end of startlisteSchreiben. Until then an edit
            // stays in the box and is not saved.
            if (w.StartlisteErstellt == true)
            {
                punkteSpeichern(teilnehmerEingabeModiSelectionComboBox, teilnehmerEingabeNameComboBox);
            }
        }

        /// <summary>
        /// Reverses the fill in punkteLaden: fp1, fp2 and fp3 become rows 0, 1 and 2 of a new 3 by
        /// 13 array. Because each call builds a new array, a caller can keep it without later edits
        /// changing it.
        /// </summary>
        private double[,] getFlugPunkteVonTextBoxInArray()
        {
            double[,] eintrag = new double[3, 13];

            for (int i = 0; i < 13; i++)
            {
                // Empty text gives 0 here directly, without going through textBoxenNurDouble or
                // Double.Parse.
                if (fp1.ElementAt(i).Text == "")
                {
                    eintrag[0, i] = 0;
                }
                else
                {
                    // Each text is cleaned by textBoxenNurDouble first, which writes the decimal mark
                    // as "." and gives "0" for a text that is no number, so it is read with the
                    // invariant culture.
                    eintrag[0, i] = Double.Parse(textBoxenNurDouble(fp1.ElementAt(i).Text), CultureInfo.InvariantCulture);
                }
            }

            // Rows 1 and 2 follow the same rule, read from fp2 and fp3.
            for (int i = 0; i < 13; i++)
            {
                if (fp2.ElementAt(i).Text == "")
                {
                    eintrag[1, i] = 0;
                }
                else
                {
                    eintrag[1, i] = Double.Parse(textBoxenNurDouble(fp2.ElementAt(i).Text), CultureInfo.InvariantCulture);
                }
            }

            for (int i = 0; i < 13; i++)
            {
                if (fp3.ElementAt(i).Text == "")
                {
                    eintrag[2, i] = 0;
                }
                else
                {
                    eintrag[2, i] = Double.Parse(textBoxenNurDouble(fp3.ElementAt(i).Text), CultureInfo.InvariantCulture);
                }
            }

            return (eintrag);
        }



        /*
         * Startlistenfunktionen
         */

        private void startlisteSchreiben()
        {
            // hoehe adds up 27 for each entrant and gives the panel its height, as in
            // ergebnislisteSchreiben.
            double hoehe = 0;
            // Start numbers begin at 1 and keep counting across all four classes, so they never
            // restart for a new class.
            int i = 1;
            // The column headers sit at y 75. After the later += 25, the first entrant row is
            // drawn at y 100.
            int posY = 75;

            // The title plus five column headers. Their x positions 10, 60, 210, 360 and 510 match
            // the columns in schreibeStartlisteZeile.
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock tbStartnr = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock ueberVorname = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock ueberNachname = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock ueberModell = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock ueberKlasse = new System.Windows.Controls.TextBlock();

            // Clearing first means a second call redraws the list instead of drawing over the old
            // one.
            StartlistePanel.Children.Clear();

            Canvas.SetLeft(textBlock, 10);
            Canvas.SetTop(textBlock, 25);
            textBlock.FontSize = 24;
            textBlock.Name = "txtBxStartliste";
            textBlock.Text = "Startliste für den Wettbewerb in " + w.Ort + " " + w.Jahr;

            Canvas.SetLeft(tbStartnr, 10);
            Canvas.SetTop(tbStartnr, posY);
            tbStartnr.Text = "StartNr";

            Canvas.SetLeft(ueberVorname, 60);
            Canvas.SetTop(ueberVorname, posY);
            ueberVorname.Text = "Vorname";

            Canvas.SetLeft(ueberNachname, 210);
            Canvas.SetTop(ueberNachname, posY);
            ueberNachname.Text = "Nachname";

            Canvas.SetLeft(ueberModell, 360);
            Canvas.SetTop(ueberModell, posY);
            ueberModell.Text = "Modell";

            Canvas.SetLeft(ueberKlasse, 510);
            Canvas.SetTop(ueberKlasse, posY);
            ueberKlasse.Text = "Klasse";

            StartlistePanel.Children.Add(textBlock);
            StartlistePanel.Children.Add(tbStartnr);
            StartlistePanel.Children.Add(ueberVorname);
            StartlistePanel.Children.Add(ueberNachname);
            StartlistePanel.Children.Add(ueberModell);
            StartlistePanel.Children.Add(ueberKlasse);

            // Moves down to the first data row, 25 below the headers.
            posY += 25;

            /*
             * Startnummern festlegen
             */

            w.teilnehmerNachStartkennzahlSortieren();

            // The sort call above runs before numbering, so the start numbers follow its order.
            // The classes are numbered in the order F4C, F4G, F4H, Einsteiger. For example, 3 F4C
            // and 2 F4G entrants get numbers 1 to 3 at y 100, 115 and 130, then 4 and 5 at y 145
            // and 160.
            foreach (var item in w.TnF4C)
            {
                schreibeStartlisteZeile(item, posY, i);
                i++;
                posY += 15;
                hoehe += 15 + 12;
            }

            foreach (var item in w.TnF4G)
            {
                schreibeStartlisteZeile(item, posY, i);
                i++;
                posY += 15;
                hoehe += 15 + 12;
            }

            foreach (var item in w.TnF4H)
            {
                schreibeStartlisteZeile(item, posY, i);
                i++;
                posY += 15;
                hoehe += 15 + 12;
            }

            foreach (var item in w.TnEinsteiger)
            {
                schreibeStartlisteZeile(item, posY, i);
                i++;
                posY += 15;
                hoehe += 15 + 12;
            }

            // For example, 20 entrants give 540, so the panel keeps its height. 21 entrants give
            // 567, and the panel is set to 567.
            if (hoehe > 550)
            {
                StartlistePanel.Height = hoehe;
            }

            // This flag is what flugPunkteGeaendert checks before saving. The three buttons are
            // turned on together with it.
            w.StartlisteErstellt = true;
            BtnStartliste.IsEnabled = true;
            BtnEingabe.IsEnabled = true;
            BtnErgebnisliste.IsEnabled = true;
        }

        /// <summary>
        /// Draws one start-list row of five text blocks at the given y, in the same columns as the
        /// headers. The start number is printed exactly as passed in, and the class text comes from
        /// klasseUebersetzen. It only adds to StartlistePanel, so clearing the panel is left to the
        /// caller.
        /// </summary>
        private void schreibeStartlisteZeile(Teilnehmer t, int posY, int startnummer)
        {
            System.Windows.Controls.TextBlock tbox1 = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock tbox2 = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock tbox3 = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock tbox4 = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock tbox5 = new System.Windows.Controls.TextBlock();

            Canvas.SetLeft(tbox1, 10);
            Canvas.SetTop(tbox1, posY);
            tbox1.Text = Convert.ToString(startnummer);

            Canvas.SetLeft(tbox2, 60);
            Canvas.SetTop(tbox2, posY);
            tbox2.Text = t.Vorname;

            Canvas.SetLeft(tbox3, 210);
            Canvas.SetTop(tbox3, posY);
            tbox3.Text = t.Nachname;

            Canvas.SetLeft(tbox4, 360);
            Canvas.SetTop(tbox4, posY);
            tbox4.Text = t.Modell;

            Canvas.SetLeft(tbox5, 510);
            Canvas.SetTop(tbox5, posY);
            tbox5.Text = klasseUebersetzen(t);

            StartlistePanel.Children.Add(tbox1);
            StartlistePanel.Children.Add(tbox2);
            StartlistePanel.Children.Add(tbox3);
            StartlistePanel.Children.Add(tbox4);
            StartlistePanel.Children.Add(tbox5);
        }




        /*
         * Ergebnislistenfunktionen
         */

        private void ergebnislisteSchreiben()
        {
            // hoehe grows alongside posY and builds up the height of the panel.
            int posY = 75;
            // Holds the placing inside the class being printed, and is reset before each class.
            int i;
            double hoehe = 75;

            // Both calls run before the lists are copied and sorted, so the entrants are already
            // updated by then.
            w.berechneGesamtergebnisse();
            w.ergebnisseNormalisieren();

            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();

            textBlock.FontSize = 24;
            Canvas.SetLeft(textBlock, 10);
            Canvas.SetTop(textBlock, 25);
            textBlock.Text = "Ergebnisliste für den Wettbewerb in " + w.Ort + " " + w.Jahr;

            // The old list is removed before the new title is added, so repeated calls do not
            // stack lists.
            AuswertungPanel.Children.Clear();
            AuswertungPanel.Children.Add(textBlock);

            // Sorting copies leaves w's class lists, and the start order used by
            // startlisteSchreiben, untouched. The copies hold the same Teilnehmer objects.
            var TnF4Csorted = new List<Teilnehmer>(w.TnF4C);
            var TnF4Gsorted = new List<Teilnehmer>(w.TnF4G);
            var TnF4Hsorted = new List<Teilnehmer>(w.TnF4H);
            var TnEinsteigersorted = new List<Teilnehmer>(w.TnEinsteiger);

            // Sort without a comparer uses Teilnehmer's own comparison, and throws
            // InvalidOperationException if Teilnehmer does not implement IComparable. Reverse
            // turns the ascending order into descending, so the entrant that compares greatest
            // gets place 1. List.Sort is not stable, so equal entrants can come out in any order.
            TnF4Csorted.Sort();
            TnF4Csorted.Reverse();
            TnF4Gsorted.Sort();
            TnF4Gsorted.Reverse();
            TnF4Hsorted.Sort();
            TnF4Hsorted.Reverse();
            TnEinsteigersorted.Sort();
            TnEinsteigersorted.Reverse();

            // A heading is drawn only for a class with entrants. It moves posY on by 53 and hoehe
            // by 91. Both helpers get the values as they stand at the time of the call.
            if (TnF4Csorted.Count != 0)
            {
                ergebnislisteUeberschriftSchreiben("Ergebnisse der Klasse F4C", hoehe, posY);
                posY = posY + 53;
                hoehe = hoehe + 91;
            }
            i = 1; // damit die Platzierungen beginnend von 1 an durch nummeriert werden

            foreach (var item in TnF4Csorted)
            {
                ergebnislisteZeileSchreiben(item, i, hoehe, posY);
                i++;
                posY += 15;
                hoehe += 27;
            }

            // This 15 gap is added after every class, even an empty one. For example, one F4C
            // heading with two entrants puts the heading at 75 and the rows at 128 and 143,
            // leaving posY at 158 and then 173 after the gap. An empty F4G adds only its gap,
            // giving 188.
            posY += 15;
            hoehe += 15;

            if (TnF4Gsorted.Count != 0)
            {
                ergebnislisteUeberschriftSchreiben("Ergebnisse der Klasse F4G", hoehe, posY);
                posY = posY + 53;
                hoehe = hoehe + 91;
            }
            // F4G repeats the same pattern, with placings numbered from 1 again.
            i = 1;
            foreach (var item in TnF4Gsorted)
            {
                ergebnislisteZeileSchreiben(item, i, hoehe, posY);
                i++;
                posY += 15;
                hoehe += 27;
            }

            posY += 15;
            hoehe += 15;

            if (TnF4Hsorted.Count != 0)
            {
                ergebnislisteUeberschriftSchreiben("Ergebnisse der Klasse F4H", hoehe, posY);
                posY = posY + 53;
                hoehe = hoehe + 91;
            }
            // F4H repeats the same pattern, with its own placings from 1.
            i = 1;
            foreach (var item in TnF4Hsorted)
            {
                ergebnislisteZeileSchreiben(item, i, hoehe, posY);
                i++;
                posY += 15;
                hoehe += 27;
            }

            posY += 15;
            hoehe += 15;

            if (TnEinsteigersorted.Count != 0)
            {
                ergebnislisteUeberschriftSchreiben("Ergebnisse der Klasse Einsteiger", hoehe, posY);
                posY = posY + 53;
                hoehe = hoehe + 91;
            }
            // Einsteiger comes last, and no gap is added after it before the height check.
            i = 1;
            foreach (var item in TnEinsteigersorted)
            {
                ergebnislisteZeileSchreiben(item, i, hoehe, posY);
                i++;
                posY += 15;
                hoehe += 27;
            }

            // The panel height comes from hoehe, which grows by 27 for each entrant, 91 for each
            // heading and 15 for each class gap. For example, one F4C heading, two entrants and
            // four gaps give 75 + 91 + 54 + 60 = 280. The height is set only above 550, so a short
            // list keeps the panel's existing height.
            if (hoehe > 550)
            {
                AuswertungPanel.Height = hoehe;
            }
        }

    }
}
