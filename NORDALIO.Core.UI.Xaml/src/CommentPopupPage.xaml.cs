/*
 * Lets the user write a reply to a review in a popup. The page focuses the editor when it appears
 * and enables the post button only when the text passes a length check. Posting hands the review
 * and the text to a command the opener supplies, then closes the popup. Cancel closes it without
 * running the command. The command must be set before posting, because the parameterless
 * constructor leaves it unset.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using NORDALIO.Core.BusinessLogic.Models.Views;

namespace NORDALIO.Core.UI.Xaml.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommentPopupPage : PopupPage
    {
        /// <summary>
        /// Never read except to be passed back with the reply text.
        /// </summary>
        private ReviewModel _reviewModel;

        public ICommand ReplyToReviewCommand { get; set; }

        public CommentPopupPage()
        {
            InitializeComponent();
        }

        public CommentPopupPage(ICommand replyToReviewCommand, ReviewModel review)
        {
            InitializeComponent();
            ReplyToReviewCommand = replyToReviewCommand;
            _reviewModel = review;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            editor.Focus();
        }

        private void EditorTextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only text never enables posting. Otherwise the text must be at least as
            // long as the app-wide "MinCharacters" resource, which must exist and hold an int.
            postButton.IsEnabled = !string.IsNullOrWhiteSpace(e.NewTextValue) && !(e.NewTextValue.Length < (int)Application.Current.Resources["MinCharacters"]);
        }

        private void CancelButtonClicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await PopupNavigation.Instance.PopAsync(true);
            });
        }

        private void PostButtonClicked(object sender, EventArgs e)
        {
            if (postButton.IsEnabled)
            {
                // The command gets one Tuple holding the review and the text, and its CanExecute
                // is not checked.
                ReplyToReviewCommand.Execute(new Tuple<ReviewModel, string>(_reviewModel, editor.Text));
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await PopupNavigation.Instance.PopAsync(true);
                });
            }
        }
    }
}
