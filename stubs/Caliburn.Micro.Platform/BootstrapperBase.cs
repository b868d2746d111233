// Stand-in for the WPF half of the Caliburn.Micro package, which this build cannot get: joins IoC,
// the WPF dispatcher and the application's Startup and Exit to a bootstrapper.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public abstract class BootstrapperBase
    {
        private readonly bool _useApplication;

        protected BootstrapperBase(bool useApplication)
        {
            _useApplication = useApplication;
        }

        public void Initialize()
        {
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;
            PlatformProvider.Current = new DispatcherPlatformProvider();

            // This stub hooks only Startup and Exit; Caliburn.Micro's bootstrapper also routes
            // DispatcherUnhandledException to an overridable OnUnhandledException.
            if (_useApplication)
            {
                Application.Current.Startup += OnStartup;
                Application.Current.Exit += OnExit;
            }

            Configure();
        }

        protected virtual void Configure()
        {
        }

        protected abstract object GetInstance(Type serviceType, string key);

        protected abstract IEnumerable<object> GetAllInstances(Type serviceType);

        protected abstract void BuildUp(object instance);

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        protected Task DisplayRootViewForAsync<TViewModel>()
        {
            return IoC.Get<IWindowManager>().ShowWindowAsync(IoC.Get<TViewModel>());
        }
    }
}
