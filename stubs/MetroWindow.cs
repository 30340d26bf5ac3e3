// Stand-in for MahApps.Metro's MetroWindow (not served by NuGet here): a plain WPF Window,
// mapped to the XAML namespace that the program's windows use. No Metro styling.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
