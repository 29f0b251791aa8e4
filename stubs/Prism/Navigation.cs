// Stand-in for Prism's page navigation and its popup plug-in: pages are made by their registered
// names, their view models resolved from the container and told where they were taken.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Unity;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        object this[string key] { get; }

        bool ContainsKey(string key);

        void Add(string key, object value);
    }

    public class NavigationParameters : INavigationParameters
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// A missing key throws KeyNotFoundException in this stub, unlike Prism's parameters, whose
        /// indexer gives null for a key that was never added.
        /// </summary>
        public object this[string key] => _values[key];

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public void Add(string key, object value) => _values.Add(key, value);

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    public interface INavigationService
    {
        Task NavigateAsync(string name, INavigationParameters parameters = null);

        Task GoBackAsync(INavigationParameters parameters = null);
    }

    public class PageNavigationService : INavigationService
    {
        private readonly IUnityContainer _container;
        private readonly Dictionary<string, (Type View, Type ViewModel)> _pages = new Dictionary<string, (Type, Type)>();

        public PageNavigationService(IUnityContainer container)
        {
            _container = container;
        }

        public void Register(string name, Type view, Type viewModel)
        {
            _pages[name] = (view, viewModel);
        }

        /// <summary>
        /// "/A/B/C" makes A the main page; "B/C" with B a NavigationPage replaces the menu's detail;
        /// a single name is pushed as a popup or onto the current NavigationPage.
        /// </summary>
        public async Task NavigateAsync(string name, INavigationParameters parameters = null)
        {
            parameters = parameters ?? new NavigationParameters();
            var segments = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var menu = Application.Current.MainPage as MasterDetailPage;
            var leaving = CurrentPage;
            var pages = CreateChain(segments);

            if (name.StartsWith("/") || Application.Current.MainPage == null)
            {
                Application.Current.MainPage = pages[0];
            }
            else if (segments.Length > 1 && menu != null)
            {
                menu.Detail = pages[0];
                menu.IsPresented = false;
            }
            else if (pages[0] is PopupPage popup)
            {
                await PopupNavigation.Instance.PushAsync(popup);
            }
            else
            {
                await CurrentNavigationPage.PushAsync(pages[0]);
            }

            (leaving?.BindingContext as INavigationAware)?.OnNavigatedFrom(parameters);
            // Told once in place, so a view model may navigate on from here.
            foreach (var page in pages)
            {
                (page.BindingContext as IInitialize)?.Initialize(parameters);
                (page.BindingContext as INavigationAware)?.OnNavigatedTo(parameters);
            }
        }

        public async Task GoBackAsync(INavigationParameters parameters = null)
        {
            parameters = parameters ?? new NavigationParameters();
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await PopupNavigation.Instance.PopAsync();
                return;
            }

            var navigationPage = CurrentNavigationPage;
            if (navigationPage == null || navigationPage.Navigation.NavigationStack.Count < 2)
            {
                return;
            }

            var leaving = navigationPage.CurrentPage;
            await navigationPage.PopAsync();
            (leaving.BindingContext as INavigationAware)?.OnNavigatedFrom(parameters);
            (navigationPage.CurrentPage.BindingContext as INavigationAware)?.OnNavigatedTo(parameters);
        }

        private static NavigationPage CurrentNavigationPage
        {
            get
            {
                var page = Application.Current.MainPage;
                return (page as MasterDetailPage)?.Detail as NavigationPage ?? page as NavigationPage;
            }
        }

        private static Page CurrentPage => CurrentNavigationPage?.CurrentPage ?? Application.Current.MainPage;

        private List<Page> CreateChain(string[] segments)
        {
            var pages = segments.Select(CreatePage).ToList();
            for (var i = 1; i < pages.Count; i++)
            {
                if (pages[i - 1] is MasterDetailPage parent)
                {
                    parent.Detail = pages[i];
                }
                else
                {
                    ((NavigationPage)pages[i - 1]).PushAsync(pages[i]);
                }
            }

            return pages;
        }

        private Page CreatePage(string name)
        {
            if (!_pages.TryGetValue(name, out var registration))
            {
                throw new ArgumentException($"No page is registered for navigation as {name}");
            }

            var page = (Page)_container.Resolve(registration.View);
            if (registration.ViewModel != null)
            {
                page.BindingContext = _container.Resolve(registration.ViewModel);
            }

            return page;
        }
    }
}
