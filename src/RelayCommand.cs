/*
 * Adapts delegates to WPF's ICommand: Execute passes its parameter to the stored action,
 * CanExecute defers to the optional predicate, and change notification comes from CommandManager's
 * requery event.
 */
using System;
using System.Windows.Input;

namespace NGenuityInstaller
{
    /// <summary>
    /// Представляет собой команду, которая передаёт выполнение делегату; без условия команда всегда доступна.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Private Fields

        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        #endregion

        #region Public Events

        /// <summary>
        /// Handlers are attached to the static RequerySuggested event, so WPF re-queries CanExecute
        /// on its own triggers; this class never raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        #endregion

        #region Public Constructors

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion

        #region Public Methods

        public bool CanExecute(object parameter) => canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => execute(parameter);

        #endregion
    }
}
