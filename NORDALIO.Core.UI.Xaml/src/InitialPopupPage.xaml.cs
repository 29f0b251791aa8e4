/*
 * Code-behind for a build-time-compiled XAML page whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class InitialPopupPage
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public InitialPopupPage()
        {
            // Builds the XAML-declared controls; named elements stay null before this call.
            InitializeComponent();
        }
    }
}
