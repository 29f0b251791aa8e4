using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Views.TabletViews
{
    public partial class DownloadsView : Grid
    {
        public DownloadsView()
        {
            // Builds the XAML children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
