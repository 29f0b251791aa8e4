/*
 * Shows the programs list, scrolls it to a chosen category, and sets its grid columns from the
 * page's shape.
 */
using System.Linq;
using Xamarin.Forms;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.UI.Xaml.Controls;
using NORDALIO.Core.UI.Xaml.Views.TabletViews.ProgramListViews;

namespace NORDALIO.Core.UI.Xaml.Views.TabletViews {
	public partial class ProgramsPage : CustomContentPage {
		public ProgramsPage() {
			InitializeComponent();
		}


		public void ScrollToCategory(ProgramCategoryModel category) {
			// The category is passed as the group, and its first item (default when empty) as the
			// target, aligned to the top without animation.
			this.programsView.ScrollTo(category.FirstOrDefault(), category, ScrollToPosition.Start, false);
		}


		protected override void OnSizeAllocated(double width, double height) {
			base.OnSizeAllocated(width, height);

			// This runs on every size change, so rotation swaps the layout; equal sides count as
			// portrait, so 800x800 gets two columns.
			if (width > height)
				this.programsView.ItemsLayout = new GridItemsLayout(4, ItemsLayoutOrientation.Vertical) { HorizontalItemSpacing = 10 };
			else
				this.programsView.ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical) { HorizontalItemSpacing = 10 };
		}
	}
}
