// Stand-in for the WPF half of the Caliburn.Micro package, which this build cannot get: shows a
// view model in the window that its name points to.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        Task<bool?> ShowDialogAsync(object rootModel);

        Task ShowWindowAsync(object rootModel);
    }

    public class WindowManager : IWindowManager
    {
        public async Task<bool?> ShowDialogAsync(object rootModel)
        {
            var window = await CreateWindowAsync(rootModel);
            window.Owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);
            return window.ShowDialog();
        }

        public async Task ShowWindowAsync(object rootModel)
        {
            (await CreateWindowAsync(rootModel)).Show();
        }

        /// <summary>
        /// The view is the model's full type name with "ViewModel" replaced by "View", in the
        /// model's assembly.
        /// </summary>
        private static async Task<Window> CreateWindowAsync(object rootModel)
        {
            var modelType = rootModel.GetType();
            var viewType = modelType.Assembly.GetType(modelType.FullName.Replace("ViewModel", "View"), true);
            var window = (Window)Activator.CreateInstance(viewType);
            window.DataContext = rootModel;

            (rootModel as IViewAware)?.AttachView(window);
            if (rootModel is IActivate activate)
                await activate.ActivateAsync();
            if (rootModel is IDeactivate deactivate)
                window.Closed += async (s, e) => await deactivate.DeactivateAsync(true);

            return window;
        }
    }
}
