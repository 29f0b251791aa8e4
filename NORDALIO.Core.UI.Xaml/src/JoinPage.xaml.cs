/*
 * Code-behind for a CustomContentPage subclass whose constructor just loads its XAML markup.
 */
namespace NORDALIO.Core.UI.Xaml.Views {

    public partial class JoinPage : Controls.CustomContentPage
    {
        public JoinPage()
        {
            InitializeComponent();

        }
    }
}
