/*
 * Code-behind for the class details view handles its notes and reply taps. The binding context
 * must be a ClassDetailsPageViewModel. Notes open a popup at once, while a reply first needs an
 * account. The tablet view inherits this behaviour.
 */
using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.UI.Xaml.ViewModels;
using NORDALIO.Core.UI.Xaml.Views.ClassDetailsView;

namespace NORDALIO.Core.UI.Xaml.Views.PhoneViews.ClassDetailsViews
{
    public partial class ClassDetailsView
    {
        public ClassDetailsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws if the binding context is of any other type.
        /// </summary>
        private ClassDetailsPageViewModel ViewModel => (ClassDetailsPageViewModel)BindingContext;

        private async void NotesClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new ClassNotesPopupPage(BindingContext, ViewModel.Class));
        }

        private async void ReplyClicked(object sender, EventArgs e)
        {
            // The popup posts and closes at once, so the login is asked for before it opens.
            if (await ViewModel.RequireAccountAsync())
            {
                // The tapped control's own binding context is the review of its row. That review
                // goes into the popup together with the view model's reply command.
                await PopupNavigation.Instance.PushAsync(new CommentPopupPage(ViewModel.ReplyToReviewCommand, (ReviewModel)((BindableObject)sender).BindingContext));
            }
        }
    }
}
