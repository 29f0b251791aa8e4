/*
 * Sets up a compiled-XAML master-detail page whose menu shows beside the detail in landscape.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : MasterDetailPage
    {
        public MenuPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so it replaces any behavior the XAML sets.
            MasterBehavior = MasterBehavior.SplitOnLandscape;
        }
    }
}
