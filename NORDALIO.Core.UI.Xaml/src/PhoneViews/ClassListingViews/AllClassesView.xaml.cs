/*
 * Builds the class listing from XAML; the tablet listing inherits it.
 */
namespace NORDALIO.Core.UI.Xaml.Views.PhoneViews.ClassListingViews
{
    public partial class AllClassesView
    {
        public AllClassesView()
        {
            InitializeComponent();
        }
    }
}
