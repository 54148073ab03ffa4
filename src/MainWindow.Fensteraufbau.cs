/*
 * Builds the whole window in code: a top bar of competition buttons, a left navigation column
 * whose blue marker sits beside the active page button, and one Canvas per page inside MainPanel.
 * Of the page buttons only Home starts enabled. Punktefeld creates every score box with the same
 * focus and mouse handlers, and calls flugPunkteGeaendert whenever a box loses focus.
 * punktefelderAnordnen later positions the boxes and build labels on one grid built from
 * SpalteLinks, SpaltenAbstand, ZeileOben and ZeilenAbstand, the same grid the judge labels and
 * check boxes are aligned to.
 */
using FirstFloor.ModernUI.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Markup;
using System.Windows.Media;

namespace Auswertung2019
{
    public partial class MainWindow : ModernWindow
    {
        /// <summary>
        /// Set as the window's Content, wrapping the root DockPanel, so the whole layout scrolls
        /// when the window is smaller than it.
        /// </summary>
        internal ScrollViewer ScrollViewer;
        internal Button BtnWettbewerbNeu, BtnWettbewerbLaden, BtnWettbewerbSpeichern, BtnAktuelleAnsichtDrucken;
        internal Canvas ActivButtonCanvas;
        internal Button BtnHome, BtnTeilnehmer, BtnStartliste, BtnEingabe, BtnErgebnisliste;
        internal Image ImgInsert, ImgStart, ImgInput, ImgResult;
        internal DockPanel MainPanel;
        /// <summary>
        /// Every page Canvas is a child of MainPanel; Flugeingabe and Baueingabe sit inside
        /// EingabePanel, and BauPunkte inside Baueingabe.
        /// </summary>
        internal Canvas HomePanel, TeilnehmerPanel, EingabePanel, Flugeingabe, Baueingabe, BauPunkte, StartlistePanel, AuswertungPanel;
        internal TextBox TxtBxTeilnehmerVorname, TxtBxTeilnehmerNachname, TxtBxTeilnehmerVerband, TxtBxTeilnehmerModell, TxtBoxBaupunkteTeilwettbewerb1;
        internal ComboBox CmbBxTeilnehmerKlasse, eingabemodi, eingabeTn;
        internal Button BtnTeilnehmerSpeichern, BtnTeilnehmerAenderungenVerwerfen, BtnTeilnehmerAnzeigen, BtnTeilnehmerLoeschen, BtnStartlisteErstellen;
        internal TextBlock TxtBxTnAendernAuswahl, PunkteingabeFuer, PunkteSpeichernAutomatisch, Punktrichter1, Punktrichter2, Punktrichter3;
        internal ListBox ListBoxTeilnehmer;
        /// <summary>
        /// Flight score boxes: three groups of 13, with fp1, fp2 and fp3 laid out on grid rows 0, 1
        /// and 2.
        /// </summary>
        internal TextBox fp1n1, fp1n2, fp1n3, fp1n4, fp1n5, fp1n6, fp1n7, fp1n8, fp1n9, fp1n10, fp1n11, fp1n12, fp1n13;
        internal TextBox fp2n1, fp2n2, fp2n3, fp2n4, fp2n5, fp2n6, fp2n7, fp2n8, fp2n9, fp2n10, fp2n11, fp2n12, fp2n13;
        internal TextBox fp3n1, fp3n2, fp3n3, fp3n4, fp3n5, fp3n6, fp3n7, fp3n8, fp3n9, fp3n10, fp3n11, fp3n12, fp3n13;
        internal CheckBox checkBoxkopfstand, checkBoxpuppe;
        /// <summary>
        /// The six group labels and thirteen column labels match the 6 group names and 13 column
        /// names passed to bauBeschriften.
        /// </summary>
        internal TextBlock bauF4Ck1, bauF4Ck2, bauF4Ck3, bauF4Ck4, bauF4Ck5, bauF4Ck6;
        internal TextBlock bauF4Cn1, bauF4Cn2, bauF4Cn3, bauF4Cn4, bauF4Cn5, bauF4Cn6, bauF4Cn7, bauF4Cn8, bauF4Cn9, bauF4Cn10, bauF4Cn11, bauF4Cn12, bauF4Cn13;
        internal TextBox bcfp1n1, bcfp1n2, bcfp1n3, bcfp1n4, bcfp1n5, bcfp1n6, bcfp1n7, bcfp1n8, bcfp1n9, bcfp1n10, bcfp1n11, bcfp1n12, bcfp1n13;
        internal TextBox bcfp2n1, bcfp2n2, bcfp2n3, bcfp2n4, bcfp2n5, bcfp2n6, bcfp2n7, bcfp2n8, bcfp2n9, bcfp2n10, bcfp2n11, bcfp2n12, bcfp2n13;
        internal TextBox bcfp3n1, bcfp3n2, bcfp3n3, bcfp3n4, bcfp3n5, bcfp3n6, bcfp3n7, bcfp3n8, bcfp3n9, bcfp3n10, bcfp3n11, bcfp3n12, bcfp3n13;
        /// <summary>
        /// Five group labels and nine column labels, matching the 5 group names and 9 column names
        /// in punktefelderAnordnen.
        /// </summary>
        internal TextBlock bauF4Hk1, bauF4Hk2, bauF4Hk3, bauF4Hk4, bauF4Hk5;
        internal TextBlock bauF4Hn1, bauF4Hn2, bauF4Hn3, bauF4Hn4, bauF4Hn5, bauF4Hn6, bauF4Hn7, bauF4Hn8, bauF4Hn9;
        internal TextBox bhfp1n1, bhfp1n2, bhfp1n3, bhfp1n4, bhfp1n5, bhfp1n6, bhfp1n7, bhfp1n8, bhfp1n9;
        internal TextBox bhfp2n1, bhfp2n2, bhfp2n3, bhfp2n4, bhfp2n5, bhfp2n6, bhfp2n7, bhfp2n8, bhfp2n9;
        internal TextBox bhfp3n1, bhfp3n2, bhfp3n3, bhfp3n4, bhfp3n5, bhfp3n6, bhfp3n7, bhfp3n8, bhfp3n9;
        /// <summary>
        /// Both labels are placed at the same point, so they overlap if both are visible.
        /// </summary>
        internal TextBlock bauEinsteiger, bau1Teilwettbewerb;

