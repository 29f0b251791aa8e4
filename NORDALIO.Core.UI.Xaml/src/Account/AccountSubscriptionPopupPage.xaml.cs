/*
 * A Rg.Plugins.Popup page whose content is defined entirely by its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORDALIO.Core.UI.Xaml.Controls;

namespace NORDALIO.Core.UI.Xaml.Views.Account
{
    public partial class AccountSubscriptionPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        public AccountSubscriptionPopupPage()
        {
            // Builds the XAML-declared content; without this call the popup would show nothing.
            this.InitializeComponent();
        }
    }
}
