// Stand-in for the WPF half of the Caliburn.Micro package, which this build cannot get: runs UI
// work on the WPF dispatcher and closes the windows attached to a screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    internal class DispatcherPlatformProvider : IPlatformProvider
    {
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        /// <summary>
        /// Always false in this stub; Caliburn.Micro asks the WPF designer whether it is running.
        /// </summary>
        public bool InDesignMode => false;

        public bool PropertyChangeNotificationsOnUIThread => true;

        public void BeginOnUIThread(Action action)
        {
            _dispatcher.BeginInvoke(action);
        }

        public Task OnUIThreadAsync(Func<Task> action)
        {
            return _dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        public void OnUIThread(Action action)
        {
            if (_dispatcher.CheckAccess())
                action();
            else
                _dispatcher.Invoke(action);
        }

        public object GetFirstNonGeneratedView(object view)
        {
            return view;
        }

        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            if (view is FrameworkElement element && !element.IsLoaded)
            {
                RoutedEventHandler loaded = null;
                loaded = (s, e) =>
                {
                    element.Loaded -= loaded;
                    handler(view);
                };
                element.Loaded += loaded;
            }
            else
            {
                handler(view);
            }
        }

        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            ExecuteOnFirstLoad(view, handler);
        }

        /// <summary>
        /// This stub ignores dialogResult, while Caliburn.Micro sets it as a window's DialogResult
        /// before closing it.
        /// </summary>
        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            return cancellationToken =>
            {
                foreach (var window in views.OfType<Window>().ToList())
                    window.Close();
                return Task.CompletedTask;
            };
        }
    }
}
