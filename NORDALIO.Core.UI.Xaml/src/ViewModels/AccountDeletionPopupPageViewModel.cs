/*
 * Drives a confirmation popup for account deletion that shows fixed warning text and requires a
 * checkbox to be ticked before deletion proceeds. The delete command closes the popup and asks the
 * user to confirm logging in again. If the user confirms, it resets navigation to the login page
 * with a flag marking the deletion flow.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Mvvm;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class AccountDeletionPopupPageViewModel : BindableBase, INavigationAware, IInitialize
    {
        private readonly INavigationService _navigationService;

        /// <summary>
        /// Initial values come from these field initialisers rather than from navigation
        /// parameters; the bullets use tabs and embedded newlines for layout.
        /// </summary>
        private string _message = "Please review this information carefully: \n" +
            "\t● Deletion is permanent \n" +
            " \t● This deletes your account across all apps and the website \n" +
            " \t● This also deletes personal data \n" +
            " \t● There are no refunds for any of your payments or purchases after deletion \n" +
            " \t● Previously purchased download products will no longer be accessible \n" +
            " \t● There will be no way for support to help with account issues or recover your personal data, including previous purchases \n ";

        private string _title = "Account Deletion";
        private string _subTitle = "Are you sure you want to delete your account? THIS CAN NOT BE UNDONE.";
        private string _textLabel = "I understand and want to delete my account";
        private bool _isChecked;

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public string TextLabel
        {
            get => _textLabel;
            set => SetProperty(ref _textLabel, value);
        }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string SubTitle
        {
            get => _subTitle;
            set => SetProperty(ref _subTitle, value);
        }

        public AccountDeletionPopupPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public ICommand CancelCommand => new SingleExecutionCommand(async () => await _navigationService.ClosePopup());

        public ICommand DeleteCommand => new SingleExecutionCommand(
            async () =>
            {
                // With the box unticked, an alert is shown and the popup stays open, so the user
                // can tick the box and try again.
                if (!IsChecked)
                {
                    UserDialogs.Instance.Alert("Please confirm the deletion of your account");
                    return;
                }

                // The popup closes before the confirm dialog appears; if the user then declines,
                // the flow ends with the popup already gone.
                await _navigationService.ClosePopup();

                if (!await UserDialogs.Instance.ConfirmAsync("To delete your account, verify your identity by logging in again"))
                {
                    return;
                }

                // Calls ResetNavigation with the menu, navigation and login view models. IsChecked
                // is always true here because the unticked case returned earlier, so the login
                // page receives IsDeleteAccount = true.
                await _navigationService.ResetNavigation<MenuPageViewModel, NavigationPageViewModel, LoginPageViewModel>(new NavigationParameters
                {
                    {"IsDeleteAccount", IsChecked}
                });
            });

        /// <summary>
        /// Initialize and both navigation callbacks are empty; the popup reads no parameters.
        /// </summary>
        public void Initialize(INavigationParameters parameters)
        {
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
        } 
    }
}
