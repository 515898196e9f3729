/*
 * Adds instance creation and a registration step, with a CanRegister flag, to the WPF ICommand
 * contract.
 */
using System.Windows.Input;
namespace JalvaDor.Commands {
    public interface ICustomCommand : ICommand {
        bool CanRegister { get; }
        void CreateInstance();
        void Register();
    }
}
