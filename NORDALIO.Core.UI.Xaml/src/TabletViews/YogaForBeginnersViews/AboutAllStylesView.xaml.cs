/*
 * Code-behind for a Grid whose contents come from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views.TabletViews.YogaForBeginnersViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutAllStylesView : Grid
    {
        public AboutAllStylesView()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
