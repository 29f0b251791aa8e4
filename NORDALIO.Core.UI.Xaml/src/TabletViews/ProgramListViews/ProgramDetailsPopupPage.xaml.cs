/*
 * Shows a popup that displays the given binding context in a frame placed at caller-supplied
 * bounds. Tapping the background closes it and runs the closed callback, while the learn-more
 * handler only runs its own callback.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NORDALIO.Core.UI.Xaml.Views.TabletViews.ProgramListViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProgramDetailsPopupPage : PopupPage
    {
        private Action _closedPopupAction;
        private Action _learnMoreClicked;
        public ProgramDetailsPopupPage(object bindingContext, (double, double, double, double) coordinates, Action closedPopup, Action learnMoreClicked)
        {
            InitializeComponent();
            // Tuple items map in order to the frame's X, Y, width and height.
            AbsoluteLayout.SetLayoutBounds(frame, new Rectangle(coordinates.Item1, coordinates.Item2,coordinates.Item3,coordinates.Item4));
            BindingContext = bindingContext;
            _closedPopupAction = closedPopup;
            _learnMoreClicked = learnMoreClicked;
        }

        private void TappedBackground(object sender, EventArgs e)
        {
             // PopAsync is not awaited, so the closed callback below can run while the pop is
             // still in progress.
             PopupNavigation.Instance.PopAsync();
            _closedPopupAction?.Invoke();
        }

        private void LearnMoreClicked(object sender, EventArgs e)
        {
            // Nothing here pops the popup, so it stays open unless the callback closes it.
            _learnMoreClicked?.Invoke();
        }
    }
}
