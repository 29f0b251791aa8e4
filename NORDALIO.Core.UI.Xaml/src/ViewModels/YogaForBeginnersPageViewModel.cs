/*
 * Shows the beginner programs gathered from every category and opens a program's details popup on
 * selection. It also opens the classes page and plays an introductory video through PlayAsync's
 * access check.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class YogaForBeginnersPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private List<ProgramModel> _programs;

        public YogaForBeginnersPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        public List<ProgramModel> Programs
        {
            get => _programs;
            set => SetProperty(ref _programs, value);
        }

        public ICommand SelectProgramCommand => new DelegateCommand<ProgramModel>(async program => await OpenProgramDetailsAsync(program));

        /// <summary>
        /// Navigates to the classes page without a ProgramParameter, unlike
        /// OpenProgramDetailsAsync, which passes the chosen program.
        /// </summary>
        public ICommand ViewBeginnerClassesCommand => new SingleExecutionCommand(() => NavigationService.NavigateAsync(NavigationExtensions.PageName<ClassesPageViewModel>()));

        /// <summary>
        /// A user with neither trial nor subscription gets the access popup instead of the video.
        /// </summary>
        public ICommand PlayCommand => new SingleExecutionCommand(() => PlayAsync(ConstantHelper.StylesVideoUrl, "Yoga Styles Demystified"));

        public override async void Initialize(INavigationParameters parameters)
        {
            var categories = await _apiService.GetProgramCategoriesAsync();
            // Each category is enumerated as its programs, and SelectMany flattens them in
            // catalogue order before keeping only those with IsBeginner. For example, categories
            // of 3 and 2 programs holding 1 and 2 beginner programs give a list of 3.
            Programs = categories.SelectMany(category => category).Where(program => program.IsBeginner).ToList();
        }
    }
}
