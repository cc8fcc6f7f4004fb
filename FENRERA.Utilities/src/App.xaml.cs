using System.Windows;

namespace FENRERA.Utilities;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
