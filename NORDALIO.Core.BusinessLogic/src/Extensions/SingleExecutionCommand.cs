using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NORDALIO.Core.BusinessLogic.Extensions
{
    /// <summary>
    /// A command that ignores further executes while one is still running, so a double tap
    /// does not navigate or post twice.
    /// </summary>
    public class SingleExecutionCommand : ICommand
    {
        private readonly Func<Task> _execute;
        private bool _isExecuting;

        // Buttons stay enabled while it runs: a second tap is ignored rather than refused.
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public SingleExecutionCommand(Action execute)
            : this(() =>
            {
                execute();
                return Task.CompletedTask;
            })
        {
        }

        public SingleExecutionCommand(Func<Task> execute)
        {
            _execute = execute;
        }

        public bool CanExecute(object parameter) => !_isExecuting;

        public async void Execute(object parameter)
        {
            if (_isExecuting)
            {
                return;
            }

            _isExecuting = true;
            try
            {
                await _execute();
            }
            finally
            {
                _isExecuting = false;
            }
        }
    }
}
