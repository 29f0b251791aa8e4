using System;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using NORDALIO.Core.UI.Xaml.ViewModels;

namespace NORDALIO.Core.UI.Xaml.Views.ClassListingViews
{
    public partial class SortTypePopupPage
    {
        /// <summary>
        /// Lists the sort types of the listing whose view model is given; a choice sorts it.
        /// </summary>
        public SortTypePopupPage(object bindingContext)
        {
            BindingContext = bindingContext;
            InitializeComponent();
        }

        private async void SortTypeClicked(object sender, EventArgs e)
        {
            ((ClassesPageViewModel)BindingContext).SortCommand.Execute(((Button)sender).Text);
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
