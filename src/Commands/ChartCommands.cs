#region Referenced Assemblies

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

#endregion

namespace JalvaDor.Commands
{
    /// <summary>
    /// Class that exposes a custom command that can be registered in the application
    /// </summary>
    [Register(true)]
    public abstract partial class CustomCommand : RoutedUICommand, ICustomCommand
    {
        public ExecutedRoutedEventHandler OnExecute;
        public CanExecuteRoutedEventHandler OnCanExecute;
        private ObservableCollection<CustomKeyGesture> keyGestures;
        public abstract void CreateInstance();

        /// <summary>
        /// Gets or sets the collection of keys associated to the command
        /// </summary>
        public ObservableCollection<CustomKeyGesture> KeyGestures
        {
            get { return keyGestures; }
            // The cast yields null for a null value, and CollectionChanged is hooked only in
            // CreateDelegates, so a collection assigned later raises no InputGestures updates.
            set { keyGestures = value; }
        }

        /// <summary>
        /// Returns the value of the RegisterAttribute default constructor parameter
        /// </summary>
        public bool CanRegister
        {
            get
            {
                // Without a RegisterAttribute on the runtime type the command is treated as not
                // registrable.
                var attr = Utils.GetCustomAttribute(this, typeof(RegisterAttribute)) as RegisterAttribute;
                if (attr != null) return attr.Register;
                return false;
            }
        }

        #region Constructors
        public CustomCommand()
            : this(ColorExtensions.GetString(null, 724107769, 1, 2), string.Empty, Key.None)
        {
        }

        public CustomCommand(string name)
            : this(string.Empty, name, Key.None)
        {
        }

        public CustomCommand(string text, string name, Key key)
            : this(text, name, key, ModifierKeys.None)
        {
        }

        public CustomCommand(string text, string name, Key key, ModifierKeys modifiers)
            : this(text, name, new CustomKeyGesture(key, modifiers))
        {
        }

        public CustomCommand(string text, string name)
            : this(text, name, Key.None)
        {
        }

        /// <summary>
        /// The colour is that of the command's menu icon, which nothing shows.
        /// </summary>
        public CustomCommand(string text, Color color, Key key)
            : this(text, string.Empty, key)
        {
        }

        public CustomCommand(string text, Color color, CustomKeyGesture keyGesture)
            : this(text, string.Empty, keyGesture)
        {
        }

        public CustomCommand(string text, Color color)
            : this(text, color, Key.None)
        {
        }

        /// <summary>
        /// A text whose resource key is hidden comes as null and a command may have no name, neither
        /// of which a RoutedUICommand takes; a gesture without a key is no shortcut.
        /// </summary>
        public CustomCommand(string text, string name, CustomKeyGesture keyGesture)
            : base(text ?? string.Empty, string.IsNullOrEmpty(name) ? typeof(CustomCommand).Name : name, typeof(CustomCommand))
        {
            keyGestures = new ObservableCollection<CustomKeyGesture>();
            CreateDelegates();
            if (keyGesture.Key != Key.None)
            {
                keyGestures.Add(keyGesture);
            }
        }
        #endregion

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="sender">Sender object</param>
        public virtual void Execute(object sender)
        {
        }

        /// <summary>
        /// Returns if the command can be executed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <returns></returns>
        public virtual bool CanExecute(object sender)
        {
            // A command is enabled only for a chart that has loaded data and did not load empty;
            // any other sender disables it.
            var sc = sender as StockChartX;
            if (sc == null || !sc.IsDataLoaded) return false;
            return !sc.IsLoadedWithNoData;

        }

        /// <summary>
        /// Registers the command in the CommandManager
        /// </summary>
        public virtual void Register()
        {
            ChartCommands.Register(this);
        }

        #region Private

        /// <summary>
        /// Handles the KeyGestures collection changed event to add the new gestures
        /// made for the command to the InputGestureCollection of the command
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">NotifyCollectionChangedEventArgs params</param>
        private void OnKeyGesturesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removals and resets are ignored, so InputGestures keeps entries for gestures taken
            // out of KeyGestures.
            if (e.Action != NotifyCollectionChangedAction.Add) return;
            var tmpGesture = e.NewItems[0] as CustomKeyGesture;
            // Each added gesture becomes a KeyGesture with Key.None, so it only supplies display
            // text; the key itself is matched through KeyGestures. Only the first new item is
            // read, so a multi-item Add event registers one gesture.
            if (tmpGesture != null) InputGestures.Add(new KeyGesture(Key.None, ModifierKeys.None, tmpGesture.DisplayString));
        }

        private void CreateDelegates()
        {
            this.OnCanExecute += HandlerCanExecuteEvent;
            this.OnExecute += HandlerExecutedEvent;
            keyGestures.CollectionChanged += OnKeyGesturesCollectionChanged;
        }

        private void HandlerCanExecuteEvent(object s, CanExecuteRoutedEventArgs e)
        {
            // OriginalSource is preferred so the chart that raised the routed event is tested,
            // falling back to the handler's sender when it is null.
            e.CanExecute = CanExecute(e.OriginalSource ?? s);
        }

        private void HandlerExecutedEvent(object s, ExecutedRoutedEventArgs e)
        {
            Execute(e.OriginalSource ?? s);
        }
        #endregion
    }

    /// <summary>
    /// The registry of the commands: each registrable command of the assembly registers its one
    /// instance here, bound to the chart class; the chart runs them by their keys.
    /// </summary>
    public static class ChartCommands
    {
        private static readonly List<CustomCommand> _commands = new List<CustomCommand>();
        private static bool _instancesCreated;

        /// <summary>
        /// The registered commands, in the order they registered.
        /// </summary>
        public static IList<CustomCommand> Commands
        {
            get { return _commands; }
        }

        public static void Register(CustomCommand command)
        {
            _commands.Add(command);
            CommandManager.RegisterClassCommandBinding(typeof(StockChartX), new CommandBinding(command, command.OnExecute, command.OnCanExecute));
        }

        /// <summary>
        /// Has each concrete command of the assembly that can register create its instance, the
        /// first time only.
        /// </summary>
        public static void CreateInstances()
        {
            if (_instancesCreated)
            {
                return;
            }

            _instancesCreated = true;
            var types = typeof(CustomCommand).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(CustomCommand)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).OrderBy(t => t.FullName);
            foreach (var type in types)
            {
                var command = (CustomCommand)Activator.CreateInstance(type);
                if (command.CanRegister)
                {
                    command.CreateInstance();
                }
            }
        }
    }
}
