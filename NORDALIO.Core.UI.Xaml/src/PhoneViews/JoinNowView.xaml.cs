/*
 * Builds the join view from XAML; the tablet view inherits it.
 */
namespace NORDALIO.Core.UI.Xaml.Views.PhoneViews
{
    public partial class JoinNowView
    {
        public JoinNowView()
        {
            InitializeComponent();
        }
    }
}
