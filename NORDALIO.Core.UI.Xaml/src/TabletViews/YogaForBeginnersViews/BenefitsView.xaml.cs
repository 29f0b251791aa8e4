/*
 * Code-behind for a view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views.TabletViews.YogaForBeginnersViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BenefitsView
    {
        public BenefitsView()
        {
            // Builds the controls declared in XAML; named elements are unusable before this.
            InitializeComponent();
        }
    }
}
