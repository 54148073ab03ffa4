/*
 * Builds a results table on the AuswertungPanel canvas out of TextBlocks placed at absolute
 * positions. One method writes a title line and a row of column headers; the other writes one
 * participant's row. Both use the same fixed left offsets (10, 60, 210, 360, 525, 600, 675, 750,
 * 825), so headers and values line up only while the two sets match. Neither method returns a
 * position, so the caller must pass the right posY for every line.
 */
using System;
using FirstFloor.ModernUI;
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using Microsoft.Win32;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;

using System.Security.Policy;



namespace Auswertung2019
{
    public partial class MainWindow
    {
        /// <summary>
        /// Puts the title at posY and the header row 30 units below it. posY is passed by value, so
        /// the caller does not see that shift and must leave room for both lines before the first
        /// data row. For example, posY 100 puts the title at 100 and the headers at 130.
        /// </summary>
        private void ergebnislisteUeberschriftSchreiben( string titel, double height, int posY)
        {
            TextBlock ueberschriftTitel = new TextBlock();
            TextBlock ueberschriftRang = new TextBlock();
            TextBlock ueberschriftVorname = new TextBlock();
            TextBlock ueberschriftNachname = new TextBlock();
            TextBlock ueberschriftModell = new TextBlock();
            TextBlock ueberschriftFlug1 = new TextBlock();
            TextBlock ueberschriftFlug2 = new TextBlock();
            TextBlock ueberschriftFlug3 = new TextBlock();
            TextBlock ueberschriftBau = new TextBlock();
            TextBlock ueberschriftGesamt = new TextBlock();


            // The title uses font size 20; the headers use 18 and the data rows the default size,
            // so the three kinds of line stand out from one another.
            Canvas.SetLeft(ueberschriftTitel, 10);
            Canvas.SetTop(ueberschriftTitel, posY);
            ueberschriftTitel.FontSize = 20;
            ueberschriftTitel.Text = titel;
            this.AuswertungPanel.Children.Add(ueberschriftTitel); posY = posY + 30; height = height + 30 + 20;

            // The spacing is wider for the text columns (50 units after Rang, then 150 each) than
            // for the number columns (75 each from Flug 1 onward). Any column moved here must also
            // be moved in ergebnislisteZeileSchreiben.
            Canvas.SetLeft(ueberschriftRang, 10);
            Canvas.SetTop(ueberschriftRang, posY);
            ueberschriftRang.FontSize = 18;
            ueberschriftRang.Text = "Rang";
            Canvas.SetLeft(ueberschriftVorname, 60);
            Canvas.SetTop(ueberschriftVorname, posY);
            ueberschriftVorname.FontSize = 18;
            ueberschriftVorname.Text = "Vorname";
            Canvas.SetLeft(ueberschriftNachname, 210);
            Canvas.SetTop(ueberschriftNachname, posY);
            ueberschriftNachname.FontSize = 18;
            ueberschriftNachname.Text = "Nachname";
            Canvas.SetLeft(ueberschriftModell, 360);
            Canvas.SetTop(ueberschriftModell, posY);
            ueberschriftModell.FontSize = 18;    
            ueberschriftModell.Text = "Modell";
            Canvas.SetLeft(ueberschriftFlug1, 525);
            Canvas.SetTop(ueberschriftFlug1, posY);
            ueberschriftFlug1.FontSize = 18;
            ueberschriftFlug1.Text = "Flug 1";
            Canvas.SetLeft(ueberschriftFlug2, 600);
            Canvas.SetTop(ueberschriftFlug2, posY);
            ueberschriftFlug2.FontSize = 18;
            ueberschriftFlug2.Text = "Flug 2";
            Canvas.SetLeft(ueberschriftFlug3, 675);
            Canvas.SetTop(ueberschriftFlug3, posY);
            ueberschriftFlug3.FontSize = 18;
            ueberschriftFlug3.Text = "Flug 3";
            Canvas.SetLeft(ueberschriftBau, 750);
            Canvas.SetTop(ueberschriftBau, posY);
            ueberschriftBau.FontSize = 18;
            ueberschriftBau.Text = "Bau";
            Canvas.SetLeft(ueberschriftGesamt, 825);
            Canvas.SetTop(ueberschriftGesamt, posY);
            ueberschriftGesamt.FontSize = 18;
            ueberschriftGesamt.Text = "Gesamt";

            // Canvas.SetLeft and Canvas.SetTop already fix each header's place, so the order of
            // these Add calls only decides which element is drawn on top where they overlap.
            AuswertungPanel.Children.Add(ueberschriftRang);
            AuswertungPanel.Children.Add(ueberschriftVorname);
            AuswertungPanel.Children.Add(ueberschriftNachname);
            AuswertungPanel.Children.Add(ueberschriftModell);
            AuswertungPanel.Children.Add(ueberschriftFlug1);
            AuswertungPanel.Children.Add(ueberschriftFlug2);
            AuswertungPanel.Children.Add(ueberschriftFlug3);
            AuswertungPanel.Children.Add(ueberschriftBau);
            AuswertungPanel.Children.Add(ueberschriftGesamt);
        }

