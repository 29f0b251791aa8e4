/*
 * Builds the downloads page from its XAML markup.
 */
namespace NORDALIO.Core.UI.Xaml.Views
{
    public partial class DownloadsPage
    {
        public DownloadsPage()
        {
            InitializeComponent();
        }
    }
}
