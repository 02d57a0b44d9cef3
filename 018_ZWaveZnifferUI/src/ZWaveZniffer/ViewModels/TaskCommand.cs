/*
 * Wraps an action and an optional condition as a WPF command, so buttons bound to it run the
 * action and enable themselves from the condition.
 */
using System;
using System.Windows.Input;

namespace ZWaveZniffer.ViewModels
{
    /// <summary>
    /// Command that runs an action, enabled while its condition (if any) holds.
    /// </summary>
    public class TaskCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public TaskCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Enabled state is re-queried whenever CommandManager suggests it, so nothing here has
            // to raise the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
