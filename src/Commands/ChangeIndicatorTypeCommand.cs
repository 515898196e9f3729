/*
 * Builds one IndicatorTypeCommand per known indicator type when the type is first initialised, and
 * serves them by type. The static constructor reads StockChartX_IndicatorsParameters.Indicators,
 * skips Unknown and collects each type's shortcut. It then wraps each type in a command keyed by
 * that type, with a Key.None gesture when no shortcut exists. GetCommand returns the prebuilt
 * command or a fresh unstored one. Register is overridden to register every prebuilt command
 * rather than this command, so CreateInstance, which creates the singleton once, registers the
 * whole table.
 */
using System.Linq;

namespace JalvaDor.Commands
{
    public class ChangeIndicatorTypeCommand : CustomCommand
	{
		#region Private Fields
		private static CustomCommand _instance;

		private static System.Collections.Generic.Dictionary<IndicatorType, IndicatorTypeCommand> _commands;
        #endregion
        #region Public Properties
        public static CustomCommand Instance
		{
			get
            {
                return _instance;
            }
		}
		#endregion
		#region Constructor
		[System.Security.SecuritySafeCritical]
		static ChangeIndicatorTypeCommand()
		{
			LineStudyUnlockAllCommand.Ⴈ();
			
			var dictionary = new System.Collections.Generic.Dictionary<IndicatorType, CustomKeyGesture>();

			var indicators = StockChartX_IndicatorsParameters.Indicators.Where(item => item.IndicatorType != IndicatorType.Unknown);

			foreach (var indicator in indicators)
			{
				// Dictionary.Add throws on a repeated key, so two indicators sharing an
				// IndicatorType would make the static constructor, and therefore the type, fail to
				// initialise.
				dictionary.Add(indicator.IndicatorType, indicator.ShortCut);
			}
			
			_commands = new System.Collections.Generic.Dictionary<IndicatorType, IndicatorTypeCommand>();
			foreach (var item in dictionary)
			{
                CustomKeyGesture key;

                // A null shortcut is replaced by a Key.None gesture, so every command gets a
                // non-null gesture whose DisplayString can be read on the next line.
                if (item.Value == null)
                    key = new CustomKeyGesture(System.Windows.Input.Key.None);
                else
                    key = item.Value;

                // The command's first argument is the gesture's DisplayString, which ties its
                // displayed text to the shortcut chosen above.
                var command = new IndicatorTypeCommand(key.DisplayString, JalvaDor.Indicators.ZigZag.ZigZagData.Ⴍ<object>(item.Key, 211, 255), item.Key);
                command.KeyGestures.Add(key);
                
                _commands.Add(item.Key, command);
			}
		}

		public ChangeIndicatorTypeCommand()
			: base(RelatedNewsMenuCommand.Ⴀ(7844799, 29, 13L, 7))
		{ }
		#endregion

		#region Public Methods
		public override void CreateInstance()
		{
			if (_instance == null)
			{
				_instance = new ChangeIndicatorTypeCommand();
				_instance.Register();
			}
		}

		/// <summary>
		/// Gets a command for changing indicators
		/// </summary>
		/// <param name="indicator">the indicator</param>
		/// <returns>Change indicator type command</returns>
		public static IndicatorTypeCommand GetCommand(IndicatorParameters indicator)
		{
			IndicatorTypeCommand ret;
			// Types absent from the table, such as Unknown, get a new command on each call; it is
			// neither cached nor registered.
			if (!_commands.TryGetValue(indicator.IndicatorType, out ret))
				ret = new IndicatorTypeCommand(UneditableConverter.Ⴍ('i', 6, 241194036, 4), JalvaDor.Indicators.ZigZag.ZigZagData.Ⴍ<object>(indicator.IndicatorType, 238, 194), indicator.IndicatorType);
            
			return ret;
		}

		/// <summary>
		/// Registers the commands of all indicator types.
		/// </summary>
		public override void Register()
		{
			// Only the commands built in the static constructor are registered; fallback commands
			// from GetCommand never pass through here.
			foreach (var command in _commands.Values)
			{
				command.Register();
			}
		}
        #endregion
    }
}
