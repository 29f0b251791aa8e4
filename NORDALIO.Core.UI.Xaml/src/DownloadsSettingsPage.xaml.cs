/*
 * Code-behind for a page whose constructor does nothing but build the content declared in its
 * XAML.
 */
using NORDALIO.Core.UI.Xaml.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadsSettingsPage : CustomContentPage
    {
        public DownloadsSettingsPage()
        {
            // Creates the XAML-declared elements, so named elements are null until this call
            // returns.
            InitializeComponent();
        }
    }
}
