/*
 * Code-behind for a popup page whose constructor only loads its XAML-defined layout.
 */
using Rg.Plugins.Popup.Pages;

namespace NORDALIO.Core.UI.Xaml.Views.Account
{
    public partial class AccountDeletionPopupPage : PopupPage
    {
        public AccountDeletionPopupPage()
        {
            InitializeComponent();
        }
    }

}
