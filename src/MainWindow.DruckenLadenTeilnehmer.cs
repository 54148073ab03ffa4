/*
 * Handles printing, loading a saved competition file, and the participant form of the main window.
 * Participants live in four lists on w, one per class index 0 to 3, and the list box shows them as
 * "Vorname Nachname (Klasse)" in that same class order. getKlasseUndTeilnehmerindex maps such a
 * label back to a class and list index, so every handler that edits, deletes or prints a
 * participant works through that label. The show, save, delete and discard handlers share the edit
 * state w.TnAendern and w.TnAendernString: show sets it, save and delete read it, and discard
 * clears it. When a start list exists, changes are followed by startlisteSchreiben and
 * cmbBxEingabeTNAktualisieren so the start list and the input combo box follow the lists.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Markup;

namespace Auswertung2019
{
    public partial class MainWindow : ModernWindow
    {
        /// <summary>
        /// Druckt die aktuell sichtbare Seite.
        /// </summary>
        /// 
        private void print(Visual v = null)
        {

            // In the input view the visible panel is not printed as is. The panel is switched to
            // each sub-competition in turn, and a snapshot of it becomes one page per
            // sub-competition.
            if (EingabePanel.IsVisible) // Keine Mehrfeldansicht bei der Punkteeingabe
            {
                // The hint text and both selectors are hidden so they do not appear in the
                // snapshots. The blocks that start at 68 and 83 show them again on both ways out.
                PunkteSpeichernAutomatisch.Text = "";
                eingabemodi.Visibility = Visibility.Hidden;
                eingabeTn.Visibility = Visibility.Hidden;

                FixedDocument fixedDoc = new FixedDocument();
                // Totals are computed once before the loop, so every snapshot shows current
                // results.
                w.berechneGesamtergebnisse();
                // i runs over the four modes 0 to 3. The switch below ties 0 to 2 to Flug1 to
                // Flug3 and 3 to BauErgebnis, so the order of the eingabemodi items has to match.
                for (int i = 0; i <= 3; i++)
                {
                    eingabemodi.SelectedIndex = i;
                    PunkteingabeFuer.Text = "Punkte für " + teilnehmerEingabeNameComboBox + ": " + eingabemodi.SelectedValue;

                    // Layout is forced so the panel has already redrawn for the newly selected
                    // mode when it is serialized into a page.
                    EingabePanel.UpdateLayout();
                    // nur Wettbewerbsteilnehmer ohne Punkte auf dem aktuell zu druckenden
                    //Teilwettbewerb überspringen
                    int[] st = getKlasseUndTeilnehmerindex(teilnehmerEingabeNameComboBox);
                    // The participant is found by the label in the input combo box. A result of
                    // exactly 0 counts as no points entered. For example, results of 0, 42.5, 0
                    // and 10 give two pages: one for flight 2 and one for the build score.
                    Double ergebnis = 0;
                    switch (i)
                    {
                        case 0:
                            ergebnis = w.getTeilnehmer(st[0], st[1]).Flug1Ergebnis;
                            break;
                        case 1:
                            ergebnis = w.getTeilnehmer(st[0], st[1]).Flug2Ergebnis;
                            break;
                        case 2:
                            ergebnis = w.getTeilnehmer(st[0], st[1]).Flug3Ergebnis;
                            break;
                        case 3:
                            ergebnis = w.getTeilnehmer(st[0], st[1]).BauErgebnis;
                            break;
                    }
                    if (ergebnis != 0) // Keine Seiten für Turnierteilnehmer ohne Punkte drucken
                    {
                        // Each page is its own copy of the panel taken at this moment, so later
                        // mode switches do not change pages already added.
                        fixedDoc.Pages.Add(pageContentEinzelergebnisse());
                    }
                }
                // If every result was 0, the UI is restored and nothing is printed. The print
                // dialog is not even shown.
                if (fixedDoc.Pages.Count == 0) // Keine Teilwettbewerbe mit Punkten für Turnierteilnehmer gefunden.
                {
                        PunkteingabeFuer.Text = "Punkteeingabe für";
                        PunkteSpeichernAutomatisch.Text = "Die Punkte werden automatisch gespeichert!";
                        eingabemodi.SelectedIndex = 0;
                        eingabemodi.Visibility = Visibility.Visible;
                        eingabeTn.Visibility = Visibility.Visible;
                        EingabePanel.UpdateLayout();
                        MessageBox.Show("Es wurden noch keine Punkte für diesen Teilnehmer eingegeben.", "Fehler", System.Windows.MessageBoxButton.OK);
                        return;
                }
                // Cancelling the dialog still falls through to the restore block below.
                PrintDialog pd = new PrintDialog();
                if (pd.ShowDialog() == true)
                {
                    pd.PrintDocument(fixedDoc.DocumentPaginator, "Punkte " + teilnehmerEingabeNameComboBox);
                }

                // Puts the input view back to mode 0 with its selectors visible, the same state
                // the early return above leaves.
                PunkteingabeFuer.Text = "Punkteeingabe für";
                PunkteSpeichernAutomatisch.Text = "Die Punkte werden automatisch gespeichert!";
                eingabemodi.SelectedIndex = 0;
                eingabemodi.Visibility = Visibility.Visible;
                eingabeTn.Visibility = Visibility.Visible;
                EingabePanel.UpdateLayout();
                return;
            }
            // For the other views the dialog comes first. If it is cancelled, nothing is printed.
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() != true)
            {
                return;
            }
            // These two checks do not exclude each other. Each visible panel is sent as its own
            // print job.
            if (StartlistePanel.IsVisible)
            {
                printDialog.PrintVisual(StartlistePanel, "Startliste " + w.Ort + " " + w.Jahr);
            }
            if (AuswertungPanel.IsVisible)
            {
                // Only the results list is switched to landscape. The start list is printed before
                // this assignment and keeps the ticket's orientation.
                printDialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
                printDialog.PrintVisual(AuswertungPanel, "Ergebnisse " + w.Ort + " " + w.Jahr);
            }
        }
        //gibt Stringversion des derzeit ausgewählten UIElements als PageContent zurück
        private PageContent pageContentEinzelergebnisse()
        {
            // Round-tripping through XAML yields a new, independent element tree. The live
            // EingabePanel already has the window as its parent and cannot also be a child of a
            // FixedPage. The copy keeps the panel's state at this moment.
            string xaml = XamlWriter.Save(EingabePanel);
            System.Windows.UIElement kopie = XamlReader.Parse(xaml) as UIElement;

            FixedPage page = new FixedPage();
            page.Children.Add(kopie);
            PageContent pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(page);
            return pageContent;

        }

        /// <summary>
        /// Loads a saved competition into a fresh MainWindow and replaces this window with it. The
        /// new window's w is set first, and only then are its list box, buttons and start list
        /// filled from it.
        /// </summary>
        private void laden()
        {
            OpenFileDialog dialog = new OpenFileDialog();

            // *.bb is the preselected filter. The second entry allows any file, and a file that is
            // not a competition fails in Deserialize below.
            dialog.Filter = "Unterstützte Dateien (*.bb)|*.bb|Alle Dateitypen (*.*)|*.*";

            if (dialog.ShowDialog() == true)
            {
                // The new window is shown and this one hidden before reading the file. On a
                // SerializationException the swap is undone.
                MainWindow neuAus = new MainWindow();
                neuAus.Show();
                this.Hide();

                BinaryFormatter bf = new BinaryFormatter();
                // WettbewerbBinder is set as the formatter's binder, so type resolution during
                // deserialization goes through it.
                bf.Binder = new WettbewerbBinder();
                try
                {
                    using (FileStream fs = new FileStream(dialog.FileName, FileMode.Open))
                    {
                        // Only SerializationException is caught. Any other exception propagates
                        // out of laden with the windows already swapped.
                        neuAus.w = (Wettbewerb)bf.Deserialize(fs);
                    }
                }
                catch (SerializationException)
                {
                    neuAus.Close();
                    this.Show();
                    MessageBox.Show("Die Datei enthält keine Wettbewerbsauswertung.", "Laden fehlgeschlagen", System.Windows.MessageBoxButton.OK);
                    return;
                }

                // w is set from here on, because the catch path returned.
                MessageBox.Show("Wettbewerbsauswertung für " + neuAus.w.Ort + " geladen.", "Laden erfolgreich", System.Windows.MessageBoxButton.OK);
                
                neuAus.BtnTeilnehmer.IsEnabled = true;
                neuAus.ImgInsert.Opacity = 1;

                // Items are added class by class in the order F4C, F4G, F4H, Einsteiger. They use
                // the same label format that getKlasseUndTeilnehmerindex compares against, so list
                // box positions and lookups agree.
                foreach (Teilnehmer t in neuAus.w.TnF4C)
                {
                    neuAus.ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + neuAus.klasseUebersetzen(t) + ")");
                }
                foreach (Teilnehmer t in neuAus.w.TnF4G)
                {
                    neuAus.ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + neuAus.klasseUebersetzen(t) + ")");
                }
                foreach (Teilnehmer t in neuAus.w.TnF4H)
                {
                    neuAus.ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + neuAus.klasseUebersetzen(t) + ")");
                }
                foreach (Teilnehmer t in neuAus.w.TnEinsteiger)
                {
                    neuAus.ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + neuAus.klasseUebersetzen(t) + ")");
                }
                // The start list, input and results views are enabled only if the file records
                // that a start list was created. In that case the start list and the input combo
                // box are rebuilt from the loaded data.
                if (neuAus.w.StartlisteErstellt)
                {
                    neuAus.BtnStartliste.IsEnabled = true;
                    neuAus.ImgStart.Opacity = 1.0;
                    neuAus.BtnEingabe.IsEnabled = true;
                    neuAus.ImgInput.Opacity = 1.0;
                    neuAus.BtnErgebnisliste.IsEnabled = true;
                    neuAus.ImgResult.Opacity = 1.0;
                    neuAus.BtnStartlisteErstellen.Visibility = Visibility.Hidden;

                    neuAus.startlisteSchreiben();
                    neuAus.cmbBxEingabeTNAktualisieren();
                }

                // This window is closed once the new window holds the loaded competition.
                this.Close();
            }
        }

        /// <summary>
        /// Maps the class byte to its label: 0 is F4C, 1 is F4G, 2 is F4H and 3 is Einsteiger. Any
        /// other value gives an empty string, so its labels end in " ()".
        /// </summary>
        private string klasseUebersetzen(Teilnehmer t)
        {
            String klasse = "";
            switch (t.Klasse)
            {
                case 0:
                    klasse = "F4C";
                    break;
                case 1:
                    klasse = "F4G";
                    break;
                case 2:
                    klasse = "F4H";
                    break;
                case 3:
                    klasse = "Einsteiger";
                    break;
            }
            return klasse;
        }

        /// <summary>
        /// ermittelt anhand des Teilnehmernamens die Position des Teilnehmers in der passenden Liste mit
        /// Wettbewerbsteilnehmern und gibt Klasse und Index als Int-Array zurück.
        /// </summary>
        /// <param name="teilnehmerBezeichnung"></param>
        /// <returns></returns>
        /// 
        private int[] getKlasseUndTeilnehmerindex(String teilnehmerBezeichnung)
        {
            // All four lists are scanned in full without stopping early, from F4C to Einsteiger,
            // so with duplicate labels the last match wins. If nothing matches, the result stays
            // {0, 0}, which cannot be told apart from the first F4C participant.
            Int32 counter = 0;
            int tnIndex = 0;
            int klasse = 0;
            // result[0] is the class index 0 to 3 and result[1] is the index inside that class's
            // list.
            int[] result = new int[2];
            foreach (Teilnehmer t in w.TnF4C)
            {
                if (t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")" == teilnehmerBezeichnung)
                {
                    tnIndex = counter;
                    klasse = 0;
                }
                counter++;
            }
            // counter restarts for each list, so the index is relative to the class list, not to
            // the list box. For example, with 3 F4C entries, the second F4G label gives {1, 1},
            // not {1, 4}.
            counter = 0;
            foreach (Teilnehmer t in w.TnF4G)
            {
                if (t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")" == teilnehmerBezeichnung)
                {
                    tnIndex = counter;
                    klasse = 1;
                }
                counter++;
            }
            counter = 0;
            foreach (Teilnehmer t in w.TnF4H)
            {
                if (t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")" == teilnehmerBezeichnung)
                {
                    tnIndex = counter;
                    klasse = 2;
                }
                counter++;
            }
            counter = 0;
            foreach (Teilnehmer t in w.TnEinsteiger)
            {
                if (t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")" == teilnehmerBezeichnung)
                {
                    tnIndex = counter;
                    klasse = 3;
                }
                counter++;
            }
            result[0] = klasse;
            result[1] = tnIndex;
            return result;
        }

        private void BtnTeilnehmerSpeichern_Click(object sender, RoutedEventArgs e)
        {
            // An empty build-point box is treated as 0.0 before filtering, so the Parse calls
            // below always get text.
            if (TxtBoxBaupunkteTeilwettbewerb1.Text == "")
            {
                TxtBoxBaupunkteTeilwettbewerb1.Text = "0.0";
            }
            // The Parse calls use InvariantCulture, so the decimal separator is a dot and "7.5"
            // reads as 7.5.
            TxtBoxBaupunkteTeilwettbewerb1.Text = textBoxenNurDouble(TxtBoxBaupunkteTeilwettbewerb1.Text);

            // TnAendern is set to true only by BtnTeilnehmerAnzeigen_Click. Save, delete and
            // discard set it back to false.
            if (w.TnAendern == false) // Neuen Teilnehmer hinzufügen
            {

                // The class comes from the combo box index cast to byte, so the combo box items
                // must follow the order 0 to 3 used by klasseUebersetzen.
                Teilnehmer tn = w.addTeilnehmer(TxtBxTeilnehmerVorname.Text, TxtBxTeilnehmerNachname.Text, TxtBxTeilnehmerVerband.Text, TxtBxTeilnehmerModell.Text, (byte)CmbBxTeilnehmerKlasse.SelectedIndex);
                // Build points are applied only when positive. A value of 0 leaves the
                // participant's build score untouched.
                if (Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture) > 0)
                {
                    tn.baupunkteUebernehmen(Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture));
                }
                // The label is inserted at the end of its class block instead of rebuilding the
                // list. The counts are read after addTeilnehmer: with 3 F4C and, after adding, 2
                // F4G entries, a new F4G label goes to index 3 + 2 − 1 = 4. The label uses
                // SelectedItem, so it must read as the class name for later lookups to match.
                switch (CmbBxTeilnehmerKlasse.SelectedIndex)
                {
                    case 0:
                        ListBoxTeilnehmer.Items.Insert(w.TnF4C.Count - 1, TxtBxTeilnehmerVorname.Text + " " + TxtBxTeilnehmerNachname.Text + " (" + CmbBxTeilnehmerKlasse.SelectedItem + ")");
                        break;

                    case 1:
                        ListBoxTeilnehmer.Items.Insert(w.TnF4C.Count + w.TnF4G.Count - 1, TxtBxTeilnehmerVorname.Text + " " + TxtBxTeilnehmerNachname.Text + " (" + CmbBxTeilnehmerKlasse.SelectedItem + ")");
                        break;

                    case 2:
                        ListBoxTeilnehmer.Items.Insert(w.TnF4C.Count + w.TnF4G.Count + w.TnF4H.Count - 1, TxtBxTeilnehmerVorname.Text + " " + TxtBxTeilnehmerNachname.Text + " (" + CmbBxTeilnehmerKlasse.SelectedItem + ")");
                        break;

                    case 3:
                        ListBoxTeilnehmer.Items.Insert(w.TnF4C.Count + w.TnF4G.Count + w.TnF4H.Count + w.TnEinsteiger.Count - 1, TxtBxTeilnehmerVorname.Text + " " + TxtBxTeilnehmerNachname.Text + " (" + CmbBxTeilnehmerKlasse.SelectedItem + ")");
                        break;
                }

                // The form goes back to empty fields, 0.0 build points and class 0 for the next
                // entry.
                TxtBxTeilnehmerVorname.Text = "";
                TxtBxTeilnehmerNachname.Text = "";
                TxtBxTeilnehmerVerband.Text = "";
                TxtBxTeilnehmerModell.Text = "";
                TxtBoxBaupunkteTeilwettbewerb1.Text = "0.0";
                CmbBxTeilnehmerKlasse.SelectedIndex = 0;

                cmbBxEingabeTNAktualisieren();

                // Once a start list exists, only new F4C participants get a start number here. tn1
                // is taken before sorting because the sort can move the new entry. It then gets
                // the start number of the last F4C entry after sorting plus one, for example 13 if
                // that entry has 12.
                if (w.StartlisteErstellt)
                {
                    if (tn.Klasse == 0)
                    {
                        Teilnehmer tn1 = w.TnF4C.Last();

                        w.teilnehmerNachStartkennzahlSortieren();

                        tn1.startkennzahlAendern(w.TnF4C.Last().Startkennzahl + 1);
                    }
                }
                MessageBox.Show("Teilnehmer gespeichert.", "Teilnehmereingabe", System.Windows.MessageBoxButton.OK);
                // Focus returns to the first-name box so the next participant can be typed at
                // once.
                TxtBxTeilnehmerVorname.Focus();
            }
            else // Bestehenden Teilnehmer ändern
            {
                int[] st;
                Teilnehmer tn = null;
                // The participant being edited is found by the label stored when it was shown, not
                // by the form values, which may already hold a new name.
                st = getKlasseUndTeilnehmerindex(w.TnAendernString);

                //finde zu ändernden Teilnehmer
                switch (st[0])
                {
                    case 0:
                        tn = w.TnF4C.ElementAt(st[1]);
                        break;

                    case 1:
                        tn = w.TnF4G.ElementAt(st[1]);
                        break;

                    case 2:
                        tn = w.TnF4H.ElementAt(st[1]);
                        break;

                    case 3:
                        tn = w.TnEinsteiger.ElementAt(st[1]);
                        break;
                }

                //prüfen, ob die Klasse des zu speichernden Teilnehmers geändert wird
                if (tn.Klasse != CmbBxTeilnehmerKlasse.SelectedIndex) // Klasse ist zu ändern
                {
                    // On a class change the same participant object is moved. It is removed from
                    // the old list at st[1], updated, and appended to the new list, so fields not
                    // set here, such as flight results, go with it.
                    Teilnehmer newTn = null;
                    switch (tn.Klasse)
                    {
                        case 0:
                            newTn = w.TnF4C.ElementAt(st[1]);
                            w.TnF4C.RemoveAt(st[1]);
                            break;
                        case 1:
                            newTn = w.TnF4G.ElementAt(st[1]);
                            w.TnF4G.RemoveAt(st[1]);
                            break;
                        case 2:
                            newTn = w.TnF4H.ElementAt(st[1]);
                            w.TnF4H.RemoveAt(st[1]);
                            break;
                        case 3:
                            newTn = w.TnEinsteiger.ElementAt(st[1]);
                            w.TnEinsteiger.RemoveAt(st[1]);
                            break;
                    }
                    newTn.Vorname = TxtBxTeilnehmerVorname.Text;
                    newTn.Nachname = TxtBxTeilnehmerNachname.Text;
                    newTn.Modell = TxtBxTeilnehmerModell.Text;
                    newTn.Verband = TxtBxTeilnehmerVerband.Text;
                    // The class byte is updated before the append, so klasseUebersetzen labels the
                    // entry under its new class in the rebuild below.
                    newTn.Klasse = (byte)CmbBxTeilnehmerKlasse.SelectedIndex;

                    if (Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture) > 0)
                    {
                        newTn.baupunkteUebernehmen(Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture));
                    }
                    // Appending puts the participant last in its new class block, and the list box
                    // rebuild below shows it there.
                    switch (CmbBxTeilnehmerKlasse.SelectedIndex)
                    {
                        case 0:
                            if (newTn != null)
                            {
                                w.TnF4C.Add(newTn);
                            }
                            break;
                        case 1:
                            if (newTn != null)
                            {
                                w.TnF4G.Add(newTn);
                            }
                            break;
                        case 2:
                            if (newTn != null)
                            {
                                w.TnF4H.Add(newTn);
                            }
                            break;
                        case 3:
                            if (newTn != null)
                            {
                                w.TnEinsteiger.Add(newTn);
                            }
                            break;

                    }
                }
                else // Klasse ändert sich nicht, der Teilnehmer darf aber bearbeitet werden
                {
                    // Without a class change the entry is edited in place and keeps its index. The
                    // Einsteiger case sets no build points.
                    switch (CmbBxTeilnehmerKlasse.SelectedIndex)
                    {
                        case 0:
                            w.TnF4C.ElementAt(st[1]).Vorname = TxtBxTeilnehmerVorname.Text;
                            w.TnF4C.ElementAt(st[1]).Nachname = TxtBxTeilnehmerNachname.Text;
                            w.TnF4C.ElementAt(st[1]).Modell = TxtBxTeilnehmerModell.Text;
                            w.TnF4C.ElementAt(st[1]).Verband = TxtBxTeilnehmerVerband.Text;
                            if (Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture) > 0)
                            {
                                w.TnF4C.ElementAt(st[1]).baupunkteUebernehmen(Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture));
                            }
                            w.TnF4C.ElementAt(st[1]).Klasse = (byte)CmbBxTeilnehmerKlasse.SelectedIndex;
                            break;
                        case 1:
                            w.TnF4G.ElementAt(st[1]).Vorname = TxtBxTeilnehmerVorname.Text;
                            w.TnF4G.ElementAt(st[1]).Nachname = TxtBxTeilnehmerNachname.Text;
                            w.TnF4G.ElementAt(st[1]).Modell = TxtBxTeilnehmerModell.Text;
                            w.TnF4G.ElementAt(st[1]).Verband = TxtBxTeilnehmerVerband.Text;
                            if (Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture) > 0)
                            {
                                w.TnF4G.ElementAt(st[1]).baupunkteUebernehmen(Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture));
                            }
                            w.TnF4G.ElementAt(st[1]).Klasse = (byte)CmbBxTeilnehmerKlasse.SelectedIndex;
                            break;
                        case 2:
                            w.TnF4H.ElementAt(st[1]).Vorname = TxtBxTeilnehmerVorname.Text;
                            w.TnF4H.ElementAt(st[1]).Nachname = TxtBxTeilnehmerNachname.Text;
                            w.TnF4H.ElementAt(st[1]).Modell = TxtBxTeilnehmerModell.Text;
                            w.TnF4H.ElementAt(st[1]).Verband = TxtBxTeilnehmerVerband.Text;
                            if (Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture) > 0)
                            {
                                w.TnF4H.ElementAt(st[1]).baupunkteUebernehmen(Double.Parse(TxtBoxBaupunkteTeilwettbewerb1.Text, CultureInfo.InvariantCulture));
                            }
                            w.TnF4H.ElementAt(st[1]).Klasse = (byte)CmbBxTeilnehmerKlasse.SelectedIndex;
                            break;
                        case 3:
                            w.TnEinsteiger.ElementAt(st[1]).Vorname = TxtBxTeilnehmerVorname.Text;
                            w.TnEinsteiger.ElementAt(st[1]).Nachname = TxtBxTeilnehmerNachname.Text;
                            w.TnEinsteiger.ElementAt(st[1]).Modell = TxtBxTeilnehmerModell.Text;
                            w.TnEinsteiger.ElementAt(st[1]).Verband = TxtBxTeilnehmerVerband.Text;
                            w.TnEinsteiger.ElementAt(st[1]).Klasse = (byte)CmbBxTeilnehmerKlasse.SelectedIndex;
                            break;
                    }

                }

                TxtBxTeilnehmerVorname.Text = "";
                TxtBxTeilnehmerNachname.Text = "";
                TxtBxTeilnehmerVerband.Text = "";
                TxtBxTeilnehmerModell.Text = "";
                TxtBoxBaupunkteTeilwettbewerb1.Text = "0.0";
                CmbBxTeilnehmerKlasse.SelectedIndex = 0;

                // The list box is rebuilt in full because an entry's label or its position among
                // the classes can change in this branch.
                ListBoxTeilnehmer.Items.Clear();
                foreach (Teilnehmer t in w.TnF4C)
                {
                    ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
                }
                foreach (Teilnehmer t in w.TnF4G)
                {
                    ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
                }
                foreach (Teilnehmer t in w.TnF4H)
                {
                    ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
                }
                foreach (Teilnehmer t in w.TnEinsteiger)
                {
                    ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
                }
                w.TnAendern = false;
                BtnTeilnehmerSpeichern.Content = "Teilnehmer speichern";
                BtnTeilnehmerLoeschen.Visibility = Visibility.Hidden;
            }
            // Runs after both branches, so the start list and the input combo box pick up
            // additions and edits alike.
            if (w.StartlisteErstellt)
            {
                startlisteSchreiben();
                cmbBxEingabeTNAktualisieren();
            }
        }

        /// <summary>
        /// Removes the participant chosen for editing after a yes or no prompt, then resets the
        /// form and the edit state.
        /// </summary>
        private void BtnTeilnehmerLoeschen_Click(object sender, RoutedEventArgs e)
        {
            String teilnehmerName = w.TnAendernString;
            // The class and index are looked up from the stored label before the prompt is shown.
            int[] st = getKlasseUndTeilnehmerindex(teilnehmerName);

            MessageBoxResult res = MessageBox.Show("Möchten Sie den folgenden Teilnehmer löschen? \n \n" + teilnehmerName, "Löschen", System.Windows.MessageBoxButton.YesNo);

            // Removal happens only on Yes. The form reset, list rebuild and edit-state reset below
            // run for either answer, so No also ends edit mode.
            switch (st[0])
            {
                case 0:
                    if (res == MessageBoxResult.Yes)
                    {
                        w.TnF4C.RemoveAt(st[1]);
                    }
                    break;
                case 1:
                    if (res == MessageBoxResult.Yes)
                    {
                        w.TnF4G.RemoveAt(st[1]);
                    }
                    break;
                case 2:
                    if (res == MessageBoxResult.Yes)
                    {
                        w.TnF4H.RemoveAt(st[1]);
                    }
                    break;

                case 3:
                    if (res == MessageBoxResult.Yes)
                    {
                        w.TnEinsteiger.RemoveAt(st[1]);
                    }
                    break;
            }
            if (w.StartlisteErstellt)
            {
                startlisteSchreiben();
                cmbBxEingabeTNAktualisieren();
            }

            TxtBxTeilnehmerVorname.Text = "";
            TxtBxTeilnehmerNachname.Text = "";
            TxtBxTeilnehmerVerband.Text = "";
            TxtBxTeilnehmerModell.Text = "";
            TxtBoxBaupunkteTeilwettbewerb1.Text = "0.0";
            CmbBxTeilnehmerKlasse.SelectedIndex = 0;

            // The list is rebuilt from w's lists because later entries move up by one after a
            // removal.
            ListBoxTeilnehmer.Items.Clear();
            foreach (Teilnehmer t in w.TnF4C)
            {
                ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
            }
            foreach (Teilnehmer t in w.TnF4G)
            {
                ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
            }
            foreach (Teilnehmer t in w.TnF4H)
            {
                ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
            }
            foreach (Teilnehmer t in w.TnEinsteiger)
            {
                ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
            }
            BtnTeilnehmerSpeichern.Content = "Teilnehmer speichern";
            BtnTeilnehmerAenderungenVerwerfen.Visibility = Visibility.Hidden;
            BtnTeilnehmerLoeschen.Visibility = Visibility.Hidden;
            w.TnAendern = false;
            // Clearing the stored label ends the edit state that BtnTeilnehmerAnzeigen_Click set
            // up.
            w.TnAendernString = "";
            if (w.StartlisteErstellt)
            {
                startlisteSchreiben();
                cmbBxEingabeTNAktualisieren();
            }
        }

        /// <summary>
        /// Drops the form contents and the edit state without touching any participant data.
        /// </summary>
        private void BtnTeilnehmerAenderungenVerwerfen_Click(object sender, RoutedEventArgs e)
        {
            BtnTeilnehmerLoeschen.Visibility = Visibility.Hidden;
            BtnTeilnehmerAenderungenVerwerfen.Visibility = Visibility.Hidden;
            BtnTeilnehmerSpeichern.Content = "Teilnehmer speichern";
            TxtBxTeilnehmerVorname.Text = "";
            TxtBxTeilnehmerNachname.Text = "";
            TxtBxTeilnehmerModell.Text = "";
            TxtBxTeilnehmerVerband.Text = "";
            TxtBoxBaupunkteTeilwettbewerb1.Text = "0.0";
            CmbBxTeilnehmerKlasse.SelectedIndex = 0;

            w.TnAendern = false;
            w.TnAendernString = "";
        }

        private void BtnTeilnehmerAnzeigen_Click(object sender, RoutedEventArgs e)
        {
            // A SelectedIndex of -1 means nothing is selected, and SelectedValue would then be
            // null below.
            if (ListBoxTeilnehmer.SelectedIndex == -1)
            {
                MessageBox.Show("Bitte zuerst in der Liste rechts einen Teilnehmer auswählen.", "Fehler", System.Windows.MessageBoxButton.OK);
                return;
            }
            // The list box item is the label string itself. It is stored for the save and delete
            // handlers, which pass it to getKlasseUndTeilnehmerindex.
            w.TnAendernString = ListBoxTeilnehmer.SelectedValue.ToString();
            w.TnAendern = true;

            // ermittle Index des zu ändernden Teilnehmers in der jeweiligen Klassenliste
            int[] st = getKlasseUndTeilnehmerindex(w.TnAendernString);
            // An unmatched label resolves to {0, 0} before this call. The null check covers the
            // case where getTeilnehmer finds no entry at that position.
            Teilnehmer tn = w.getTeilnehmer(st[0], st[1]);
            if (tn == null)
            {
                MessageBox.Show("Laden des Teilnehmers fehlgeschlagen.");
                return;
            }

            // ändere Vorname & Nachname in den Textboxen
            TxtBxTeilnehmerVorname.Text = tn.Vorname;
            TxtBxTeilnehmerNachname.Text = tn.Nachname;

            // ändere Verband in der Textbox.
            TxtBxTeilnehmerVerband.Text = tn.Verband;

            // ändere Model in den Textboxen
            TxtBxTeilnehmerModell.Text = tn.Modell;

            // ändere Klasse in der ComboBox
            CmbBxTeilnehmerKlasse.SelectedIndex = tn.Klasse;
            // The save button switches to edit wording here. Save, delete and discard set it back.
            BtnTeilnehmerSpeichern.Content = "Teilnehmer ändern";
            BtnTeilnehmerLoeschen.Visibility = Visibility.Visible;

            BtnTeilnehmerAenderungenVerwerfen.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Writes the start list, hides the create button and makes the three view icons fully
        /// opaque.
        /// </summary>
        private void BtnStartlisteErstellen_Click(object sender, RoutedEventArgs e)
        {
            startlisteSchreiben();
            cmbBxEingabeTNAktualisieren();
            BtnStartlisteErstellen.Visibility = Visibility.Hidden;

            ImgStart.Opacity = 1.0;
            ImgResult.Opacity = 1.0;
            ImgInput.Opacity = 1.0;

            MessageBox.Show("Startliste erfolgreich erstellt.", "Startliste", System.Windows.MessageBoxButton.OK);
            // The list box is rebuilt from w's lists after the start list is written, so its order
            // follows theirs.
            ListBoxTeilnehmer.Items.Clear();
            foreach (Teilnehmer t in w.TnF4C)
            {
                ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
            }
            foreach (Teilnehmer t in w.TnF4G)
            {
                ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
            }
            foreach (Teilnehmer t in w.TnF4H)
            {
                ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
            }
            foreach (Teilnehmer t in w.TnEinsteiger)
            {
                ListBoxTeilnehmer.Items.Add(t.Vorname + " " + t.Nachname + " (" + klasseUebersetzen(t) + ")");
            }
        }
    }
}
