/*
 * Asks whether the user is new to yoga. Either answer is stored in Settings and closes the popup.
 * A yes also opens the beginners page inside a new navigation page as the menu's detail.
 */
using System.Windows.Input;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class InitialPopupPageViewModel : ViewModelBase
    {
        public InitialPopupPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
        }

        public ICommand YesCommand => new SingleExecutionCommand(async () =>
        {
            Settings.IsNewToYoga = true;
            await NavigationService.ClosePopup();
            await NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, YogaForBeginnersPageViewModel>();
        });

        public ICommand NoCommand => new SingleExecutionCommand(async () =>
        {
            Settings.IsNewToYoga = false;
            await NavigationService.ClosePopup();
        });
    }
}
