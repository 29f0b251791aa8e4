/*
 * Code-behind for a compiled XAML page that adds nothing beyond building its layout.
 */
using Xamarin.Forms.Xaml;
using NORDALIO.Core.UI.Xaml.Controls;

namespace NORDALIO.Core.UI.Xaml.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClassDetailsPage : CustomContentPage
    {
        public ClassDetailsPage()
        {
            // Builds the layout declared in XAML, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
