/*
 * Saves and loads the competition object held in the main window's field w to and from .bb files
 * with BinaryFormatter. The user picks the path in a standard file dialog, and cancelling the
 * dialog does nothing. Saving writes the whole object graph of mw.w, so every type reachable from
 * it must be serializable. Loading resolves types through WettbewerbBinder and replaces mw.w only
 * when the file deserializes as a Wettbewerb.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

namespace Auswertung2019
{
    [Serializable]
    class Dateihandling
    {

        MainWindow mw;
        /// <summary>
        /// The window is kept so that both methods can read and replace its w field at call time
        /// rather than holding their own copy.
        /// </summary>
        public Dateihandling(MainWindow mw) {
            this.mw = mw;
        }

        public void speichern()
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog1.Filter = "Unterstützte Dateien (*.bb)|*.bb";
            if (saveFileDialog1.ShowDialog() == true)
            {
                // FileMode.Create overwrites an existing file of the same name, and the using
                // block closes the stream before the success message appears.
                using (FileStream fs = new FileStream(saveFileDialog1.FileName, FileMode.Create))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // Any exception here escapes the method, so the success message is skipped.
                    bf.Serialize(fs, mw.w);
                }
                MessageBox.Show("Speichern erfolgreich", "Titel", MessageBoxButton.OK);
            }
        }

        public void laden()
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            openFileDialog1.Filter = "Unterstützte Dateien (*.bb)|*.bb|Alle Dateitypen (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == true)
            {
                BinaryFormatter bf = new BinaryFormatter();
                // Type names stored in the stream are resolved through WettbewerbBinder before
                // objects are created.
                bf.Binder = new WettbewerbBinder();
                try
                {
                    using (FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open))
                    {
                        // The assignment runs only after Deserialize returns, so a failed load
                        // leaves the previous mw.w in place.
                        mw.w = (Wettbewerb)bf.Deserialize(fs);
                    }
                }
                catch (SerializationException)
                {
                    MessageBox.Show("Die Datei enthält keine Wettbewerbsauswertung.", "Laden fehlgeschlagen", MessageBoxButton.OK);
                    // Returning here skips the success message, which would otherwise read Ort
                    // from the unchanged object.
                    return;
                }
                MessageBox.Show("Wettbewerbsauswertung für " + mw.w.Ort + " geladen.", "Laden erfolgreich", MessageBoxButton.OK);
            }
        }
    }
}
