/*
 * Popup page that shows a class's notes in an editor, focuses the editor when shown, and closes on
 * cancel without writing the edited text back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Commands;
using NORDALIO.Core.BusinessLogic.Models.Views;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace NORDALIO.Core.UI.Xaml.Views.ClassDetailsView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClassNotesPopupPage : PopupPage
    {
        public ClassNotesPopupPage(object bindingContext, ClassModel classModel)
        {
            BindingContext = bindingContext;
            InitializeComponent();
            // A null classModel gives the editor null text, so it opens empty.
            editor.Text = classModel?.Notes;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            editor.Focus();
        }

        void CancelButtonClicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Pops the topmost popup with animation, run on the main thread.
                await PopupNavigation.Instance.PopAsync(true);
            });
        }
    }
}
