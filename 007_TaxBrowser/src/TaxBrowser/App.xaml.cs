using System.Windows;

namespace TaxBrowser
{
    /// <summary>
    /// The start: keeps the arguments, derives the edition flags and sets up the browser runtime
    /// before MainWindow opens.
    /// </summary>
    public partial class App : Application
    {
        public static SiteClient HttpClient { get; } = new SiteClient();

        protected override void OnStartup(StartupEventArgs e)
        {
            Start.Args = e;
            Start.Init();
            Start.InitChrome();
            base.OnStartup(e);
        }
    }
}
