/*
 * A popup page on the Rg.Plugins.Popup base whose layout comes from compiled XAML markup.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views.AccessPopupPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccessPopupPage : PopupPage
    {
        public AccessPopupPage()
        {
            // Builds the XAML layout; elements named in the markup stay null until this call.
            InitializeComponent();
        }
    }
}
