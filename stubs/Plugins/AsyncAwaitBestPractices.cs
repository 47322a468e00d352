// Stand-in for AsyncAwaitBestPractices.MVVM: AsyncCommand<T>, an ICommand that runs an async method (fire and forget,
// failures handed to onException when one is given, else rethrown as the real library does).
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AsyncAwaitBestPractices.MVVM
{
    public interface IAsyncCommand<T> : ICommand
    {
    }

    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        readonly Func<T, Task> execute;
        readonly Func<object, bool> canExecute;
        readonly Action<Exception> onException;
        readonly bool continueOnCapturedContext;

        public AsyncCommand(Func<T, Task> execute, Func<object, bool> canExecute = null, Action<Exception> onException = null, bool continueOnCapturedContext = false)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
            this.onException = onException;
            this.continueOnCapturedContext = continueOnCapturedContext;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        /// <summary>
        /// Null becomes default(T), even for a value type, and a wrong type throws
        /// InvalidCastException; the library throws InvalidCommandParameterException for both.
        /// </summary>
        public void Execute(object parameter) => FireAndForget(execute(parameter == null ? default : (T)parameter));

        async void FireAndForget(Task task)
        {
            try
            {
                await task.ConfigureAwait(continueOnCapturedContext);
            }
            catch (Exception e) when (onException != null)
            {
                onException(e);
            }
        }
    }
}
