#region Referenced Assemblies

using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;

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
            set { keyGestures = value as ObservableCollection<CustomKeyGesture>; }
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
    /// Class that exposes the StockChartX Cancel Current Study command
    /// </summary>
    public class CancelCurrentStudy : CustomCommand
    {
        private static CustomCommand _instance;
        public static CustomCommand Instance { get { return _instance; } }
        public CancelCurrentStudy()
            : base(CultureResource.COMMAND_CANCEL_STUDY, ColorExtensions.GetString(null, 724107649, 0, 1), new CustomKeyGesture(Key.Escape, ModifierKeys.None, LineStudyLockUnlockAllCommand.GetDefaultKey(1268037010, typeof(IDataPaint), 5)))
        {
            // Shift+Escape is added as a second shortcut for the same cancel action.
            KeyGestures.Add(new CustomKeyGesture(Key.Escape, ModifierKeys.Shift, RowDefinitions.GetString(null, 3, null, 1703827948)));
        }

        public override void CreateInstance()
        {
            // Only the first call creates and registers the shared instance; later calls do
            // nothing, so the command is never registered twice.
            if (_instance != null) return;
            _instance = new CancelCurrentStudy();
            _instance.Register();
        }

        public override void Execute(object sender)
        {
            var sc = sender as StockChartX;
            if (sc == null) return;
            // Escape first abandons a line study still being placed, resetting the manual
            // crosshair, and returns so the current selection survives that press.
            if (sc.LineStudyToAdd != null)
            {
                sc.LineStudyToAdd.CancelPaint();
                sc.StopManualCrossHair();
                sc.LineStudyToAdd = null;
                return;
            }
            if (sc.LineStudySelected != null)
            {
                // The selection is kept while the main panel is moving a line study, so Escape
                // does not drop a drawing mid-drag.
                if (sc.MainPanel == null || sc.MainPanel.LineStudyToMove == null) sc.LineStudySelected = null;
            }
        }
    }
}
