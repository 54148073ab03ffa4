/*
 * Main window of a scoring program for a competition, held in w, with participants in four class
 * lists (F4C, F4G, F4H, Einsteiger) and points for three flights plus a build score. The
 * navigation buttons switch which of five panels is visible, move ActivButtonCanvas beside the
 * active button and relabel the shared print button. Participants are shown as "Vorname Nachname
 * (class)" strings, always built from the four lists in the same order. The entry panel turns such
 * a string back into class and index with getKlasseUndTeilnehmerindex, and reads the class from
 * its last three characters. Points are loaded with punkteLaden for the newly selected mode and
 * participant, and saved with punkteSpeichern for the remembered previous selection. The whole
 * competition is saved by binary serialization of w into a .bb file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FirstFloor.ModernUI.Windows.Controls;

namespace Auswertung2019
{
    [Serializable()]
    public partial class MainWindow : ModernWindow
    {
        /// <summary>
        /// The current competition. It is null until it is created or loaded. Some handlers check
        /// for null first, while the participant and entry buttons read its lists directly and so
        /// need it to be set.
        /// </summary>
        public Wettbewerb w { get; internal set; }

        #region Fields

        // Hilfsfelder

        // Listen für TextBoxen, die jeweils Punkte aus einem Teilwettbewerb aufnehmen
        private List<TextBox> fp1 = new List<TextBox>();
        private List<TextBox> fp2 = new List<TextBox>();
        private List<TextBox> fp3 = new List<TextBox>();
        /// <summary>
        /// Build-score boxes are kept apart per class because F4C and F4H use separate build entry
        /// layouts.
        /// </summary>
        private List<TextBox> bauF4C = new List<TextBox>();
        private List<TextBox> bauF4H = new List<TextBox>();

        // Listen von Feldern für das Bau-Eingabe Panel
        private List<TextBlock> bauAllgemein = new List<TextBlock>();
        private List<TextBlock> bauF4CTxtBlck = new List<TextBlock>();
        private List<TextBlock> bauF4HTxtBlck = new List<TextBlock>();

        // Liste von Feldern für die Einzelergebnis Drucken-Vorschau
        List<TextBox> fbau = new List<TextBox>();

        //globale Merker für Eingabemodi und Teilnehmer
        private int teilnehmerEingabeModiSelectionComboBox;
        /// <summary>
        /// Mode index and participant text from the last handled selection change.
        /// checkKopfstandPuppe_LostFocus saves with these values, so points go to the participant
        /// and mode whose data the boxes show.
        /// </summary>
        private string teilnehmerEingabeNameComboBox = "";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// All panels except Home start hidden, and printing starts disabled because Home has
        /// nothing to print. The two setup calls come after InitializeComponent because the XAML
        /// controls they use are created there.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            HomePanel.Visibility = Visibility.Visible;
            TeilnehmerPanel.Visibility = Visibility.Hidden;
            EingabePanel.Visibility = Visibility.Hidden;
            AuswertungPanel.Visibility = Visibility.Hidden;
            StartlistePanel.Visibility = Visibility.Hidden;

            BtnAktuelleAnsichtDrucken.IsEnabled = false;
            eingabeBoxenInListen();
            punktefelderAnordnen();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Whether the user answers yes or no, a new competition is created. speichern returns even
        /// when its file dialog is cancelled, so a cancelled save still leads to creation.
        /// </summary>
        private void BtnWettbewerbNeu_Click(object sender, RoutedEventArgs e)
        {
            if (w == null)
            {
                wettbewerbErstellen();
                ImgInsert.Opacity = 1;
            }
            else
            {
                if (System.Windows.MessageBox.Show("Möchten Sie zunächst speichern? Nicht gespeicherte Daten gehen verloren.",
                   "Speichern", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    speichern();
                    wettbewerbErstellen();
                    ImgInsert.Opacity = 1;
                }
                else
                {
                    wettbewerbErstellen();
                    ImgInsert.Opacity = 1;
                }
            }
        }

        /// <summary>
        /// Same save-first prompt as for a new competition, then laden runs in every branch.
        /// </summary>
        private void BtnWettbewerbLaden_Click(object sender, RoutedEventArgs e)
        {
            if (w != null)
            {
                if (System.Windows.MessageBox.Show("Möchten Sie zunächst speichern? Nicht gespeicherte Daten gehen verloren.",
                   "Speichern", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    speichern();
                    laden();
                }
                else
                {
                    laden();
                }
            }
            else
            {
                laden();
            }
        }

        /// <summary>
        /// Without a competition there is nothing to serialize, so the user only gets a notice.
        /// </summary>
        private void BtnWettbewerbSpeichern_Click(object sender, RoutedEventArgs e)
        {
            if (w != null)
            {
                speichern();
            }
            else
            {
                System.Windows.MessageBox.Show("Es wurde bisher kein Wettbewerb erstellt.", "Keine Wettbewerb erstellt"
                    , MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// The navigation handlers set this button's label to match the visible panel. The print
        /// routine gets no explicit content here.
        /// </summary>
        private void BtnAktuelleAnsichtDrucken_Click(object sender, RoutedEventArgs e)
        {
            print(null);
        }

        /// <summary>
        /// Navigation only works once a competition exists. The canvas top margins are 75 (Home),
        /// 175 (Teilnehmer), 275 (Startliste), 375 (Eingabe) and 475 (Ergebnisliste), which puts
        /// the marker beside the active button.
        /// </summary>
        private void BtnHome_Click(object sender, RoutedEventArgs e)
        {
            if (w != null)
            {
                ActivButtonCanvas.Margin = new Thickness(20, 75, 0, 0);
                HomePanel.Visibility = Visibility.Visible;
                TeilnehmerPanel.Visibility = Visibility.Hidden;
                EingabePanel.Visibility = Visibility.Hidden;
                AuswertungPanel.Visibility = Visibility.Hidden;
                StartlistePanel.Visibility = Visibility.Hidden;
                BtnAktuelleAnsichtDrucken.IsEnabled = false;
                BtnAktuelleAnsichtDrucken.Content = "Drucken";
            }
        }

        private void BtnTeilnehmer_Click(object sender, RoutedEventArgs e)
        {
            ActivButtonCanvas.Margin = new Thickness(20, 175, 0, 0);
            HomePanel.Visibility = Visibility.Hidden;
            TeilnehmerPanel.Visibility = Visibility.Visible;
            EingabePanel.Visibility = Visibility.Hidden;
            AuswertungPanel.Visibility = Visibility.Hidden;
            StartlistePanel.Visibility = Visibility.Hidden;
            BtnAktuelleAnsichtDrucken.IsEnabled = false;
            BtnAktuelleAnsichtDrucken.Content = "Drucken";
            TxtBxTeilnehmerVorname.Focus();

            // The list is rebuilt from scratch so it reflects additions since the last visit. The
            // class order and format are the same as in cmbBxEingabeTNAktualisieren.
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

        private void BtnEingabe_Click(object sender, RoutedEventArgs e)
        {
            ActivButtonCanvas.Margin = new Thickness(20, 375, 0, 0);
            HomePanel.Visibility = Visibility.Hidden;
            TeilnehmerPanel.Visibility = Visibility.Hidden;
            EingabePanel.Visibility = Visibility.Visible;
            Flugeingabe.Visibility = Visibility.Visible;
            Baueingabe.Visibility = Visibility.Hidden;
            AuswertungPanel.Visibility = Visibility.Hidden;
            StartlistePanel.Visibility = Visibility.Hidden;
            BtnAktuelleAnsichtDrucken.IsEnabled = true;
            BtnAktuelleAnsichtDrucken.Content = "Einzelergebnisse drucken";

            // The participants are joined in the same class order as the eingabeTn items, so list
            // position 0 matches combobox index 0. Flight 1 (mode 0) of that participant is
            // loaded. With no participants nothing is loaded and the selections stay as they are.
            List<Teilnehmer> teilnehmer = new List<Teilnehmer>();
            teilnehmer.AddRange(w.TnF4C);
            teilnehmer.AddRange(w.TnF4G);
            teilnehmer.AddRange(w.TnF4H);
            teilnehmer.AddRange(w.TnEinsteiger);

            if (teilnehmer.Count != 0)
            {
                string name = teilnehmer.First().Vorname + " " + teilnehmer.First().Nachname + " (" + klasseUebersetzen(teilnehmer.First()) + ")";
                punkteLaden(0, name);
                eingabeTn.SelectedIndex = 0;
                eingabemodi.SelectedIndex = 0;
            }
        }

        private void BtnErgebnisliste_Click(object sender, RoutedEventArgs e)
        {
            // The result list is written before the panel becomes visible, so it shows the current
            // points.
            ergebnislisteSchreiben();
            ActivButtonCanvas.Margin = new Thickness(20, 475, 0, 0);
            HomePanel.Visibility = Visibility.Hidden;
            TeilnehmerPanel.Visibility = Visibility.Hidden;
            EingabePanel.Visibility = Visibility.Hidden;
            AuswertungPanel.Visibility = Visibility.Visible;
            StartlistePanel.Visibility = Visibility.Hidden;
            BtnAktuelleAnsichtDrucken.IsEnabled = true;
            BtnAktuelleAnsichtDrucken.Content = "Ergebnisse drucken";
        }

        private void BtnStartliste_Click(object sender, RoutedEventArgs e)
        {
            ActivButtonCanvas.Margin = new Thickness(20, 275, 0, 0);
            HomePanel.Visibility = Visibility.Hidden;
            TeilnehmerPanel.Visibility = Visibility.Hidden;
            EingabePanel.Visibility = Visibility.Hidden;
            AuswertungPanel.Visibility = Visibility.Hidden;
            StartlistePanel.Visibility = Visibility.Visible;
            BtnAktuelleAnsichtDrucken.IsEnabled = true;
            BtnAktuelleAnsichtDrucken.Content = "Startliste drucken";

            TxtBxTeilnehmerVorname.Focus();
        }

        private void eingabemodi_Loaded(object sender, RoutedEventArgs e)
        {
            // The order fixes the mode indices used elsewhere: 0 to 2 are flights 1 to 3 and 3 is
            // the build score. eingabeCbx_SelectionChanged and punkteLaden depend on these
            // numbers.
            List<string> modi = new List<string>();
            modi.Add("Flug 1");
            modi.Add("Flug 2");
            modi.Add("Flug 3");
            modi.Add("Bau");

            (sender as System.Windows.Controls.ComboBox).ItemsSource = modi;
            (sender as System.Windows.Controls.ComboBox).SelectedIndex = 0;
        }

        private void eingabeTn_Loaded(object sender, RoutedEventArgs e)
        {
            // The participant lists are read inside, so filling is skipped while no competition
            // exists.
            if (w != null)
            {
                cmbBxEingabeTNAktualisieren();
            }
        }

        private void ListBoxTeilnehmer_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void CmbBxTeilnehmerKlasse_Loaded(object sender, RoutedEventArgs e)
        {
            // The item order matches the class numbers 0 to 3 that the entry panel passes to
            // bauPunktePanelFuellen.
            List<string> klassen = new List<string>();
            klassen.Add("F4C");
            klassen.Add("F4G");
            klassen.Add("F4H");
            klassen.Add("Einsteiger");

            (sender as System.Windows.Controls.ComboBox).ItemsSource = klassen;
            (sender as System.Windows.Controls.ComboBox).SelectedIndex = 0;
        }

        /// <summary>
        /// Cases 0 to 2 all show the flight entry. Case 3 swaps to the build entry and fills it for
        /// the selected participant's class. After that, points for the new selection are loaded,
        /// and only then is the selection remembered for later lost-focus saves.
        /// </summary>
        private void eingabeCbx_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            switch (eingabemodi.SelectedIndex)
            {
                case 0:
                    Flugeingabe.Visibility = Visibility.Visible;
                    PunkteSpeichernAutomatisch.Visibility = Visibility.Visible;
                    Punktrichter1.Visibility = Visibility.Visible;
                    Punktrichter2.Visibility = Visibility.Visible;
                    Punktrichter3.Visibility = Visibility.Visible;
                    Baueingabe.Visibility = Visibility.Hidden;
                    break;

                case 1:
                    Flugeingabe.Visibility = Visibility.Visible;
                    PunkteSpeichernAutomatisch.Visibility = Visibility.Visible;
                    Punktrichter1.Visibility = Visibility.Visible;
                    Punktrichter2.Visibility = Visibility.Visible;
                    Punktrichter3.Visibility = Visibility.Visible;
                    Baueingabe.Visibility = Visibility.Hidden;
                    break;

                case 2:
                    Flugeingabe.Visibility = Visibility.Visible;
                    PunkteSpeichernAutomatisch.Visibility = Visibility.Visible;
                    Punktrichter1.Visibility = Visibility.Visible;
                    Punktrichter2.Visibility = Visibility.Visible;
                    Punktrichter3.Visibility = Visibility.Visible;
                    Baueingabe.Visibility = Visibility.Hidden;
                    break;

                case 3:
                    Flugeingabe.Visibility = Visibility.Hidden;
                    PunkteSpeichernAutomatisch.Visibility = Visibility.Visible;
                    Punktrichter1.Visibility = Visibility.Visible;
                    Punktrichter2.Visibility = Visibility.Visible;
                    Punktrichter3.Visibility = Visibility.Visible;
                    Baueingabe.Visibility = Visibility.Visible;

                    // No participant is selected before any exist, so the participant lookup is
                    // skipped.
                    if (eingabeTn.SelectedItem == null) break;
                    // The display text is parsed into [class, index]. w.getTeilnehmer uses that
                    // pair to return the participant object.
                    int[] klasseUndIndex = getKlasseUndTeilnehmerindex(Convert.ToString(eingabeTn.SelectedItem));
                    Teilnehmer teilnehmer = w.getTeilnehmer(klasseUndIndex[0], klasseUndIndex[1]);

                    // The last three characters identify the class: "(F4C)" gives "4C)" and
                    // "(Einsteiger)" gives "er)". For Einsteiger the literal false is passed
                    // instead of the participant's own flag.
                    switch (Convert.ToString(eingabeTn.SelectedItem).Substring(Convert.ToString(eingabeTn.SelectedItem).Length - 3))
                    {
                        case "4C)":
                            bauPunktePanelFuellen(0, teilnehmer.baupunkteAusTeilwettbewerb1);
                            break;

                        case "4G)":
                            bauPunktePanelFuellen(1, teilnehmer.baupunkteAusTeilwettbewerb1);
                            break;

                        case "4H)":
                            bauPunktePanelFuellen(2, teilnehmer.baupunkteAusTeilwettbewerb1);
                            break;

                        case "er)":
                            bauPunktePanelFuellen(3, false);
                            break;
                    }
                    break;
            }
            // The panel is not visible while controls raise their Loaded selection during startup,
            // so no points are loaded then.
            if (EingabePanel.IsVisible)
            {
                punkteLaden(eingabemodi.SelectedIndex, Convert.ToString(eingabeTn.SelectedItem));
            }

            // These are updated after loading, so they describe the selection whose points are now
            // on screen.
            teilnehmerEingabeNameComboBox = Convert.ToString(eingabeTn.SelectedItem);
            teilnehmerEingabeModiSelectionComboBox = eingabemodi.SelectedIndex;
        }

        /// <summary>
        /// Builds the participant choices from the four class lists in class order and skips any
        /// list that is null. A new list is assigned each time, so the combobox shows the current
        /// participants, and the first entry is selected.
        /// </summary>
        public void cmbBxEingabeTNAktualisieren()
        {
            List<String> itemNamenL = new List<String>();

            if (w.TnF4C != null)
            {
                foreach (Teilnehmer item in w.TnF4C)
                {
                    itemNamenL.Add(item.Vorname + " " + item.Nachname + " (" + klasseUebersetzen(item) + ")");
                }
            }

            if (w.TnF4G != null)
            {
                foreach (Teilnehmer item in w.TnF4G)
                {
                    itemNamenL.Add(item.Vorname + " " + item.Nachname + " (" + klasseUebersetzen(item) + ")");
                }
            }

            if (w.TnF4H != null)
            {
                foreach (Teilnehmer item in w.TnF4H)
                {
                    itemNamenL.Add(item.Vorname + " " + item.Nachname + " (" + klasseUebersetzen(item) + ")");
                }
            }

            if (w.TnEinsteiger != null)
            {
                foreach (Teilnehmer item in w.TnEinsteiger)
                {
                    itemNamenL.Add(item.Vorname + " " + item.Nachname + " (" + klasseUebersetzen(item) + ")");
                }
            }

            eingabeTn.ItemsSource = itemNamenL;
            eingabeTn.SelectedIndex = 0;
        }

        /// <summary>
        /// Removes ASCII letters and spaces, then turns commas into dots. The cleaned text is
        /// returned if it parses as an invariant-culture double, and "0" otherwise. For example,
        /// "7,5 Pkt" becomes "7.5", "abc" becomes "" and then "0", and "1,2,3" becomes "1.2.3" and
        /// then "0". The result is still a string.
        /// </summary>
        private String textBoxenNurDouble(String text)
        {
            text = Regex.Replace(text, "[A-Za-z ]", "");
            text = Regex.Replace(text, ",", ".");
            double zahl;
            if (!Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out zahl))
            {
                text = "0";
            }
            return text;
        }

        private void checkKopfstandPuppe_LostFocus(object sender, RoutedEventArgs e)
        {
            // Saves as soon as the checkbox loses focus, using the remembered selection rather
            // than the combobox's current state.
            punkteSpeichern(teilnehmerEingabeModiSelectionComboBox, teilnehmerEingabeNameComboBox);
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selects the whole content on focus, so typing replaces the old value.
            TextBox tb = (TextBox)sender;
            tb.SelectAll();
        }

        /// <summary>
        /// A click on an unfocused box is marked handled and the box is focused in code. Without
        /// this, the mouse-up would place the caret and undo the select-all from TextBox_GotFocus.
        /// </summary>
        private void SelectivelyIgnoreMouseButton(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
                if (!tb.IsKeyboardFocusWithin)
                {
                    e.Handled = true;
                    tb.Focus();
                }
        }

        private void TeilnehmerPanel_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in the participant panel behaves like the save button.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                BtnTeilnehmerSpeichern_Click(BtnTeilnehmerSpeichern, new RoutedEventArgs());
            }
        }

        private void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The bound command is always available.
            e.CanExecute = true;
        }

        /// <summary>
        /// The first time, the competition is created in this window after asking for its place. If
        /// one already exists, a fresh window is opened, this one is hidden, and the new
        /// competition with its place goes to the new window before this one closes. That drops all
        /// state tied to the old window.
        /// </summary>
        private void wettbewerbErstellen()
        {
            if (w == null)
            {
                String wettbewerbsort = Interaction.InputBox("In welchem Ort findet der Wettbewerb statt?",
                    "Wettbewerbsort", "", -1, -1);
                w = new Wettbewerb(wettbewerbsort);
                BtnTeilnehmer.IsEnabled = true;
            }
            else
            {
                MainWindow mw = new MainWindow();
                mw.Show();
                Hide();

                String wettbewerbsort = Interaction.InputBox("In welchem Ort findet der Wettbewerb statt?",
                    "Wettbewerbsort", "", -1, -1);
                mw.w = new Wettbewerb(wettbewerbsort);
                mw.BtnTeilnehmer.IsEnabled = true;
                mw.ImgInsert.Opacity = 1;
                mw.Show();
                Close();
            }
        }

        /// <summary>
        /// Only runs when a competition exists. FileMode.Create overwrites an existing file.
        /// BinaryFormatter writes the whole object graph reachable from w, so every type it
        /// references must be marked serializable. If the dialog is cancelled, nothing is written
        /// and no message appears.
        /// </summary>
        private void speichern()
        {
            if (w != null)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Unterstützte Dateien (*.bb)|*.bb";

                if (saveFileDialog.ShowDialog() == true)
                {
                    using (Stream stream = new FileStream(
                    saveFileDialog.FileName, FileMode.Create))
                    {
                        BinaryFormatter serializer = new BinaryFormatter();
                        serializer.Serialize(stream, w);
                    }

                    System.Windows.MessageBox.Show("Speichern erfolgreich", "Titel", MessageBoxButton.OK);
                }
            }
        }

        #endregion Methods
    }
}
