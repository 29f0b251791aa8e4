/*
 * Code-behind for a page whose XAML is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartupPage : Controls.CustomContentPage
    {
        /// <summary>
        /// InitializeComponent builds the page from its compiled XAML markup.
        /// </summary>
        public StartupPage() => InitializeComponent();
    }
}
