/*
 * Colors an email frame's border green or red as its text changes, according to IsValidEmail.
 */
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.UI.Xaml.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : CustomContentPage
    {
        public ProfilePage()
        {
            InitializeComponent();
        }

        private void EmailTextChanged(object sender, TextChangedEventArgs e)
        {
            // Null text leaves the border as it was; an empty string is still checked.
            if (e.NewTextValue != null)
            {
                emailFrame.BorderColor = e.NewTextValue.IsValidEmail() ? Color.Green : Color.Red;
            }
        }
    }
}
