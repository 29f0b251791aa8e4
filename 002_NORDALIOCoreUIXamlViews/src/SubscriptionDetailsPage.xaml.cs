namespace NORDALIO.Core.UI.Xaml.Views
{
    using NORDALIO.Core.UI.Xaml.Controls;
    using Xamarin.CommunityToolkit.Extensions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlFilePath("Views/SubscriptionDetailsPage.xaml")]
    public partial class SubscriptionDetailsPage : CustomContentPage
    {
        public SubscriptionDetailsPage()
        {
            // Loads the XAML layout; its bindings resolve against whatever BindingContext gets
            // assigned.
            this.InitializeComponent();
        }
    }
}
