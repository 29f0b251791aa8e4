/*
 * Sets up the tablet downloads view by replacing the group header template of the downloadsView
 * list with one built in code. The constructor calls InitializeComponent first, then registers
 * LoadDataTemplate, which builds one header per group: a grey horizontal strip with a bound group
 * name on the left and a "Cancel All" button on the right.
 */
using System;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Views.TabletViews
{
    public partial class DownloadsView : Grid
    {
        public DownloadsView()
        {
            InitializeComponent();
            // downloadsView only exists once InitializeComponent has loaded the XAML. The delegate
            // form makes every group header get its own new view tree.
            downloadsView.GroupHeaderTemplate = new DataTemplate(LoadDataTemplate);
        }

        private View LoadDataTemplate()
        {
            // Group header: group name and a "Cancel All" button
            var header = new StackLayout
            {
                BackgroundColor = Color.FromRgb(244, 244, 244),
                HeightRequest = 40d,
                Orientation = StackOrientation.Horizontal
            };

            var groupLabel = new Label
            {
                TextColor = Color.Gray,
                Margin = new Thickness(16d, 0d, 0d, 2d),
                FontSize = 16d,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            // Header bindings resolve against each group's binding context, so "GroupName" is read
            // from that group object.
            groupLabel.SetBinding(Label.TextProperty, "GroupName");
            header.Children.Add(groupLabel);

            var cancelAllButton = new Button
            {
                Text = "Cancel All",
                TextColor = Color.Gray,
                FontSize = 12d,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0d, 0d, -44d, 0d) : default(Thickness)
            };
            // Must match the view model's property name exactly.
            cancelAllButton.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleCancelAll");
            header.Children.Add(cancelAllButton);

            return header;
        }

        private void Grid_MenuBtn_Clicked(object sender, EventArgs e)
        {
        }
    }
}
