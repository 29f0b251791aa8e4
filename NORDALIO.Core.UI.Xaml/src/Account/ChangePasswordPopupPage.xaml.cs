/*
 * Popup page whose layout comes entirely from its compiled XAML, with no added code-behind logic.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPopupPage : PopupPage
    {
        public ChangePasswordPopupPage()
        {
            // Builds the content declared in XAML; without this call the popup would show nothing.
            InitializeComponent();
        }
    }
}
