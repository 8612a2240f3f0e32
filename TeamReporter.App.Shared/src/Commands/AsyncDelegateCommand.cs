using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;

namespace TeamReporter.App.Shared.Commands
{
    /// <summary>
    /// Runs an async handler from a button. This is the commands' error handler: an exception of
    /// the handler is reported to crash analytics and goes no further, so a failing handler never
    /// takes the app down.
    /// </summary>
    public class AsyncDelegateCommand : ICommand
    {
        private readonly Func<Task> execute;

        public AsyncDelegateCommand(Func<Task> execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public async void Execute(object parameter)
        {
            try
            {
                await execute();
            }
            catch (Exception exception)
            {
                Crashes.TrackError(exception);
            }
        }
    }
}
