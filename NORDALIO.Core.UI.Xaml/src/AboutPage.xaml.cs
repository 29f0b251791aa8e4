/*
 * Loads the About page's XAML; its behaviour sits in AboutPageViewModel, paired in App.
 */
namespace NORDALIO.Core.UI.Xaml.Views
{
    public partial class AboutPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
