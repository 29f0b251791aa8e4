/*
 * The user's profile. The four editable fields raise PropertyChanged, so a bound form shows edits,
 * while Username is a plain property whose changes do not reach bound views.
 */
namespace NORDALIO.Core.BusinessLogic.Models.Views
{
    public class UserModel : ObservableModel
    {
        private string _displayName;
        private string _email;
        private string _firstName;
        private string _lastName;

        public string Username { get; set; }

        public string DisplayName
        {
            get => _displayName;
            set => SetProperty(ref _displayName, value);
        }

        /// <summary>
        /// Nothing here checks the format; StringExtensions.IsValidEmail is the check the code
        /// provides.
        /// </summary>
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }

        public string LastName
        {
            get => _lastName;
            set => SetProperty(ref _lastName, value);
        }
    }
}
