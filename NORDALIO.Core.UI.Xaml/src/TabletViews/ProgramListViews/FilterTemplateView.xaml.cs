/*
 * Handles clicks on a category filter item by asking the parent programs page to scroll to this
 * view's bound category.
 */
namespace NORDALIO.Core.UI.Xaml.Views.TabletViews.ProgramListViews
{
    public partial class FilterTemplateView
    {
        public ProgramsPage ParentPageView { get; set; }
        public FilterTemplateView()
        {
            InitializeComponent();
        }

        private void CategoryClicked(object sender, System.EventArgs e)
        {
            // Clicks do nothing until the parent page is set; a BindingContext that is not a
            // category model is passed as null.
            if (ParentPageView != null)
                ParentPageView.ScrollToCategory(BindingContext as NORDALIO.Core.BusinessLogic.Models.Views.ProgramCategoryModel);
        }
    }
}
