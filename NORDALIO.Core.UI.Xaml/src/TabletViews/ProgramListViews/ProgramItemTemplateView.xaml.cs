/*
 * Builds one tablet program list item from its XAML.
 */
namespace NORDALIO.Core.UI.Xaml.Views.TabletViews.ProgramListViews
{
    public partial class ProgramItemTemplateView
    {
        public ProgramItemTemplateView()
        {
            InitializeComponent();
        }
    }
}