        /// <summary>
        /// Builds the whole window in code. Children are added in order, so call order sets the
        /// drawing order and, with no TabIndex set, the Tab order of the score fields.
        /// </summary>
        private void InitializeComponent()
        {
            for (int i = 0; i < 4; i++)
            {
                CommandBinding binding = new CommandBinding();
                binding.CanExecute += CommandBinding_CanExecute;
                CommandBindings.Add(binding);
            }

            ScrollViewer = new ScrollViewer();
            Content = ScrollViewer;
            DockPanel root = new DockPanel();
            ScrollViewer.Content = root;

            StackPanel wettbewerbLeiste = Hinzufuegen(root, new StackPanel { Orientation = Orientation.Horizontal });
            DockPanel.SetDock(wettbewerbLeiste, Dock.Top);
            BtnWettbewerbNeu = Knopf(wettbewerbLeiste, BtnWettbewerbNeu_Click, "Neuer Wettbewerb");
            BtnWettbewerbLaden = Knopf(wettbewerbLeiste, BtnWettbewerbLaden_Click, "Wettbewerb laden");
            BtnWettbewerbSpeichern = Knopf(wettbewerbLeiste, BtnWettbewerbSpeichern_Click, "Wettbewerb speichern");
            BtnAktuelleAnsichtDrucken = Knopf(wettbewerbLeiste, BtnAktuelleAnsichtDrucken_Click, "Drucken");

            // The handlers move the marker with its Margin to the height of the active page button.
            Canvas navigation = Hinzufuegen(root, new Canvas { Width = 150, Height = 550 });
            DockPanel.SetDock(navigation, Dock.Left);
            ActivButtonCanvas = Hinzufuegen(navigation, new Canvas { Width = 10, Height = 22, Background = Brushes.SteelBlue, Margin = new Thickness(20, 75, 0, 0) });
            BtnHome = Knopf(navigation, BtnHome_Click, "Home");
            BtnTeilnehmer = Knopf(navigation, BtnTeilnehmer_Click, "Teilnehmer");
            ImgInsert = new Image();
            BtnStartliste = Knopf(navigation, BtnStartliste_Click, "Startliste");
            ImgStart = new Image();
            BtnEingabe = Knopf(navigation, BtnEingabe_Click, "Punkteeingabe");
            ImgInput = new Image();
            BtnErgebnisliste = Knopf(navigation, BtnErgebnisliste_Click, "Ergebnisliste");
            ImgResult = new Image();
            Button[] seiten = { BtnHome, BtnTeilnehmer, BtnStartliste, BtnEingabe, BtnErgebnisliste };
            for (int i = 0; i < seiten.Length; i++)
            {
                Platzieren(seiten[i], 35, 75 + 100 * i).Width = 110;
                seiten[i].IsEnabled = i == 0;
            }

            MainPanel = Hinzufuegen(root, new DockPanel());
            HomePanel = Hinzufuegen(MainPanel, new Canvas());

            TeilnehmerPanel = Hinzufuegen(MainPanel, new Canvas());
            TeilnehmerPanel.KeyDown += TeilnehmerPanel_KeyDown;
            TxtBxTeilnehmerVorname = Eingabefeld(TeilnehmerPanel);
            TxtBxTeilnehmerNachname = Eingabefeld(TeilnehmerPanel);
            TxtBxTeilnehmerVerband = Eingabefeld(TeilnehmerPanel);
            TxtBxTeilnehmerModell = Eingabefeld(TeilnehmerPanel);
            CmbBxTeilnehmerKlasse = Hinzufuegen(TeilnehmerPanel, new ComboBox { Width = 200 });
            CmbBxTeilnehmerKlasse.Loaded += CmbBxTeilnehmerKlasse_Loaded;
            TxtBoxBaupunkteTeilwettbewerb1 = Eingabefeld(TeilnehmerPanel);
            string[] beschriftungen = { "Vorname", "Nachname", "Verband", "Modell", "Klasse", "Baupunkte Teilwettbewerb 1" };
            Control[] felder = { TxtBxTeilnehmerVorname, TxtBxTeilnehmerNachname, TxtBxTeilnehmerVerband, TxtBxTeilnehmerModell, CmbBxTeilnehmerKlasse, TxtBoxBaupunkteTeilwettbewerb1 };
            for (int i = 0; i < felder.Length; i++)
            {
                Platzieren(Hinzufuegen(TeilnehmerPanel, new TextBlock { Text = beschriftungen[i] }), 10, 13 + 30 * i);
                Platzieren(felder[i], 180, 10 + 30 * i);
            }
            BtnTeilnehmerSpeichern = Knopf(TeilnehmerPanel, BtnTeilnehmerSpeichern_Click, "Teilnehmer speichern");
            BtnTeilnehmerAenderungenVerwerfen = Knopf(TeilnehmerPanel, BtnTeilnehmerAenderungenVerwerfen_Click, "Änderungen verwerfen");
            BtnTeilnehmerAnzeigen = Knopf(TeilnehmerPanel, BtnTeilnehmerAnzeigen_Click, "Teilnehmer anzeigen");
            BtnTeilnehmerLoeschen = Knopf(TeilnehmerPanel, BtnTeilnehmerLoeschen_Click, "Teilnehmer löschen");
            BtnStartlisteErstellen = Knopf(TeilnehmerPanel, BtnStartlisteErstellen_Click, "Startliste erstellen");
            Platzieren(BtnTeilnehmerSpeichern, 10, 200);
            Platzieren(BtnTeilnehmerAenderungenVerwerfen, 150, 200);
            Platzieren(BtnTeilnehmerLoeschen, 290, 200);
            Platzieren(BtnTeilnehmerAnzeigen, 10, 240);
            Platzieren(BtnStartlisteErstellen, 150, 240);
            BtnTeilnehmerAenderungenVerwerfen.Visibility = Visibility.Hidden;
            BtnTeilnehmerLoeschen.Visibility = Visibility.Hidden;
            TxtBxTnAendernAuswahl = Hinzufuegen(TeilnehmerPanel, new TextBlock { Text = "Teilnehmer zum Ändern auswählen:" });
            Platzieren(TxtBxTnAendernAuswahl, 420, 13);
            ListBoxTeilnehmer = Hinzufuegen(TeilnehmerPanel, new ListBox { Width = 300, Height = 300 });
            Platzieren(ListBoxTeilnehmer, 420, 40);
            ListBoxTeilnehmer.Loaded += ListBoxTeilnehmer_Loaded;

            EingabePanel = Hinzufuegen(MainPanel, new Canvas());
            PunkteingabeFuer = Hinzufuegen(EingabePanel, new TextBlock { Text = "Punkteeingabe für" });
            Platzieren(PunkteingabeFuer, 10, 13);
            eingabemodi = Hinzufuegen(EingabePanel, new ComboBox { Width = 120 });
            Platzieren(eingabemodi, 400, 10);
            eingabemodi.Loaded += eingabemodi_Loaded;
            eingabemodi.SelectionChanged += eingabeCbx_SelectionChanged;
            eingabeTn = Hinzufuegen(EingabePanel, new ComboBox { Width = 250 });
            Platzieren(eingabeTn, 130, 10);
            eingabeTn.Loaded += eingabeTn_Loaded;
            eingabeTn.SelectionChanged += eingabeCbx_SelectionChanged;
            PunkteSpeichernAutomatisch = Hinzufuegen(EingabePanel, new TextBlock { Text = "Die Punkte werden automatisch gespeichert!" });
            Platzieren(PunkteSpeichernAutomatisch, 10, 45);
            Punktrichter1 = Hinzufuegen(EingabePanel, new TextBlock());
            Punktrichter2 = Hinzufuegen(EingabePanel, new TextBlock());
            Punktrichter3 = Hinzufuegen(EingabePanel, new TextBlock());
            TextBlock[] punktrichter = { Punktrichter1, Punktrichter2, Punktrichter3 };
            for (int i = 0; i < punktrichter.Length; i++)
            {
                punktrichter[i].Text = "Punktrichter " + (i + 1);
                Platzieren(punktrichter[i], 10, ZeileOben + 3 + ZeilenAbstand * i);
            }

            Flugeingabe = Hinzufuegen(EingabePanel, new Canvas());
            fp1n1 = Punktefeld(Flugeingabe);
            fp1n2 = Punktefeld(Flugeingabe);
            fp1n3 = Punktefeld(Flugeingabe);
            fp1n4 = Punktefeld(Flugeingabe);
            fp1n5 = Punktefeld(Flugeingabe);
            fp1n6 = Punktefeld(Flugeingabe);
            fp1n7 = Punktefeld(Flugeingabe);
            fp1n8 = Punktefeld(Flugeingabe);
            fp1n9 = Punktefeld(Flugeingabe);
            fp1n10 = Punktefeld(Flugeingabe);
            fp1n11 = Punktefeld(Flugeingabe);
            fp1n12 = Punktefeld(Flugeingabe);
            fp1n13 = Punktefeld(Flugeingabe);
            fp2n1 = Punktefeld(Flugeingabe);
            fp2n2 = Punktefeld(Flugeingabe);
            fp2n3 = Punktefeld(Flugeingabe);
            fp2n4 = Punktefeld(Flugeingabe);
            fp2n5 = Punktefeld(Flugeingabe);
            fp2n6 = Punktefeld(Flugeingabe);
            fp2n7 = Punktefeld(Flugeingabe);
            fp2n8 = Punktefeld(Flugeingabe);
            fp2n9 = Punktefeld(Flugeingabe);
            fp2n10 = Punktefeld(Flugeingabe);
            fp2n11 = Punktefeld(Flugeingabe);
            fp2n12 = Punktefeld(Flugeingabe);
            fp2n13 = Punktefeld(Flugeingabe);
            fp3n1 = Punktefeld(Flugeingabe);
            fp3n2 = Punktefeld(Flugeingabe);
            fp3n3 = Punktefeld(Flugeingabe);
            fp3n4 = Punktefeld(Flugeingabe);
            fp3n5 = Punktefeld(Flugeingabe);
            fp3n6 = Punktefeld(Flugeingabe);
            fp3n7 = Punktefeld(Flugeingabe);
            fp3n8 = Punktefeld(Flugeingabe);
            fp3n9 = Punktefeld(Flugeingabe);
            fp3n10 = Punktefeld(Flugeingabe);
            fp3n11 = Punktefeld(Flugeingabe);
            fp3n12 = Punktefeld(Flugeingabe);
            fp3n13 = Punktefeld(Flugeingabe);
            checkBoxkopfstand = Hinzufuegen(Flugeingabe, new CheckBox { Content = "Kopfstand" });
            Platzieren(checkBoxkopfstand, SpalteLinks, ZeileOben + 3 * ZeilenAbstand + 10);
            checkBoxkopfstand.LostFocus += checkKopfstandPuppe_LostFocus;
            checkBoxpuppe = Hinzufuegen(Flugeingabe, new CheckBox { Content = "Puppe nicht sichtbar" });
            Platzieren(checkBoxpuppe, SpalteLinks + 2 * SpaltenAbstand, ZeileOben + 3 * ZeilenAbstand + 10);
            checkBoxpuppe.LostFocus += checkKopfstandPuppe_LostFocus;

            Baueingabe = Hinzufuegen(EingabePanel, new Canvas());
            BauPunkte = Hinzufuegen(Baueingabe, new Canvas());
            bauF4Ck1 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Ck2 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Ck3 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Ck4 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Ck5 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Ck6 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn1 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn2 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn3 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn4 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn5 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn6 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn7 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn8 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn9 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn10 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn11 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn12 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Cn13 = Hinzufuegen(BauPunkte, new TextBlock());
            bcfp1n1 = Punktefeld(BauPunkte);
            bcfp1n2 = Punktefeld(BauPunkte);
            bcfp1n3 = Punktefeld(BauPunkte);
            bcfp1n4 = Punktefeld(BauPunkte);
            bcfp1n5 = Punktefeld(BauPunkte);
            bcfp1n6 = Punktefeld(BauPunkte);
            bcfp1n7 = Punktefeld(BauPunkte);
            bcfp1n8 = Punktefeld(BauPunkte);
            bcfp1n9 = Punktefeld(BauPunkte);
            bcfp1n10 = Punktefeld(BauPunkte);
            bcfp1n11 = Punktefeld(BauPunkte);
            bcfp1n12 = Punktefeld(BauPunkte);
            bcfp1n13 = Punktefeld(BauPunkte);
            bcfp2n1 = Punktefeld(BauPunkte);
            bcfp2n2 = Punktefeld(BauPunkte);
            bcfp2n3 = Punktefeld(BauPunkte);
            bcfp2n4 = Punktefeld(BauPunkte);
            bcfp2n5 = Punktefeld(BauPunkte);
            bcfp2n6 = Punktefeld(BauPunkte);
            bcfp2n7 = Punktefeld(BauPunkte);
            bcfp2n8 = Punktefeld(BauPunkte);
            bcfp2n9 = Punktefeld(BauPunkte);
            bcfp2n10 = Punktefeld(BauPunkte);
            bcfp2n11 = Punktefeld(BauPunkte);
            bcfp2n12 = Punktefeld(BauPunkte);
            bcfp2n13 = Punktefeld(BauPunkte);
            bcfp3n1 = Punktefeld(BauPunkte);
            bcfp3n2 = Punktefeld(BauPunkte);
            bcfp3n3 = Punktefeld(BauPunkte);
            bcfp3n4 = Punktefeld(BauPunkte);
            bcfp3n5 = Punktefeld(BauPunkte);
            bcfp3n6 = Punktefeld(BauPunkte);
            bcfp3n7 = Punktefeld(BauPunkte);
            bcfp3n8 = Punktefeld(BauPunkte);
            bcfp3n9 = Punktefeld(BauPunkte);
            bcfp3n10 = Punktefeld(BauPunkte);
            bcfp3n11 = Punktefeld(BauPunkte);
            bcfp3n12 = Punktefeld(BauPunkte);
            bcfp3n13 = Punktefeld(BauPunkte);
            bauF4Hk1 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn1 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn2 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn3 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hk2 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn4 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn5 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hk3 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn6 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn7 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hk4 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn8 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hk5 = Hinzufuegen(BauPunkte, new TextBlock());
            bauF4Hn9 = Hinzufuegen(BauPunkte, new TextBlock());
            bhfp1n1 = Punktefeld(BauPunkte);
            bhfp1n2 = Punktefeld(BauPunkte);
            bhfp1n3 = Punktefeld(BauPunkte);
            bhfp1n4 = Punktefeld(BauPunkte);
            bhfp1n5 = Punktefeld(BauPunkte);
            bhfp1n6 = Punktefeld(BauPunkte);
            bhfp1n7 = Punktefeld(BauPunkte);
            bhfp1n8 = Punktefeld(BauPunkte);
            bhfp1n9 = Punktefeld(BauPunkte);
            bhfp2n1 = Punktefeld(BauPunkte);
            bhfp2n2 = Punktefeld(BauPunkte);
            bhfp2n3 = Punktefeld(BauPunkte);
            bhfp2n4 = Punktefeld(BauPunkte);
            bhfp2n5 = Punktefeld(BauPunkte);
            bhfp2n6 = Punktefeld(BauPunkte);
            bhfp2n7 = Punktefeld(BauPunkte);
            bhfp2n8 = Punktefeld(BauPunkte);
            bhfp2n9 = Punktefeld(BauPunkte);
            bhfp3n1 = Punktefeld(BauPunkte);
            bhfp3n2 = Punktefeld(BauPunkte);
            bhfp3n3 = Punktefeld(BauPunkte);
            bhfp3n4 = Punktefeld(BauPunkte);
            bhfp3n5 = Punktefeld(BauPunkte);
            bhfp3n6 = Punktefeld(BauPunkte);
            bhfp3n7 = Punktefeld(BauPunkte);
            bhfp3n8 = Punktefeld(BauPunkte);
            bhfp3n9 = Punktefeld(BauPunkte);
            bauEinsteiger = Hinzufuegen(Baueingabe, new TextBlock { Text = "Einsteiger erhalten keine Baupunkte." });
            Platzieren(bauEinsteiger, SpalteLinks, ZeileOben + 3);
            bau1Teilwettbewerb = Hinzufuegen(Baueingabe, new TextBlock { Text = "Baupunkte aus Teilwettbewerb 1 übernommen." });
            Platzieren(bau1Teilwettbewerb, SpalteLinks, ZeileOben + 3);

            StartlistePanel = Hinzufuegen(MainPanel, new Canvas());
            AuswertungPanel = Hinzufuegen(MainPanel, new Canvas());
        }

