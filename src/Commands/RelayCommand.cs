/*
 * Wraps an action delegate, and an optional predicate, as a WPF ICommand. Execute runs the action
 * with the command parameter and CanExecute consults the predicate. Change notifications come from
 * WPF's CommandManager, not from the command itself.
 */
using System;
using System.Windows.Input;

namespace JalvaDor.Commands
{
	internal class RelayCommand : ICommand
	{
		private readonly Action<object> _execute;
		private readonly Predicate<object> _canExecute;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RelayCommand(Action<object> execute)
			: this(execute, (Predicate<object>)null) { }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RelayCommand(Action<object> execute, Predicate<object> canExecute)
		{
			// A null action is rejected when the command is built, not later when it runs.
			if (execute == null)
				throw new ArgumentNullException(nameof(execute));

			_execute = execute;
			_canExecute = canExecute;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool CanExecute(object parameter)
		{
			// With no predicate the command is always enabled.
			return _canExecute == null || _canExecute(parameter);
		}

		/// <summary>
		/// Handlers subscribe to CommandManager.RequerySuggested, so bound controls re-query
		/// CanExecute whenever WPF suggests it.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add { CommandManager.RequerySuggested += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove { CommandManager.RequerySuggested -= value; }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Execute(object parameter)
		{
			_execute(parameter);
		}
	}
}
