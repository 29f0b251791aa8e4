/*
 * Page whose constructor only builds its XAML-defined content.
 */
namespace NORDALIO.Core.UI.Xaml.Views
{
    public partial class WriteReviewPage : NORDALIO.Core.UI.Xaml.Controls.CustomContentPage
    {
	    public WriteReviewPage()
	    {
		    // Must run before any XAML-named element is used.
		    InitializeComponent();
	    }
    }
}