        private T Hinzufuegen<T>(Panel parent, T element) where T : UIElement
        {
            // Appends the element as the parent's last child, so it draws above earlier siblings.
            parent.Children.Add(element);
            // Returns the element with its own type, so callers can assign or place it in one
            // expression.
            return element;
        }

        private Button Knopf(Panel parent, RoutedEventHandler click, string beschriftung)
        {
            Button button = Hinzufuegen(parent, new Button { Content = beschriftung });
            button.Click += click;
            return button;
        }

        private TextBox Eingabefeld(Panel parent)
        {
            TextBox box = Hinzufuegen(parent, new TextBox { Width = 200 });
            box.GotFocus += TextBox_GotFocus;
            box.PreviewMouseLeftButtonDown += SelectivelyIgnoreMouseButton;
            // A double click runs the same handler as getting focus.
            box.MouseDoubleClick += TextBox_GotFocus;
            return box;
        }

        private TextBox Punktefeld(Panel parent)
        {
            // Reuses Eingabefeld's focus and mouse handlers, then narrows the box to 45 so it fits
            // inside an 85-wide grid column.
            TextBox box = Eingabefeld(parent);
            box.Width = 45;
            // Flight and build boxes both report changes through this handler, and only when focus
            // leaves the box.
            box.LostFocus += flugPunkteGeaendert;
            return box;
        }

