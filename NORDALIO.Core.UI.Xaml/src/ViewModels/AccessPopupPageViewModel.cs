/*
 * Configures a popup that tells the user why access is blocked and offers create-account, sign-up
 * and login actions. Initialize reads a popup type string from the navigation parameters and sets
 * the title, the body text, which action sections are shown and their texts. SetProperty raises
 * change notifications for each of these. The commands close the popup and then navigate to the
 * login, registration or join page, or only close it. All texts are fixed constants chosen per
 * popup type, and one type also depends on whether a username is stored.
 */
using System;
using System.Windows.Input;
using Prism.Mvvm;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class AccessPopupPageViewModel : BindableBase, INavigationAware, IInitialize
    {
        /// <summary>
        /// Used by every command; the same service first closes the popup and then performs the
        /// onward navigation.
        /// </summary>
        private readonly INavigationService _navigationService;

        private bool _showTitle;
        private string _title;
        private string _text;
        private bool _showCreateAccount;
        private string _createAccountText;
        private bool _showSignUp;
        private string _signUpText;
        private bool _showLogin;
        private string _loginText;
        /// <summary>
        /// Never assigned within this class, so it stays false unless set from outside.
        /// </summary>
        private bool _hideMaybeLater;

        private const string _titleCantAccess = "Can't Access";
        private const string _titleNeedAnAccount = "Need an Account";
        private const string _titleTrialExpired = "Trial Expired";
        private const string _titleCantDownload = "Can't Download";
        private const string _titleThankYou = "Thank you!";

        private const string _textInitialTrialExpired = "Oh no! Your trial has come to an end!";
        /// <summary>
        /// Same wording as _textEnjoyedTrial; the two are used by different branches, the logged-in
        /// trial case and the join-now case.
        /// </summary>
        private const string _textFullTrialExpired = "We hope you enjoyed your free trial! It’s now time to sign up for full access!";
        private const string _textCantAccessWithoutAccount = "You can’t access this functionality without an account.";
        private const string _textNeedAccountToProceed = "You need a FenvaNex account to proceed.";
        private const string _textDownloadLimit = "You have reached the limit of downloads for your trial. To get more downloads, please subscribe to our service.";
        private const string _textEnjoyedTrial = "We hope you enjoyed your free trial! It’s now time to sign up for full access!";
        /// <summary>
        /// The two newlines between the sentences produce a blank line in the displayed text.
        /// </summary>
        private const string _textWelcome = "Welcome to our community of 250,000+ global members!"+"\n\n"+"You now have 15 more days of full access.";

        private const string _createAccountTextDontWorry = "Don’t worry! You can extend it for another 15 days by creating your FREE account.";
        private const string _createAccountTextSimple = "You can create a free account now.";
        private const string _signUpTextReadyNow = "Already in love with FenvaNex? Sign up to LOCK IN full access to all content on the app!";
        private const string _signUpTextMarketingBullets = "• Gain full unlimited access to ALL content."+"\n\n"+"• Become happy, healthy, calm, and centered - in the comfort of your own home or ANYWHERE.";
        private const string _loginTextAlreadySub = "If you're already a subscriber, go ahead and login.";
        private const string _loginTextAlreadyAccount = "If you already have an account, login now.";

        public bool ShowTitle
        {
            get => _showTitle;
            set => SetProperty(ref _showTitle, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        public bool ShowCreateAccount
        {
            get => _showCreateAccount;
            set => SetProperty(ref _showCreateAccount, value);
        }

        public string CreateAccountText
        {
            get => _createAccountText;
            set => SetProperty(ref _createAccountText, value);
        }

        public bool ShowSignUp
        {
            get => _showSignUp;
            set => SetProperty(ref _showSignUp, value);
        }

        public string SignUpText
        {
            get => _signUpText;
            set => SetProperty(ref _signUpText, value);
        }

        public bool ShowLogin
        {
            get => _showLogin;
            set => SetProperty(ref _showLogin, value);
        }

        public string LoginText
        {
            get => _loginText;
            set => SetProperty(ref _loginText, value);
        }

        public bool HideMaybeLater
        {
            get => _hideMaybeLater;
            set => SetProperty(ref _hideMaybeLater, value);
        }

        /// <summary>
        /// Waits for the popup to close, then navigates from the menu to the login page, passing
        /// typeof(MenuPageViewModel) under the navigated-from key so the target receives the menu
        /// as its origin.
        /// </summary>
        public ICommand LoginCommand => new SingleExecutionCommand(async () =>
        {
            await _navigationService.ClosePopup();
            await _navigationService.NavigateFromMenuAsync<NavigationPageViewModel, LoginPageViewModel>(new NavigationParameters
            {
                {ConstantHelper.NavigatedFromParameter, typeof(MenuPageViewModel) }
            });
        });

        /// <summary>
        /// Same close-then-navigate order as LoginCommand, targeting the registration page with the
        /// same navigated-from parameter.
        /// </summary>
        public ICommand RegisterCommand => new SingleExecutionCommand(async () =>
        {
            await _navigationService.ClosePopup();
            await _navigationService.NavigateFromMenuAsync<NavigationPageViewModel, RegisterPageViewModel>(new NavigationParameters
            {
                {ConstantHelper.NavigatedFromParameter, typeof(MenuPageViewModel) }
            });
        });

        /// <summary>
        /// Unlike login and register, navigates to the join page with no parameters, so no
        /// navigated-from value is supplied.
        /// </summary>
        public ICommand JoinNowCommand => new SingleExecutionCommand(async () =>
        {
            await _navigationService.ClosePopup();
            await _navigationService.NavigateFromMenuAsync<NavigationPageViewModel, JoinPageViewModel>();
        });

        public ICommand CloseCommand => new SingleExecutionCommand(async () => await _navigationService.ClosePopup());

        public AccessPopupPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// Both navigation callbacks are empty; all setup happens in Initialize.
        /// </summary>
        public void OnNavigatedFrom(INavigationParameters parameters){}

        public void OnNavigatedTo(INavigationParameters parameters){}

        /// <summary>
        /// Runs with the parameters passed when the popup is opened. If the popup type key is
        /// missing, if its value is not a string so 'as' yields null, or if it matches none of the
        /// six known types, nothing is set. Every Show flag then keeps its default of false, and
        /// every text stays null.
        /// </summary>
        public void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey(ConstantHelper.PopupPageTypeParameter))
            {
                var popupPageType = parameters[ConstantHelper.PopupPageTypeParameter] as string;

                // Branches compare strings by value, and each sets ShowTitle to true. A section
                // hidden by its Show flag keeps whatever text it already had, because that branch
                // does not assign its text property.
                if (popupPageType == ConstantHelper.NeedAccountToAccessPopup)
                {
                    ShowTitle = true;
                    Title = _titleCantAccess;
                    Text = _textCantAccessWithoutAccount;
                    ShowCreateAccount = true;
                    CreateAccountText = _createAccountTextSimple;
                    ShowSignUp = false;
                    ShowLogin = true;
                    LoginText = _loginTextAlreadyAccount;
                }
                else if (popupPageType == ConstantHelper.NeedTrialOrSubAccessPopup)
                {
                    ShowTitle = true;
                    Title = _titleCantAccess;
                    
                    // A null, empty or whitespace stored username is treated as having no account,
                    // so the user is offered the 15-day extension through a free account, plus
                    // sign-up and login. With a username, the create-account section is hidden and
                    // the marketing bullets are shown instead.
                    if (string.IsNullOrWhiteSpace(Settings.Username))
                    {
                        Text = _textInitialTrialExpired;
                        ShowCreateAccount = true;
                        CreateAccountText = _createAccountTextDontWorry;
                        ShowSignUp = true;
                        SignUpText = _signUpTextReadyNow;
                        ShowLogin = true;
                        LoginText = _loginTextAlreadySub;
                    }
                    else
                    {
                        Text = _textFullTrialExpired;
                        ShowCreateAccount = false;
                        ShowSignUp = true;
                        SignUpText = _signUpTextMarketingBullets;
                        ShowLogin = true;
                        LoginText = _loginTextAlreadySub;
                    }
                }
                else if (popupPageType == ConstantHelper.NeedAccountToProceedPopup)
                {
                    // Same layout as the need-account-to-access case; only the title and body text
                    // differ.
                    ShowTitle = true;
                    Title = _titleNeedAnAccount;
                    Text = _textNeedAccountToProceed;
                    ShowCreateAccount = true;
                    CreateAccountText = _createAccountTextSimple;
                    ShowSignUp = false;
                    ShowLogin = true;
                    LoginText = _loginTextAlreadyAccount;
                }
                else if (popupPageType == ConstantHelper.JoinNowPopup)
                {
                    // JoinNow and DownloadsLimit share the logged-in trial layout: sign-up with
                    // marketing bullets, subscriber login, and no create-account section.
                    ShowTitle = true;
                    Title = _titleTrialExpired;
                    Text = _textEnjoyedTrial;
                    ShowCreateAccount = false;
                    ShowSignUp = true;
                    SignUpText = _signUpTextMarketingBullets;
                    ShowLogin = true;
                    LoginText = _loginTextAlreadySub;
                }
                else if (popupPageType == ConstantHelper.DownloadsLimitPopup)
                {
                    ShowTitle = true;
                    Title = _titleCantDownload;
                    Text = _textDownloadLimit;
                    ShowCreateAccount = false;
                    ShowSignUp = true;
                    SignUpText = _signUpTextMarketingBullets;
                    ShowLogin = true;
                    LoginText = _loginTextAlreadySub;
                }
                else if (popupPageType == ConstantHelper.RegistrationCompletePopup)
                {
                    ShowTitle = true;
                    Title = _titleThankYou;
                    Text = _textWelcome;
                    ShowCreateAccount = false;
                    ShowSignUp = true;
                    SignUpText = _signUpTextReadyNow;
                    // Login is hidden after registration, so LoginText is not set in this branch.
                    ShowLogin = false;
                }
            }
        }
    }
}
