using System.Windows;

namespace Auswertung2019
{
    public partial class App : Application
    {
    }
}
