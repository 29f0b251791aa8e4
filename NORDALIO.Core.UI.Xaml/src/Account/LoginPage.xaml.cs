/*
 * Login page code-behind: tapping login takes focus off both entry fields, and tapping info shows
 * an alert about the stay-logged-in option.
 */
using System;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Views.Account
{
    public partial class LoginPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        public void LoginTapped(object sender, EventArgs e)
        {
            // Unfocusing both entries leaves neither field holding input focus.
            passwordEntry.Unfocus();
            usernameEntry.Unfocus();
        }

        public void InfoTapped(object sender, EventArgs e)
        {
            // Shows the alert through the shared UserDialogs instance, with no title.
            UserDialogs.Instance.Alert("If you select the option \"stay logged in\" you username and password will be encrypted and stored so you can automatically log in.");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
