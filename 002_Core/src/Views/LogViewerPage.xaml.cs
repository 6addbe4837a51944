/*
 * Code-behind for the log viewer page; only loads its XAML layout.
 */
using Xamarin.Forms;

namespace Core.Views
{
    public partial class LogViewerPage : ContentPage
    {
        public LogViewerPage()
        {
            InitializeComponent();
        }
    }
}
