/*
 * A favorites listing reuses the class listing's filtering and sorting. Favorites are loaded
 * through ReloadAsync, but only when logged in. Marking toggles IsSelected on the listed models,
 * and edit mode follows whether any model is marked. Removing deletes each marked class on the
 * server in turn and then reloads the favorites.
 */
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class FavoritesPageViewModel : ClassesPageViewModel
    {
        private bool _isInEditMode;

        public FavoritesPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService, apiService)
        {
        }

        public override bool CanEdit => true;

        public bool IsInEditMode
        {
            get => _isInEditMode;
            set => SetProperty(ref _isInEditMode, value);
        }

        /// <summary>
        /// Marking a class enters edit mode; unmarking the last one leaves it.
        /// </summary>
        public ICommand MarkClassCommand => new DelegateCommand<ClassModel>(classModel =>
        {
            classModel.IsSelected = !classModel.IsSelected;
            // Recomputed from every listed item, so edit mode ends when the last mark goes.
            IsInEditMode = Classes.Any(item => item.IsSelected);
        });

        public ICommand CloseEditModeCommand => new SingleExecutionCommand(() =>
        {
            foreach (var classModel in Classes)
            {
                classModel.IsSelected = false;
            }

            IsInEditMode = false;
        });

        public ICommand RemoveFromFavoritesCommand => new SingleExecutionCommand(async () =>
        {
            // The marked items are copied first, so the list being walked does not change across
            // the awaited removals.
            foreach (var classModel in Classes.Where(item => item.IsSelected).ToList())
            {
                await ApiService.RemoveFavoriteAsync(classModel.Id);
            }

            IsInEditMode = false;
            // Reloads from the server, so the listing shows only what remains.
            await ReloadAsync(ApiService.GetFavoritesAsync());
        });

        public override async void Initialize(INavigationParameters parameters)
        {
            // When not logged in, the list stays empty.
            if (IsLoggedIn)
            {
                await ReloadAsync(ApiService.GetFavoritesAsync());
            }
        }
    }
}
