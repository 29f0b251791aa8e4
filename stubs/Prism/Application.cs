// Stand-in for Prism.Unity.Forms' application: a Unity container, the registrations of the
// platform and the app, then the app's first navigation.
using System;
using Prism.Ioc;
using Prism.Navigation;
using Unity;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page;

        void RegisterForNavigation<TView>(string name = null) where TView : Page;

        void Register<TFrom, TTo>() where TTo : TFrom;

        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        void RegisterInstance<T>(T instance);
    }

    public class UnityContainerRegistry : IContainerRegistry
    {
        private readonly PageNavigationService _navigationService;

        public UnityContainerRegistry(IUnityContainer container, PageNavigationService navigationService)
        {
            Container = container;
            _navigationService = navigationService;
        }

        public IUnityContainer Container { get; }

        public void RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page
        {
            // Only the navigation service learns of the page, while Prism also registers it with
            // the container.
            _navigationService.Register(name ?? typeof(TView).Name, typeof(TView), typeof(TViewModel));
        }

        public void RegisterForNavigation<TView>(string name = null) where TView : Page
        {
            _navigationService.Register(name ?? typeof(TView).Name, typeof(TView), null);
        }

        public void Register<TFrom, TTo>() where TTo : TFrom => Container.RegisterType<TFrom, TTo>();

        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom => Container.RegisterSingleton<TFrom, TTo>();

        public void RegisterInstance<T>(T instance) => Container.RegisterInstance(instance);
    }

    public static class UnityExtensions
    {
        public static IUnityContainer GetContainer(this IContainerRegistry containerRegistry)
        {
            return ((UnityContainerRegistry)containerRegistry).Container;
        }
    }
}

namespace Prism
{
    /// <summary>
    /// What the platform's head registers: its own services.
    /// </summary>
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            var container = new UnityContainer();
            var navigationService = new PageNavigationService(container);
            // One navigation service is shared by the whole app, where Prism gives each page's
            // view model its own, tied to that page.
            container.RegisterInstance<INavigationService>(navigationService);
            var registry = new UnityContainerRegistry(container, navigationService);
            initializer?.RegisterTypes(registry);
            RegisterTypes(registry);
            NavigationService = navigationService;
            OnInitialized();
        }

        protected INavigationService NavigationService { get; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
