/*
 * Page whose tapped sort icon opens a sort-type popup that receives the page's current binding
 * context.
 */
using System;
using Rg.Plugins.Popup.Services;
using NORDALIO.Core.UI.Xaml.Controls;
using NORDALIO.Core.UI.Xaml.Views.ClassListingViews;

namespace NORDALIO.Core.UI.Xaml.Views
{
    public partial class FavoritesPage : CustomContentPage
    {
        public FavoritesPage()
        {
            InitializeComponent();
        }

        public async void SortIconTapped(object sender, EventArgs e)
        {
            // The popup gets the page's BindingContext, and true animates the push.
            await PopupNavigation.Instance.PushAsync(new SortTypePopupPage(BindingContext), true);
        }
    }
}
