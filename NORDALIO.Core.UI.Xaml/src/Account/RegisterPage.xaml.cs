/*
 * Loads the registration page's XAML; its behaviour sits in RegisterPageViewModel, paired in App.
 */
namespace NORDALIO.Core.UI.Xaml.Views.Account
{
    public partial class RegisterPage
    {
        public RegisterPage()
        {
            InitializeComponent();
        }
    }
}
