/*
 * Code-behind for a Label subclass; its constructor only loads the XAML-declared content.
 */
namespace NORDALIO.Core.UI.Xaml.Views {

    public partial class InternetConnectivityView : Xamarin.Forms.Label {

        public InternetConnectivityView() {
            InitializeComponent();

        }
    }
}
