// Stand-in for ModernWindow of the ModernUI.WPF package, which no package source here serves: a plain WPF window.
using System.Windows;

namespace FirstFloor.ModernUI.Windows.Controls
{
    public class ModernWindow : Window
    {
    }
}
