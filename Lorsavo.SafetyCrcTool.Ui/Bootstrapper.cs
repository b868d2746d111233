/*
 * Starts and wires the application. The constructor hooks the WPF dispatcher's unhandled-exception
 * event and runs Caliburn.Micro initialization, which leads to ConfigureContainer registering the
 * services. On startup it logs environment details and installs the action-invocation hook with
 * HandleException as its error callback. It then subscribes itself to the event aggregator, so
 * that a RequestShutdownEvent closes the app, and shows the shell. Both the dispatcher hook and
 * the coroutine callback feed HandleException, which logs each error and reports it on the UI
 * thread.
 */
using System;
using System.Deployment.Application;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Lorsavo.SafetyCrcTool.Common.CrcCalculation;
using Lorsavo.SafetyCrcTool.Common.Logging;
using Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox;
using Lorsavo.SafetyCrcTool.Ui.Elements.AboutBox.Licenses;
using Lorsavo.SafetyCrcTool.Ui.Properties;
using Lorsavo.SafetyCrcTool.Ui.ViewModels;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui
{
    public class Bootstrapper : CustomBootstrapper, IHandle<RequestShutdownEvent>
    {
        /// <summary>
        /// Field initializers run before the base constructor, so the logger exists before
        /// Initialize triggers ConfigureContainer, which registers this same instance.
        /// </summary>
        private readonly ILogger _logger = new FileAppendingLogger().ForContext<Bootstrapper>();

        public Bootstrapper()
        {
            _logger.Info("Bootstrapper");

            // Attached before Initialize, so the handler is in place for every exception raised on
            // the dispatcher afterwards.
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            Initialize();
        }

        /// <summary>
        /// Runs on the UI thread because OnStartup subscribes with SubscribeOnUIThread; it shuts
        /// down synchronously and reports completion at once.
        /// </summary>
        public Task HandleAsync(RequestShutdownEvent message, System.Threading.CancellationToken cancellationToken)
        {
            Application.Current.Shutdown();
            return Task.CompletedTask;
        }

        /// <summary>
        /// This is an async void override, so exceptions escaping it go to the dispatcher, where
        /// Current_DispatcherUnhandledException handles them. Resolving ISoftwareInfo goes through
        /// CustomBootstrapper.GetInstance, which throws DependencyResolutionException if nothing is
        /// registered.
        /// </summary>
        protected override async void OnStartup(object sender, StartupEventArgs e)
        {
            _logger.Info("Application startup ...");
            _logger.Info($"Machine name: {Environment.MachineName}");
            _logger.Info($"User name: {Environment.UserName}");
            _logger.Info($"Operating System: {RuntimeInformation.OSDescription}");
            _logger.Info($"Process ID: {Process.GetCurrentProcess().Id}");

            // Must run before any view action fires, so that action methods go through the custom
            // invoker and report coroutine failures to HandleException.
            CaliburnMicroConfiguration.Configure(HandleException);

            IoC.Get<IEventAggregator>().SubscribeOnUIThread(this);

            var info = IoC.Get<ISoftwareInfo>();
            _logger.Info($"Product version: {info.ProductVersion}");

            await DisplayRootViewForAsync<IShellViewModel>();
        }

        protected override void ConfigureContainer(SimpleContainer container)
        {
            // The bootstrapper's own logger instance is shared, so every consumer writes through
            // the same context-tagged logger.
            container.RegisterInstance(typeof(ILogger), null, _logger);
            container.Singleton<IShellViewModel, ShellViewModel>();
            container.Singleton<ICrcCalculator, Crc16XModemCrcCalculator>();

            // AboutBox
            container.Singleton<IAboutBoxDialog, AboutBoxDialogViewModel>();
            container.Singleton<IAboutDialogItem, SoftwareInfoViewModel>();
            // A ClickOnce-deployed run gets DeployedSoftwareInfo and a local run gets
            // SoftwareInfo. Either way ISoftwareInfo is a singleton, and OnStartup resolves it.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                container.Singleton<ISoftwareInfo, DeployedSoftwareInfo>();
            }
            else
            {
                container.Singleton<ISoftwareInfo, SoftwareInfo>();
            }

            // Second IAboutDialogItem registration. SimpleContainer keeps both, so resolving all
            // instances yields the software info item and the third-party licenses item.
            container.Singleton<IAboutDialogItem, ThirdPartyLicensesViewModel>();
            container.Singleton<ILicenseInfoSource, LicenseInfoSource>();
        }

        protected override void OnExit(object sender, EventArgs e)
        {
            _logger.Info("Exit application");

            base.OnExit(sender, e);
        }

        /// <summary>
        /// Setting Handled stops WPF from ending the process. The application keeps running after
        /// the error is shown, except for dependency failures.
        /// </summary>
        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception);
            e.Handled = true;
        }

        /// <summary>
        /// Reached from the dispatcher hook and from the coroutine completion callback. Logging
        /// happens on the calling thread, while the message box is always shown on the UI thread.
        /// </summary>
        private void HandleException(Exception exception)
        {
            _logger.Fatal($"Unhandled exception occurred:\n{exception}");

            Execute.OnUIThread(() =>
            {
                // A missing registration means the object graph cannot be built, so the user is
                // told and the application shuts down.
                if (exception is DependencyResolutionException)
                {
                    MessageBox.Show(
                        $"An unexpected error occurred:\n{exception.Message}\nThe application cannot be started.",
                        "Unexpected Error");
                    Application.Current.Shutdown();
                }
                else
                {
                    // Action methods are called through reflection, which wraps their exceptions.
                    // One level is unwrapped so the message shows the real cause.
                    if (exception is TargetInvocationException && exception.InnerException != null)
                    {
                        exception = exception.InnerException;
                    }

                    MessageBox.Show(
                        $"An unexpected error occurred.\nSome features may not work correctly until you restart the application.\n\nDetails:\n{exception.Message}",
                        "Unexpected Error");
                }
            });
        }
    }
}
