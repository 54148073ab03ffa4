/*
 * Application class whose startup handler creates and shows the main window.
 */
using System.Windows;

namespace Auswertung2019
{
    public partial class App : Application
    {
        private void Starten(object sender, StartupEventArgs e)
        {
            new MainWindow().Show();
        }
    }
}
