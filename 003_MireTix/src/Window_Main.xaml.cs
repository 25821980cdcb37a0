namespace MireTix
{
    /// <summary>
    /// The filing client's main window: it holds the Cell grid that the report windows work on.
    /// </summary>
    public partial class Window_Main : HandyControl.Controls.BlurWindow
    {
        public Window_Main()
        {
            InitializeComponent();
        }
    }
}
