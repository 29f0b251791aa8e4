/*
 * Code-behind for a page derived from CustomContentPage whose content is declared in XAML.
 */
namespace NORDALIO.Core.UI.Xaml.Views
{
    using NORDALIO.Core.UI.Xaml.Controls;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class SubscriptionDetailsPage : CustomContentPage
    {
        public SubscriptionDetailsPage()
        {
            // Builds the XAML-declared elements; without this call the page shows no content.
            this.InitializeComponent();
        }
    }
}
