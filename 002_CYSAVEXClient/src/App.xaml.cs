using System.Windows;

namespace CYSAVEX.Client
{
    public partial class App : Application
    {
    }
}
