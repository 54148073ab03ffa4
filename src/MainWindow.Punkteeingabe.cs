/*
 * Collects the scoring text boxes and labels of the window into lists, switches which of those
 * controls are visible for a given class, and passes entered points on to the selected
 * participant. eingabeBoxenInListen has to run before the other two methods, because they only
 * reach the controls through these lists: bauPunktePanelFuellen loops over them, and
 * punkteSpeichern reads them by position, so an empty list makes its ElementAt calls throw. The
 * list order set up here is the index layout that punkteSpeichern relies on. For art 3,
 * punkteSpeichern picks the box set from the last three characters of the entry selected in
 * eingabeTn, and bauPunktePanelFuellen shows the matching set for each klasse.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using static System.Math;

namespace Auswertung2019
{
    public partial class MainWindow : ModernWindow
    {
        private void eingabeBoxenInListen()
        {
            //Eingabe Flugfiguren und Punkte als Liste ablegen
            fp1.Add(fp1n1);
            // The three lists fp1, fp2 and fp3 each receive 13 boxes in ascending order. Running
            // this method a second time appends the same controls again, so every list doubles in
            // length while positions 0 onward still hold the first set.
            fp1.Add(fp1n2);
            fp1.Add(fp1n3);
            fp1.Add(fp1n4);
            fp1.Add(fp1n5);
            fp1.Add(fp1n6);
            fp1.Add(fp1n7);
            fp1.Add(fp1n8);
            fp1.Add(fp1n9);
            fp1.Add(fp1n10);
            fp1.Add(fp1n11);
            fp1.Add(fp1n12);
            fp1.Add(fp1n13);

            fp2.Add(fp2n1);
            fp2.Add(fp2n2);
            fp2.Add(fp2n3);
            fp2.Add(fp2n4);
            fp2.Add(fp2n5);
            fp2.Add(fp2n6);
            fp2.Add(fp2n7);
            fp2.Add(fp2n8);
            fp2.Add(fp2n9);
            fp2.Add(fp2n10);
            fp2.Add(fp2n11);
            fp2.Add(fp2n12);
            fp2.Add(fp2n13);

            fp3.Add(fp3n1);
            fp3.Add(fp3n2);
            fp3.Add(fp3n3);
            fp3.Add(fp3n4);
            fp3.Add(fp3n5);
            fp3.Add(fp3n6);
            fp3.Add(fp3n7);
            fp3.Add(fp3n8);
            fp3.Add(fp3n9);
            fp3.Add(fp3n10);
            fp3.Add(fp3n11);
            fp3.Add(fp3n12);
            fp3.Add(fp3n13);


            //bau F4C Textblock Flugfiguren
            bauF4CTxtBlck.Add(bauF4Ck1);
            // bauF4CTxtBlck collects 19 labels, the six k labels followed by the thirteen n
            // labels. It is used only to show or hide them together, so the order here does not
            // matter for saving.
            bauF4CTxtBlck.Add(bauF4Ck2);
            bauF4CTxtBlck.Add(bauF4Ck3);
            bauF4CTxtBlck.Add(bauF4Ck4);
            bauF4CTxtBlck.Add(bauF4Ck5);
            bauF4CTxtBlck.Add(bauF4Ck6);
            bauF4CTxtBlck.Add(bauF4Cn1);
            bauF4CTxtBlck.Add(bauF4Cn2);
            bauF4CTxtBlck.Add(bauF4Cn3);
            bauF4CTxtBlck.Add(bauF4Cn4);
            bauF4CTxtBlck.Add(bauF4Cn5);
            bauF4CTxtBlck.Add(bauF4Cn6);
            bauF4CTxtBlck.Add(bauF4Cn7);
            bauF4CTxtBlck.Add(bauF4Cn8);
            bauF4CTxtBlck.Add(bauF4Cn9);
            bauF4CTxtBlck.Add(bauF4Cn10);
            bauF4CTxtBlck.Add(bauF4Cn11);
            bauF4CTxtBlck.Add(bauF4Cn12);
            bauF4CTxtBlck.Add(bauF4Cn13);
            //bau F4C Eingabe Punkte
            bauF4C.Add(bcfp1n1);
            // bauF4C ends up with 39 boxes in three blocks of 13: bcfp1 at 0–12, bcfp2 at 13–25
            // and bcfp3 at 26–38. punkteSpeichern reads block r at offset r*13, so inserting or
            // reordering boxes here shifts every value it saves.
            bauF4C.Add(bcfp1n2);
            bauF4C.Add(bcfp1n3);
            bauF4C.Add(bcfp1n4);
            bauF4C.Add(bcfp1n5);
            bauF4C.Add(bcfp1n6);
            bauF4C.Add(bcfp1n7);
            bauF4C.Add(bcfp1n8);
            bauF4C.Add(bcfp1n9);
            bauF4C.Add(bcfp1n10);
            bauF4C.Add(bcfp1n11);
            bauF4C.Add(bcfp1n12);
            bauF4C.Add(bcfp1n13);

            // The second block starts at index 13, which matches the nr + 13 reads in
            // punkteSpeichern.
            bauF4C.Add(bcfp2n1);
            bauF4C.Add(bcfp2n2);
            bauF4C.Add(bcfp2n3);
            bauF4C.Add(bcfp2n4);
            bauF4C.Add(bcfp2n5);
            bauF4C.Add(bcfp2n6);
            bauF4C.Add(bcfp2n7);
            bauF4C.Add(bcfp2n8);
            bauF4C.Add(bcfp2n9);
            bauF4C.Add(bcfp2n10);
            bauF4C.Add(bcfp2n11);
            bauF4C.Add(bcfp2n12);
            bauF4C.Add(bcfp2n13);

            // The third block starts at index 26, which matches the nr + 26 reads in
            // punkteSpeichern.
            bauF4C.Add(bcfp3n1);
            bauF4C.Add(bcfp3n2);
            bauF4C.Add(bcfp3n3);
            bauF4C.Add(bcfp3n4);
            bauF4C.Add(bcfp3n5);
            bauF4C.Add(bcfp3n6);
            bauF4C.Add(bcfp3n7);
            bauF4C.Add(bcfp3n8);
            bauF4C.Add(bcfp3n9);
            bauF4C.Add(bcfp3n10);
            bauF4C.Add(bcfp3n11);
            bauF4C.Add(bcfp3n12);
            bauF4C.Add(bcfp3n13);

            //bau F4H Textblock Flugfiguren
            bauF4HTxtBlck.Add(bauF4Hk1);
            // bauF4HTxtBlck collects 14 labels, five k labels and nine n labels, and is only
            // toggled as a group.
            bauF4HTxtBlck.Add(bauF4Hk2);
            bauF4HTxtBlck.Add(bauF4Hk3);

            bauF4HTxtBlck.Add(bauF4Hk4);
            bauF4HTxtBlck.Add(bauF4Hk5);

            bauF4HTxtBlck.Add(bauF4Hn1);
            bauF4HTxtBlck.Add(bauF4Hn2);
            bauF4HTxtBlck.Add(bauF4Hn3);
            bauF4HTxtBlck.Add(bauF4Hn4);
            bauF4HTxtBlck.Add(bauF4Hn5);
            bauF4HTxtBlck.Add(bauF4Hn6);
            bauF4HTxtBlck.Add(bauF4Hn7);
            bauF4HTxtBlck.Add(bauF4Hn8);
            bauF4HTxtBlck.Add(bauF4Hn9);
            //bau F4H Eingabe Punkte
            bauF4H.Add(bhfp1n1);
            // bauF4H holds 27 boxes in three blocks of 9: bhfp1 at 0–8, bhfp2 at 9–17 and bhfp3 at
            // 18–26. These offsets are the nr + 9 and nr + 18 reads in punkteSpeichern.
            bauF4H.Add(bhfp1n2);
            bauF4H.Add(bhfp1n3);
            bauF4H.Add(bhfp1n4);
            bauF4H.Add(bhfp1n5);
            bauF4H.Add(bhfp1n6);
            bauF4H.Add(bhfp1n7);
            bauF4H.Add(bhfp1n8);
            bauF4H.Add(bhfp1n9);

            // The second F4H block starts at index 9.
            bauF4H.Add(bhfp2n1);
            bauF4H.Add(bhfp2n2);
            bauF4H.Add(bhfp2n3);
            bauF4H.Add(bhfp2n4);
            bauF4H.Add(bhfp2n5);
            bauF4H.Add(bhfp2n6);
            bauF4H.Add(bhfp2n7);
            bauF4H.Add(bhfp2n8);
            bauF4H.Add(bhfp2n9);

            // The third F4H block starts at index 18.
            bauF4H.Add(bhfp3n1);
            bauF4H.Add(bhfp3n2);
            bauF4H.Add(bhfp3n3);
            bauF4H.Add(bhfp3n4);
            bauF4H.Add(bhfp3n5);
            bauF4H.Add(bhfp3n6);
            bauF4H.Add(bhfp3n7);
            bauF4H.Add(bhfp3n8);
            bauF4H.Add(bhfp3n9);
        }

        //standard ist bau/schub punkte einblenden
        private void bauPunktePanelFuellen(int klasse, bool punkteTeilwettbewerb1 = false)
        {
            // A true punkteTeilwettbewerb1 wins over klasse, which is then ignored. In that case
            // only bau1Teilwettbewerb is shown, and both box sets, bauEinsteiger,
            // PunkteSpeichernAutomatisch and the three Punktrichter controls are hidden.
            // Visibility.Hidden keeps the layout space of a control, so the panel does not reflow
            // between modes.
            if (punkteTeilwettbewerb1)
            {
                bau1Teilwettbewerb.Visibility = Visibility.Visible;
                foreach (TextBlock text in bauF4CTxtBlck)
                {
                    text.Visibility = Visibility.Hidden;
                }
                foreach (TextBox box in bauF4C)
                {
                    box.Visibility = Visibility.Hidden;
                }
                foreach (TextBlock text in bauF4HTxtBlck)
                {
                    text.Visibility = Visibility.Hidden;
                }
                foreach (TextBox box in bauF4H)
                {
                    box.Visibility = Visibility.Hidden;
                }
                bauEinsteiger.Visibility = Visibility.Hidden;
                PunkteSpeichernAutomatisch.Visibility = Visibility.Hidden;
                Punktrichter1.Visibility = Visibility.Hidden;
                Punktrichter2.Visibility = Visibility.Hidden;
                Punktrichter3.Visibility = Visibility.Hidden;
                return;
            }
            else if (klasse == 3)
            {
                // klasse 3 hides both box sets and shows only bauEinsteiger. This matches
                // punkteSpeichern, which saves nothing for an entry ending in "er)".
                foreach (TextBlock text in bauF4CTxtBlck)
                {
                    text.Visibility = Visibility.Hidden;
                }
                foreach (TextBox box in bauF4C)
                {
                    box.Visibility = Visibility.Hidden;
                }
                foreach (TextBlock text in bauF4HTxtBlck)
                {
                    text.Visibility = Visibility.Hidden;
                }
                foreach (TextBox box in bauF4H)
                {
                    box.Visibility = Visibility.Hidden;
                }
                bau1Teilwettbewerb.Visibility = Visibility.Hidden;
                PunkteSpeichernAutomatisch.Visibility = Visibility.Hidden;
                Punktrichter1.Visibility = Visibility.Hidden;
                Punktrichter2.Visibility = Visibility.Hidden;
                Punktrichter3.Visibility = Visibility.Hidden;
                bauEinsteiger.Visibility = Visibility.Visible;
                return;
            }
            else if (klasse == 2)
            {
                // klasse 2 shows the 9-figure bauF4H set and hides the F4C set. This branch and
                // the one below leave PunkteSpeichernAutomatisch and Punktrichter1–3 untouched, so
                // those controls keep whatever visibility an earlier flag or klasse-3 call gave
                // them.
                foreach (TextBlock text in bauF4CTxtBlck)
                {
                    text.Visibility = Visibility.Hidden;
                }
                foreach (TextBox box in bauF4C)
                {
                    box.Visibility = Visibility.Hidden;
                }
                foreach (TextBlock text in bauF4HTxtBlck)
                {
                    text.Visibility = Visibility.Visible;
                }
                foreach (TextBox box in bauF4H)
                {
                    box.Visibility = Visibility.Visible;
                }
                bau1Teilwettbewerb.Visibility = Visibility.Hidden;
                bauEinsteiger.Visibility = Visibility.Hidden;
                return;
            }
            else
            {
                // Every klasse other than 2 and 3 lands here, including 0 and 1, and shows the
                // 13-figure bauF4C set. punkteSpeichern likewise reads bauF4C for both the "4C)"
                // and "4G)" endings.
                foreach (TextBlock text in bauF4CTxtBlck)
                {
                    text.Visibility = Visibility.Visible;
                }
                foreach (TextBox box in bauF4C)
                {
                    box.Visibility = Visibility.Visible;
                }
                foreach (TextBlock text in bauF4HTxtBlck)
                {
                    text.Visibility = Visibility.Hidden;
                }
                foreach (TextBox box in bauF4H)
                {
                    box.Visibility = Visibility.Hidden;
                }
                bau1Teilwettbewerb.Visibility = Visibility.Hidden;
                bauEinsteiger.Visibility = Visibility.Hidden;
                return;
            }
        }

        private void punkteSpeichern(int art, string itemCmbBx)
        {
            // With no entries in eingabeTn there is no participant to save to, so the method
            // returns before reading any box.
            if (eingabeTn.HasItems == false) return;
            // The array is built up front for arts 0–2. Case 3 replaces it with its own array.
            double[,] punkteFlugFig = getFlugPunkteVonTextBoxInArray();
            // getKlasseUndTeilnehmerindex returns the klasse at position 0 and the participant
            // position at position 1. ElementAt below throws ArgumentOutOfRangeException if that
            // position is past the end of the chosen list.
            int[] klasseUndIndex = getKlasseUndTeilnehmerindex(itemCmbBx);
            int index = klasseUndIndex[1];
            int klasse = klasseUndIndex[0];
            // Arts 0, 1 and 2 run the same code and differ only in the art value passed on. Any
            // art other than 0–3, or any klasse other than 0–3, saves nothing.
            switch (art)
            {          
                case 0:
                    switch (klasse)
                    {
                        case 0:
                            // IsChecked is a bool?, and .Value throws InvalidOperationException
                            // when it is null, so both checkboxes must hold true or false when
                            // this runs.
                            w.TnF4C.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 1:
                            w.TnF4G.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 2:
                            w.TnF4H.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 3:
                            w.TnEinsteiger.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                    }
                    break;
                case 1:
                    switch (klasse)
                    {
                        case 0:
                            w.TnF4C.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 1:
                            w.TnF4G.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 2:
                            w.TnF4H.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 3:
                            w.TnEinsteiger.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                    }
                    break;

                case 2:
                    switch (klasse)
                    {
                        case 0:
                            w.TnF4C.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 1:
                            w.TnF4G.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 2:
                            w.TnF4H.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                        case 3:
                            w.TnEinsteiger.ElementAt(index).punkteSpeichern(art, punkteFlugFig, this.checkBoxkopfstand.IsChecked.Value, this.checkBoxpuppe.IsChecked.Value);
                            break;
                    }
                    break;

                case 3:
                    // Art 3 starts from a fresh 3×13 array of zeros instead of the array read at
                    // the start. Rows are the three blocks of boxes and columns are the figure
                    // numbers.
                    punkteFlugFig = new double[3, 13];
                    // Takes the last three characters of the text of eingabeTn's selected item, so
                    // an item ending in "4H)" selects the F4H branch. Text shorter than three
                    // characters makes Substring throw. The boxes are picked from this selection,
                    // while the target participant comes from itemCmbBx, so both are expected to
                    // refer to the same entry.
                    var klassenEndung = Convert.ToString(eingabeTn.SelectedItem).Substring(Convert.ToString(eingabeTn.SelectedItem).Length - 3);
                    switch (klassenEndung)
                    {
                        case "4C)":
                            for(int nr = 0; nr < 13; nr++)
                            {
                                // A single empty box ends the whole method, so nothing is saved
                                // and any rows already filled are discarded. The text returned by
                                // textBoxenNurDouble is parsed with the invariant culture, so "."
                                // is the decimal separator, and text that does not parse throws
                                // FormatException.
                                if (bauF4C.ElementAt(nr).Text == "") return;
                                punkteFlugFig[0, nr] = Double.Parse(textBoxenNurDouble(bauF4C.ElementAt(nr).Text), CultureInfo.InvariantCulture);
                            }
                            // The second row reads boxes 13–25. For example, nr = 4 reads box 17
                            // into punkteFlugFig[1, 4].
                            for (int nr = 0; nr < 13; nr++)
                            {
                                if (bauF4C.ElementAt(nr + 13).Text == "") return;
                                punkteFlugFig[1, nr] = Double.Parse(textBoxenNurDouble(bauF4C.ElementAt(nr + 13).Text), CultureInfo.InvariantCulture);
                            }
                            // The third row reads boxes 26–38. For example, nr = 12 reads box 38,
                            // the last one in bauF4C.
                            for (int nr = 0; nr < 13; nr++)
                            {
                                if (bauF4C.ElementAt(nr + 26).Text == "") return;
                                punkteFlugFig[2, nr] = Double.Parse(textBoxenNurDouble(bauF4C.ElementAt(nr + 26).Text), CultureInfo.InvariantCulture);
                            }
                            break;
                        case "4G)":
                            // The F4G ending uses the same 39 bauF4C boxes and the same offsets as
                            // F4C.
                            for (int nr = 0; nr < 13; nr++)
                            {
                                if (bauF4C.ElementAt(nr).Text == "") return;
                                punkteFlugFig[0, nr] = Double.Parse(textBoxenNurDouble(bauF4C.ElementAt(nr).Text), CultureInfo.InvariantCulture);
                            }
                            for (int nr = 0; nr < 13; nr++)
                            {
                                if (bauF4C.ElementAt(nr + 13).Text == "") return;
                                punkteFlugFig[1, nr] = Double.Parse(textBoxenNurDouble(bauF4C.ElementAt(nr + 13).Text), CultureInfo.InvariantCulture);
                            }
                            for (int nr = 0; nr < 13; nr++)
                            {
                                if (bauF4C.ElementAt(nr + 26).Text == "") return;
                                punkteFlugFig[2, nr] = Double.Parse(textBoxenNurDouble(bauF4C.ElementAt(nr + 26).Text), CultureInfo.InvariantCulture);
                            }
                            break;
                        case "4H)":
                            // F4H has 9 figures per row, so columns 9–12 of each row keep their
                            // initial 0.0 in the saved array.
                            for (int nr = 0; nr < 9; nr++)
                            {
                                if (bauF4H.ElementAt(nr).Text == "") return;
                                punkteFlugFig[0, nr] = Double.Parse(textBoxenNurDouble(bauF4H.ElementAt(nr).Text), CultureInfo.InvariantCulture);
                            }
                            for (int nr = 0; nr < 9; nr++)
                            {
                                // The second F4H row reads boxes 9–17. For example, nr = 8 reads
                                // box 17.
                                if (bauF4H.ElementAt(nr + 9).Text == "") return;
                                punkteFlugFig[1, nr] = Double.Parse(textBoxenNurDouble(bauF4H.ElementAt(nr + 9).Text), CultureInfo.InvariantCulture);
                            }
                            for (int nr = 0; nr < 9; nr++)
                            {
                                // The third F4H row reads boxes 18–26.
                                if (bauF4H.ElementAt(nr + 18).Text == "") return;
                                punkteFlugFig[2, nr] = Double.Parse(textBoxenNurDouble(bauF4H.ElementAt(nr + 18).Text), CultureInfo.InvariantCulture);
                            }
                            break;
                        // An ending of "er)" saves nothing, which fits the hidden box sets that
                        // bauPunktePanelFuellen shows for klasse 3. An ending that matches none of
                        // the four labels leaves the array all zeros and still reaches the save
                        // below.
                        case "er)":
                            return;
                    }
                    // Art 3 always passes false for both checkbox flags. klasse 3 has no case
                    // here, so for it nothing is stored.
                    switch (klasse)
                    {
                        case 0:
                            w.TnF4C.ElementAt(index).punkteSpeichern(art, punkteFlugFig, false, false);
                            break;
                        case 1:
                            w.TnF4G.ElementAt(index).punkteSpeichern(art, punkteFlugFig, false, false);
                            break;
                        case 2:
                            w.TnF4H.ElementAt(index).punkteSpeichern(art, punkteFlugFig, false, false);
                            break;
                    }
                    break;
            }
        }
    }
}
