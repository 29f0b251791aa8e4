/*
 * Loads the page's XAML layout and, on iOS only, sets its back button label.
 */
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Views
{
    public partial class YogaForBeginnersPage : Controls.CustomContentPage
    {
        public YogaForBeginnersPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.iOS)
            {
                // The title shows on the back button of pages pushed above this one.
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
        }
    }
}
