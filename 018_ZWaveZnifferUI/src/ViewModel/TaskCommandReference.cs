/*
 * Wraps a bindable TaskCommand as an ICommand so XAML can reach it through a resource. Deriving
 * from Freezable lets an instance declared in resources take a binding on its Command property.
 * CanExecute and Execute forward to the bound command.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ZWaveZniffer.ViewModels;

namespace ZWaveZnifferUI.ViewModel
{
    public class TaskCommandReference : Freezable, ICommand
    {
        public TaskCommandReference() { }

        public TaskCommand Command
        {
            get { return (TaskCommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(TaskCommand), typeof(TaskCommandReference), new PropertyMetadata());
        /// <summary>
        /// With no command bound yet, the command reports that it cannot run.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (Command != null)
                return Command.CanExecute(parameter);
            return false;
        }
        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }
        /// <summary>
        /// Listeners subscribe to CommandManager.RequerySuggested, so CanExecute is re-queried on
        /// WPF's global requery signal and not on events from the wrapped command.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        private static void OnCommandChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TaskCommandReference reference = d as TaskCommandReference;
            if (reference != null)
            {
                ICommand oldCommand = e.OldValue as ICommand;
                ICommand newCommand = e.NewValue as ICommand;
            }
        }
        /// <summary>
        /// Freezable calls this to create new instances, for example when cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new TaskCommandReference();
        }
    }
}