        /// <summary>
        /// Sets the position of an element inside its Canvas.
        /// </summary>
        private T Platzieren<T>(T element, double links, double oben) where T : UIElement
        {
            // Canvas.Left and Canvas.Top only take effect when the parent is a Canvas.
            Canvas.SetLeft(element, links);
            Canvas.SetTop(element, oben);
            return element;
        }

        // Flight and build grids share their rows and columns: one row per judge, one column per
        // marking item.
        private const double SpalteLinks = 110, SpaltenAbstand = 85, ZeileOben = 130, ZeilenAbstand = 30;

        /// <summary>
        /// Places the score boxes that eingabeBoxenInListen put into the lists, row after row, and
        /// labels the build columns, so it runs once after that.
        /// </summary>
        private void punktefelderAnordnen()
        {
            felderAnordnen(fp1, 13, 0);
            felderAnordnen(fp2, 13, 1);
            felderAnordnen(fp3, 13, 2);
            // With 13 columns, a list longer than 13 wraps: 39 boxes fill rows 0 to 2.
            felderAnordnen(bauF4C, 13, 0);
            felderAnordnen(bauF4H, 9, 0);
            // Each group start index is the column where its label begins; "Farbgebung" starts at
            // column 3, so x = 110 + 85 * 3 = 365.
            bauBeschriften(bauF4CTxtBlck,
                new[] { "Maßstabstreue", "Farbgebung", "Markierungen", "Oberfläche und Realismus", "Handwerkliche Ausführung", "Details" },
                new[] { 0, 3, 5, 7, 9, 11 },
                new[] { "Seitenansicht", "Vorderansicht", "Draufsicht", "Genauigkeit", "Komplexität", "Genauigkeit", "Komplexität", "Oberfläche", "Realismus", "Qualität", "Komplexität", "Genauigkeit", "Komplexität" });
            // The last two column labels are empty, so the groups starting at columns 7 and 8 get
            // no column heading.
            bauBeschriften(bauF4HTxtBlck,
                new[] { "Maßstabstreue", "Farbgebung und Markierungen", "Handwerkliche Ausführung", "Realismus", "Originalität" },
                new[] { 0, 3, 5, 7, 8 },
                new[] { "Seitenansicht", "Vorderansicht", "Draufsicht", "Genauigkeit", "Komplexität", "Qualität", "Komplexität", "", "" });
        }

