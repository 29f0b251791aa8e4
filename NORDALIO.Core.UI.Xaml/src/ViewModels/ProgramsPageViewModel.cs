/*
 * Shows the program catalogue grouped by category, loaded when the page is initialized, and opens
 * a program's details popup when one is selected.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class ProgramsPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private List<ProgramCategoryModel> _programCategories;

        public ProgramsPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        public List<ProgramCategoryModel> ProgramCategories
        {
            get => _programCategories;
            set => SetProperty(ref _programCategories, value);
        }

        /// <summary>
        /// Each read builds a new command. The bound ProgramModel is handed to
        /// OpenProgramDetailsAsync in ViewModelBase, which pushes the details popup.
        /// </summary>
        public ICommand SelectProgramCommand => new DelegateCommand<ProgramModel>(async program => await OpenProgramDetailsAsync(program));

        public override async void Initialize(INavigationParameters parameters)
        {
            // ProgramCategories is null until this request completes; the setter then raises the
            // change that fills the list.
            ProgramCategories = await _apiService.GetProgramCategoriesAsync();
        }
    }
}