        /// <summary>
        /// Writes one data row at posY for participant t. The rank column shows index exactly as
        /// passed, so the caller decides both the order of rows and whether counting starts at 0 or
        /// 1.
        /// </summary>
        private void ergebnislisteZeileSchreiben(Teilnehmer t, int index, double height, int posY)
        {
            TextBlock tbRang = new TextBlock();
            TextBlock tbVorname = new TextBlock();
            TextBlock tbNachname = new TextBlock();
            TextBlock tbModell = new TextBlock();
            TextBlock tbFlug1 = new TextBlock();
            TextBlock tbFlug2 = new TextBlock();
            TextBlock tbFlug3 = new TextBlock();
            TextBlock tbBau = new TextBlock();
            TextBlock tbGesamt = new TextBlock();
            // Called before any of t's values are read, so whatever it updates on t is in place
            // when the row is filled, including the GesamtErgebnis shown in the last column.
            t.berechneGesamtErgebnis();

            Canvas.SetLeft(tbRang, 10);
            Canvas.SetTop(tbRang, posY);
            tbRang.Text = Convert.ToString(index);
            Canvas.SetLeft(tbVorname, 60);
            Canvas.SetTop(tbVorname, posY);
            tbVorname.Text = t.Vorname;
            Canvas.SetLeft(tbNachname, 210);
            Canvas.SetTop(tbNachname, posY);
            tbNachname.Text = t.Nachname;
            Canvas.SetLeft(tbModell, 360);
            Canvas.SetTop(tbModell, posY);
            tbModell.Text = t.Modell;
            Canvas.SetLeft(tbFlug1, 525);
            Canvas.SetTop(tbFlug1, posY);
            // Convert.ToString formats with the current culture. For fractional values, the
            // decimal separator therefore depends on the machine's regional settings.
            tbFlug1.Text = Convert.ToString(t.Flug1ErgebnisNormalisiert);
            Canvas.SetLeft(tbFlug2, 600);
            Canvas.SetTop(tbFlug2, posY);
            tbFlug2.Text = Convert.ToString(t.Flug2ErgebnisNormalisiert);
            Canvas.SetLeft(tbFlug3, 675);
            Canvas.SetTop(tbFlug3, posY);
            tbFlug3.Text = Convert.ToString(t.Flug3ErgebnisNormalisiert);
            Canvas.SetLeft(tbBau, 750);
            Canvas.SetTop(tbBau, posY);
            tbBau.Text = Convert.ToString(t.BauErgebnisNormalisiert);
            Canvas.SetLeft(tbGesamt, 825);
            Canvas.SetTop(tbGesamt, posY);
            tbGesamt.Text = Convert.ToString(t.GesamtErgebnis);

            // Each call adds nine new children and removes none. Calling again with the same posY
            // draws a second row over the first instead of replacing it.
            AuswertungPanel.Children.Add(tbRang);
            AuswertungPanel.Children.Add(tbVorname);
            AuswertungPanel.Children.Add(tbNachname);
            AuswertungPanel.Children.Add(tbModell);
            AuswertungPanel.Children.Add(tbFlug1);
            AuswertungPanel.Children.Add(tbFlug2);
            AuswertungPanel.Children.Add(tbFlug3);
            AuswertungPanel.Children.Add(tbBau);
            AuswertungPanel.Children.Add(tbGesamt);
        }
    }
}
