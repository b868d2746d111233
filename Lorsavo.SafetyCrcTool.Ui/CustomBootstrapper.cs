/*
 * Base bootstrapper that backs Caliburn.Micro's service location with a SimpleContainer. Configure
 * registers the event aggregator and window manager, then lets the subclass add its own services.
 * Lookups that find nothing throw instead of returning null.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;

namespace Lorsavo.SafetyCrcTool.Ui
{
    public abstract class CustomBootstrapper : BootstrapperBase
    {
        protected readonly SimpleContainer _container = new SimpleContainer();

        /// <summary>
        /// Passing true makes the base class hook into the WPF Application's events.
        /// </summary>
        protected CustomBootstrapper()
            : base(true)
        {
        }

        protected abstract void ConfigureContainer(SimpleContainer container);

        #region Caliburn.Micro overrides

        /// <summary>
        /// Turns a missing registration into DependencyResolutionException, naming the key, or the
        /// type name when the key is null, so that Bootstrapper.HandleException can treat it as
        /// fatal.
        /// </summary>
        protected override object GetInstance(Type serviceType, string key)
        {
            var instance = _container.GetInstance(serviceType, key);
            if (instance == null)
            {
                throw new DependencyResolutionException($"Could not locate any instances of contract {key ?? serviceType.Name}.");
            }

            return instance;
        }

        protected override IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return _container.GetAllInstances(serviceType);
        }

        protected override void BuildUp(object instance)
        {
            _container.BuildUp(instance);
        }

        protected override void Configure()
        {
            base.Configure(); // must call base.Configure()

            _container
                .Singleton<IEventAggregator, EventAggregator>();
            _container.Singleton<IWindowManager, WindowManager>();

            // Runs after the defaults, so subclasses can rely on the event aggregator and window
            // manager already being registered.
            ConfigureContainer(_container);
        }
        #endregion
    }
}
