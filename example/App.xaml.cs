using System.Windows;

namespace Burn.Example
{
    public partial class App : Application
    {
    }
}
