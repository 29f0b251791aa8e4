/*
 * Changes the password from a popup whose three fields are bound to text entries. Accept checks
 * the input locally first, then asks the API. Only a successful change stores the new password,
 * closes the popup and confirms. Every failure shows an alert and leaves the popup open with its
 * fields intact.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class ChangePasswordPopupPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private string _oldPassword;
        private string _newPassword;
        private string _newPasswordConfirmation;

        public ChangePasswordPopupPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        public string OldPassword
        {
            get => _oldPassword;
            set => SetProperty(ref _oldPassword, value);
        }

        public string NewPassword
        {
            get => _newPassword;
            set => SetProperty(ref _newPassword, value);
        }

        public string NewPasswordConfirmation
        {
            get => _newPasswordConfirmation;
            set => SetProperty(ref _newPasswordConfirmation, value);
        }

        public ICommand AcceptCommand => new SingleExecutionCommand(async () =>
        {
            // A null new password counts as length zero, so it fails the minimum-length check
            // along with an empty current password.
            if (string.IsNullOrEmpty(OldPassword) || (NewPassword?.Length ?? 0) < ConstantHelper.MinPasswordLength)
            {
                UserDialogs.Instance.Alert($"Enter your current password and a new one of at least {ConstantHelper.MinPasswordLength} characters");
                return;
            }

            // The comparison is ordinal and case-sensitive. Nulls cannot reach it, because the
            // check above already rejects a missing new password.
            if (NewPassword != NewPasswordConfirmation)
            {
                UserDialogs.Instance.Alert("The new password and its confirmation differ");
                return;
            }

            // Any false result from the API is reported as a wrong current password, whatever the
            // cause.
            if (!await _apiService.ChangePasswordAsync(OldPassword, NewPassword))
            {
                UserDialogs.Instance.Alert("The current password is wrong");
                return;
            }

            // The stored password is kept in step with the server, so the login settings hold the
            // new value.
            Settings.Password = NewPassword;
            await NavigationService.ClosePopup();
            UserDialogs.Instance.Alert("Your password has been changed");
        });
    }
}
