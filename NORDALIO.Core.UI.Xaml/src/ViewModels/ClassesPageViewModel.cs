/*
 * A class listing keeps every loaded class in _allClasses and derives the visible Classes from it
 * through Show. Show filters by Style and orders by SortType. The sort and filter commands change
 * one of the two and call Show again. Initialize picks the source list, and ReloadAsync lets
 * FavoritesPageViewModel swap in another list through the same path. Selecting a class opens its
 * details page with the class id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    /// <summary>
    /// A listing of classes: a program's, or the beginner ones when no program is given.
    /// </summary>
    public class ClassesPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Means no style filter. It is also the sheet's cancel choice, so choosing it clears the
        /// filter.
        /// </summary>
        private const string AllStyles = "All styles";
        /// <summary>
        /// The unfiltered source list, replaced only by Initialize and ReloadAsync and never bound
        /// directly.
        /// </summary>
        private List<ClassModel> _allClasses = new List<ClassModel>();
        private ObservableCollection<ClassModel> _classes = new ObservableCollection<ClassModel>();
        private string _sortType = "Newest";
        private string _style = AllStyles;

        protected IApiService ApiService { get; }

        public ClassesPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            ApiService = apiService;
        }

        public ObservableCollection<ClassModel> Classes
        {
            get => _classes;
            set => SetProperty(ref _classes, value);
        }

        /// <summary>
        /// Show's switch matches these strings; "Newest" is handled by its default branch.
        /// </summary>
        public string[] SortTypes { get; } = { "Newest", "Name", "Rating", "Duration" };

        public string SortType
        {
            get => _sortType;
            set => SetProperty(ref _sortType, value);
        }

        public string Style
        {
            get => _style;
            set => SetProperty(ref _style, value);
        }

        // Only favorites can be marked and removed.
        public virtual bool CanEdit => false;

        public ICommand SelectClassCommand => new DelegateCommand<ClassModel>(async classModel =>
            await NavigationService.NavigateAsync(NavigationExtensions.PageName<ClassDetailsPageViewModel>(), new NavigationParameters
            {
                { ConstantHelper.ClassParameter, classModel.Id }
            }));

        public ICommand SortCommand => new DelegateCommand<string>(sortType =>
        {
            SortType = sortType;
            Show();
        });

        public ICommand OpenFilterCommand => new SingleExecutionCommand(async () =>
        {
            // Offers only styles present in the loaded classes, once each and alphabetically.
            // Example: Hatha, Vinyasa, Hatha gives "Hatha", "Vinyasa".
            var styles = _allClasses.Select(classModel => classModel.Style).Distinct().OrderBy(style => style).ToArray();
            Style = await UserDialogs.Instance.ActionSheetAsync("Styles", AllStyles, null, styles);
            Show();
        });

        public override async void Initialize(INavigationParameters parameters)
        {
            // A missing key or a value that is not a ProgramModel both give the beginner listing.
            var program = parameters.ContainsKey(ConstantHelper.ProgramParameter) ? parameters[ConstantHelper.ProgramParameter] as ProgramModel : null;
            Title = program?.Name ?? "Beginner Yoga Classes";
            // Initialize is async void, so Classes stays empty until the request finishes and Show
            // runs.
            _allClasses = program == null ? await ApiService.GetBeginnerClassesAsync() : await ApiService.GetClassesAsync(program.Id);
            Show();
        }

        /// <summary>
        /// Takes an already started request, so callers pass the API call itself.
        /// </summary>
        protected async Task ReloadAsync(Task<List<ClassModel>> classes)
        {
            _allClasses = await classes;
            Show();
        }

        /// <summary>
        /// Lists the classes of the chosen style in the chosen order.
        /// </summary>
        private void Show()
        {
            // Example: with Style "Hatha", only classes whose Style equals "Hatha" exactly stay.
            var shown = _allClasses.Where(classModel => Style == AllStyles || classModel.Style == Style);
            switch (SortType)
            {
                case "Name":
                    shown = shown.OrderBy(classModel => classModel.Name);
                    break;
                case "Rating":
                    // Example: ratings 3, 5, 4 show as 5, 4, 3.
                    shown = shown.OrderByDescending(classModel => classModel.Rating);
                    break;
                case "Duration":
                    shown = shown.OrderBy(classModel => classModel.DurationMinutes);
                    break;
                default:
                    // Newest first. Any unrecognised sort string also lands here.
                    shown = shown.OrderByDescending(classModel => classModel.DateAdded);
                    break;
            }

            // A new collection is assigned instead of refilling the old one, so SetProperty raises
            // a change for Classes.
            Classes = new ObservableCollection<ClassModel>(shown);
        }
    }
}