        private void felderAnordnen(List<TextBox> felder, int spalten, int ersteZeile)
        {
            for (int i = 0; i < felder.Count; i++)
            {
                // Column is i % spalten and row is ersteZeile plus the integer i / spalten; for i
                // = 14 and 13 columns this gives column 1 and row 1, so x = 195 and y = 160.
                Platzieren(felder[i], SpalteLinks + SpaltenAbstand * (i % spalten), ZeileOben + ZeilenAbstand * (ersteZeile + i / spalten));
            }
        }

        /// <summary>
        /// texte holds the group labels first, then one label per column.
        /// </summary>
        private void bauBeschriften(List<TextBlock> texte, string[] gruppen, int[] gruppenSpalten, string[] punkte)
        {
            // texte must hold at least gruppen.Length + punkte.Length entries, or the indexing
            // throws.
            for (int i = 0; i < gruppen.Length; i++)
            {
                texte[i].Text = gruppen[i];
                // Group labels go at y = 80 and column labels at y = 105, both above the first
                // score row at y = 130.
                Platzieren(texte[i], SpalteLinks + SpaltenAbstand * gruppenSpalten[i], ZeileOben - 50);
            }
            for (int i = 0; i < punkte.Length; i++)
            {
                // Column labels start right after the group labels, so their index is shifted by
                // the number of groups.
                texte[gruppen.Length + i].Text = punkte[i];
                Platzieren(texte[gruppen.Length + i], SpalteLinks + SpaltenAbstand * i, ZeileOben - 25);
            }
        }
    }
}
