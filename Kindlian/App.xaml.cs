using System.Windows;

namespace Kindlian
{
    /// <summary>
    /// Kindlian's start: the bootstrapper hooks this application's start and exit, so it is made
    /// once the application exists.
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            new AppBootstrapper();
        }
    }
}
