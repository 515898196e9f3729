namespace JalvaDor.Controls
{
	using JalvaDor.Indicators;
	using System;
	using System.Collections.Generic;
	using System.Dynamic;
	using System.Globalization;
	using System.Linq;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Windows.Media;
	using Forms = System.Windows.Forms;

	/// <summary>
	/// Interaction logic for TableValuesControl.xaml
	/// </summary>
	public partial class TableValuesControl : UserControl
	{
		#region Column Configuration

		/// <summary>
		/// Column configuration setting.
		/// </summary>
		[Serializable]
		public class ColumnConfig
		{
			#region Public Properties

			/// <summary>
			/// Gets/sets column data format.
			/// </summary>
			public string Format { get; set; }

			/// <summary>
			/// Gets/sets calculated column width.
			/// </summary>
			public int CalculedWidth { get; set; }

			/// <summary>
			/// Gets/sets column converter.
			/// </summary>
			public IValueConverter Converter { get; set; }

			#endregion // Public Properties

			#region Constructors

			/// <summary>
			/// Initializes a new instance of the <see cref="ColumnConfig" /> class.
			/// </summary>
			public ColumnConfig()
			{
				this.Format = string.Empty;
				this.CalculedWidth = 0;
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="ColumnConfig" /> class.
			/// </summary>
			/// <param name="format"></param>
			public ColumnConfig(string format)
				: this()
			{
				this.Format = format;
			}

			#endregion // Constructors
		}

		#endregion // Column Configuration

		#region Fields

		/// <summary>
		/// Columns width on logical
		/// </summary>
		private Dictionary<string, ColumnConfig> columnsWidth;

		private Dictionary<string, int> columns;

		/// <summary>
		/// Table values
		/// </summary>
		private ObservableSortedList observableSortedValues;

		/// <summary>
		/// Determines if the column header size handler is already attached.
		/// </summary>
		private bool isLoaded;

		#endregion // Fields

		#region Events

		/// <summary>
		/// On column size changed, it great for update stored columns width.
		/// </summary>
		public event EventHandler OnColumnSizeChanged;

		#endregion // Events

		#region Properties

		/// <summary>
		/// Gets observableSortedValues collection behind.
		/// </summary>
		public ObservableSortedList ObservableSortedValues
		{ 
			get
			{
				return this.observableSortedValues; 
			}
		}

		/// <summary>
		/// Gets table has value
		/// </summary>
		public bool HasValue
		{
			get
			{
				return this.observableSortedValues.HasValue;
			}
		}

		/// <summary>
		/// Gets/sets chart reference.
		/// </summary>
		public StockChartX Chart { get; set; }

		#endregion // Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="TableValuesControl" /> class.
		/// </summary>
		public TableValuesControl()
		{
			this.observableSortedValues = new ObservableSortedList();
			this.columnsWidth = new Dictionary<string, ColumnConfig>();
			this.columns = new Dictionary<string, int>();

			this.InitializeComponent();
			this.InitializeControls();
		}

		#endregion // Constructors

		#region Methods

		/// <summary>
		/// Get a value
		/// </summary>
		/// <param name="date">Date time of value</param>
		/// <param name="index">Index value as output</param>
		/// <returns>Existing value</returns>
		public ExpandoObject GetValue(DateTime date, out int index)
		{
			// A negative index means no row exists for this date, and null is returned.
			index = this.observableSortedValues.IndexOfValue(date);

			if (index < 0)
			{
				return null;
			}

			return this.observableSortedValues[index];
		}

		/// <summary>
		/// Adds o updates an value to internal list
		/// </summary>
		/// <param name="date">Value date time.</param>
		/// <param name="value">Data</param>
		/// <param name="index">List index</param>
		public void AddOrUpdateValue(DateTime date, ExpandoObject value, int index)
		{
			this.observableSortedValues.InsertOrUpdate(date, value, index);
		}

		/// <summary>
		/// Adds row to specific index.
		/// </summary>
		/// <param name="key">Column key</param>
		/// <param name="date">Date time</param>
		/// <param name="header">Header value</param>
		/// <param name="row">Row value</param>
		/// <param name="index">Row index</param>
		/// <param name="notify">Notify collection change</param>
		public void AddIndicator(string key, DateTime date, string header, IDictionary<string, object> row, int index, bool notify)
		{
			// Only the row and its date are used here. The key and header are ignored, and a row
			// that is not an ExpandoObject is passed on as null.
			this.observableSortedValues.InsertIndicator(date, row as ExpandoObject, index, notify);
		}

		/// <summary>
		/// Gets and refresh columns width.
		/// </summary>
		/// <param name="key">Column binding property name.</param>
		public void RefreshColumnWidth(string key)
		{
			this.RefreshColumnWidth(this.GridViewControl.Columns.FirstOrDefault(a => a.HeaderStringFormat == key));
		}

		/// <summary>
		/// Gets and refresh columns width.
		/// </summary>
		public void RefreshColumnsWidth()
		{
			if (this.GridViewControl == null || this.GridViewControl.Columns == null)
			{
				return;
			}

			foreach (var column in this.GridViewControl.Columns)
			{
				this.RefreshColumnWidth(column);
			}
		}

		/// <summary>
		/// Gets columns widtd
		/// </summary>
		public Dictionary<string, int> GetColumnsWidth()
		{
			if (this.GridViewControl == null || this.GridViewControl.Columns == null)
			{
				return null;
			}

			foreach (var column in this.GridViewControl.Columns)
			{
				// Widths are recorded under the header text, not the binding name. SetColumnWidth
				// looks them up the same way. An auto-sized column has a NaN Width, so its
				// rendered ActualWidth is recorded instead.
				this.columns[column.Header.ToString()] = (int)(double.IsNaN(column.Width) ? column.ActualWidth : column.Width);
			}

			return this.columns;
		}

		/// <summary>
		/// Gets and refresh columns width.
		/// </summary>
		/// <param name="columnName">Column name</param>
		/// <param name="columnWidth">Column width</param>
		public void SetColumnWidth(string columnName, int columnWidth)
		{
			var column = this.GridViewControl.Columns.FirstOrDefault(item => columnName.Equals(item.Header.ToString()));

			if (column is GridViewColumn)
			{
				column.Width = columnWidth;
			}
		}

		/// <summary>
		/// Notifies to collection changes
		/// </summary>
		public void NotifyCollectionChanges()
		{
			this.observableSortedValues.NotifyCollectionChanges();
		}

		/// <summary>
		/// Notifies properties changes
		/// </summary>
		/// <param name="item">Changed item</param>
		/// <param name="oldItem">Old item</param>
		public void NotifyChanges(ExpandoObject item, ExpandoObject oldItem = null)
		{
			this.observableSortedValues.NotifyChanges(item, oldItem);
		}

		/// <summary>
		/// Determines if it contains a value
		/// </summary>
		/// <param name="date">Key value</param>
		/// <returns>Returns index value</returns>
		public int Contains(DateTime date)
		{
			return this.observableSortedValues.IndexOfValue(date);
		}

		/// <summary>
		/// Exists bind name in grid view columns
		/// </summary>
		/// <param name="bindFullName">Full bind name</param>
		/// <param name="gridView">Grid view reference</param>
		/// <returns>True if exist, false in other way</returns>
		public bool ExistColumn(string bindFullName, GridView gridView)
		{
			return gridView.Columns.Any(a => bindFullName.Equals(a.HeaderStringFormat));
		}

		/// <summary>
		/// Adds a template column.
		/// </summary>
		/// <param name="gridView">Grid view reference</param>
		/// <param name="headerText">Header of column.</param>
		/// <param name="bindingPropertyName">Standar .net property name in a class.</param>
		/// <param name="format">Column binding format.</param>
		/// <param name="visible">Determines if column is visible.</param>
		/// <param name="ignoreFormatOnCopy">Determines if column will be included in copy.</param>
		/// <param name="converter">Binding value converter.</param>
		public void AddColumn(GridView gridView, string headerText, string bindingPropertyName, string format, bool visible, bool ignoreFormatOnCopy, IValueConverter converter)
		{
			if (!visible || string.IsNullOrWhiteSpace(bindingPropertyName))
			{
				return;
			}

			if (this.GridViewControl == null || this.GridViewControl.Columns == null)
			{
				return;
			}

			ColumnConfig columnConfig;

			// A config is created once per binding name and then reused. CalculedWidth is reset to
			// 0 on every call, and the converter is replaced only when a new one is given.
			if (!this.columnsWidth.TryGetValue(bindingPropertyName, out columnConfig))
			{
				columnConfig = new ColumnConfig();
				this.columnsWidth[bindingPropertyName] = columnConfig;
			}

			columnConfig.CalculedWidth = 0;
			columnConfig.Format = format;

			if (converter != null)
			{
				columnConfig.Converter = converter;
			}

			// A column that already exists is not rebuilt. Only a changed header text updates it,
			// and that clears the column's stored values and reorders. The same header text
			// returns with no change.
			if (this.ExistColumn(bindingPropertyName, gridView))
			{
				var column = gridView.Columns.FirstOrDefault(item => bindingPropertyName.Equals(item.HeaderStringFormat));

				if (column == null || headerText.Equals(column.Header))
				{
					return;
				}

				// Refresh column
				column.Header = headerText;
				this.observableSortedValues.ClearColumn(column.HeaderStringFormat);
				this.UpdatesOrder();
				return;
			}

			var binding = new Binding(bindingPropertyName);

			if (!string.IsNullOrWhiteSpace(format))
			{
				// Concatenating empty strings leaves the format unchanged.
				binding.StringFormat = string.Concat("", format, "");
			}

			binding.ConverterCulture = Thread.CurrentThread.CurrentCulture;

			if (converter != null)
			{
				binding.Converter = converter;
				binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			}

			var templateColumn = new GridViewColumn();
			templateColumn.Header = headerText;
			templateColumn.HeaderStringFormat = bindingPropertyName;

			// The chosen string format is kept in the template's DataType.
			format = string.IsNullOrWhiteSpace(binding.StringFormat) ? string.Empty : binding.StringFormat;

			var valueTemplate = new CustomFrameworkElementFactory(typeof(TextBlock));
			valueTemplate.IgnoreFormatOnCopy = ignoreFormatOnCopy;
			valueTemplate.SetBinding(TextBlock.TextProperty, binding);

			// Every column except the date column is right-aligned, which suits numeric values.
			if (!headerText.Equals(CultureResource.DATA_TABLE_DATE))
			{
				valueTemplate.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
			}

			var cellTemplate = new DataTemplate();
			cellTemplate.VisualTree = valueTemplate;
			cellTemplate.DataType = format;

			templateColumn.CellTemplate = cellTemplate;
			gridView.Columns.Add(templateColumn);

			// Rows that already exist get an empty-string entry for this column, so every row has
			// the key.
			if (ignoreFormatOnCopy)
			{
				foreach (var item in this.ObservableSortedValues)
				{
					JalvaDor.Framework.Extensions.DictionaryExtensions.AddOrUpdate(
						item,
						bindingPropertyName, string.Empty);
				}
			}

			this.UpdatesOrder();
		}

		/// <summary>
		/// Rearrange indicator column order.
		/// </summary>
		/// <param name="indicators">Chart indicators collection.</param>
		/// <param name="isDailyChart">Determines if daily chart.</param>
		public void ReorderColumns(IList<Indicator> indicators, bool isDailyChart)
		{
			try
			{
				List<string> columnDefaults = new List<string>();
				List<string> columnIndicators = new List<string>();
				List<string> columnStudies = new List<string>();

				columnDefaults.Add(CultureResource.DATA_TABLE_DATE);

				if (!isDailyChart)
				{
					columnDefaults.Add(CultureResource.DATA_TABLE_HOUR);
				}

				columnDefaults.Add(CultureResource.DATA_TABLE_LAST);
				columnDefaults.Add(CultureResource.DATA_TABLE_LOW);
				columnDefaults.Add(CultureResource.DATA_TABLE_HIGH);
				columnDefaults.Add(CultureResource.DATA_TABLE_OPEN);
				// This header is a literal, unlike the localised headers above, so it is matched
				// as-is against the binding name.
				columnDefaults.Add("Volume");

				List<int> indexs = new List<int>();

				foreach (var indicator in indicators)
				{
					if (indexs.Contains(indicator.Panel.Index))
					{
						continue;
					}

					indexs.Add(indicator.Panel.Index);
				}

				indexs.Sort();

				List<Indicator> items = new List<Indicator>();

				foreach (var index in indexs)
				{
					foreach (var item in indicators)
					{
						string listedName;

						if (item.Panel.Index != index)
						{
							continue;
						}

						if (!item.GetVisibilityState(SeriesVisibility.TableValues))
						{
							continue;
						}

						// Indicators on panel 0 become indicator columns. Indicators on any other
						// panel are collected as studies, in ascending panel order.
						if (!item.Panel.Index.Equals(0))
						{
							items.Add(item);
							continue;
						}

						// A panel-0 indicator whose full name starts with a name already listed is
						// placed right after that name. This keeps related series next to each
						// other. Otherwise it is appended at the end.
						listedName = columnIndicators.FirstOrDefault(a => item.FullName.StartsWith(a));

						if (string.IsNullOrWhiteSpace(listedName))
						{
							columnIndicators.Add(item.FullName);
							continue;
						}

						columnIndicators.Insert(
							columnIndicators.IndexOf(listedName) + 1,
							item.FullName);
					}
				}

				// Studies are grouped by full name minus its last character, so names that differ
				// only in the final character fall into one group. Each group is then ordered by
				// InternalOrder. A full name of length zero would make Remove throw, and the catch
				// below would log it.
				foreach (var group in items.GroupBy(a => a.FullName.Remove(a.FullName.Length - 1)))
				{
					columnStudies.AddRange(group.OrderBy(a => a.InternalOrder).Select(a => a.FullName));
				}

				List<string> columnNames = columnDefaults.Concat(columnIndicators).Concat(columnStudies).ToList();

				// Reordering only happens when the expected names match the grid's column count
				// one for one. If they differ, for example while columns are still being added,
				// the current order is left as it is.
				if (columnNames.Count != this.GridViewControl.Columns.Count)
				{
					return;
				}

				GridViewColumn column;

				// Each column is matched by HeaderStringFormat, ignoring case, and moved to
				// position i. Earlier positions are already fixed, so later moves never disturb
				// them. Names with no matching column are skipped.
				for (int i = 0; i < columnNames.Count; i++)
				{
					column = this.GridViewControl.Columns.FirstOrDefault(a => columnNames[i].Equals(a.HeaderStringFormat, StringComparison.InvariantCultureIgnoreCase));

					if (column == null)
					{
						continue;
					}

					int currentIndex = this.GridViewControl.Columns.IndexOf(column);

					if (currentIndex == i)
					{
						continue;
					}

					this.GridViewControl.Columns.RemoveAt(this.GridViewControl.Columns.IndexOf(column));
					this.GridViewControl.Columns.Insert(i, column);
				}
			}
			catch (Exception ex)
			{
				Logger.WriteEntry(ex);
			}
		}

		/// <summary>
		/// Removes a row from index.
		/// </summary>
		/// <param name="fullBindName">Full bind name property</param>
		public void RemoveColumn(string fullBindName)
		{
			dynamic column;

			try
			{
				// The items source is detached before columns or values change and reattached in
				// finally. This holds even on an early return or an exception, so the list never
				// re-renders in the middle of a change.
				this.DisableBind();

				if (string.IsNullOrWhiteSpace(fullBindName))
				{
					return;
				}

				if (this.GridViewControl == null || this.GridViewControl.Columns == null)
				{
					return;
				}

				column = this.GridViewControl.Columns.FirstOrDefault(item => fullBindName == item.HeaderStringFormat);

				if (column == null)
				{
					return;
				}

				this.columnsWidth.Remove(fullBindName);
				this.GridViewControl.Columns.Remove(column);

				this.observableSortedValues.RemoveColumn(fullBindName);
			}
			catch (Exception ex)
			{
				Logger.WriteEntry(ex);
			}
			finally
			{
				this.EnableBind();
			}
		}

		/// <summary>
		/// Clear list values.
		/// </summary>
		public void ClearValues()
		{
			try
			{
				this.DisableBind();

				this.observableSortedValues.ClearValues();
				this.GridViewControl.Columns.Clear();
			}
			catch (Exception ex)
			{
				Logger.WriteEntry(ex);
			}
			finally
			{
				this.EnableBind();
			}
		}

		/// <summary>
		/// Sets list background and foreground brush colors.
		/// </summary>
		/// <param name="foreground">Color brush for foreground.</param>
		/// <param name="background">Color brush for backgound.</param>
		public void SetColors(Brush foreground, Brush background)
		{
			this.ListViewControl.SetValue(Control.BackgroundProperty, background);
			this.ListViewControl.SetValue(Control.ForegroundProperty, foreground);
			this.UpdateSelectedColors(foreground, background);
		}

		/// <summary>
		/// Gets most recent value width
		/// </summary>
		/// <param name="key">Column key</param>
		/// <param name="columnConfig">Column configuration</param>
		/// <returns>Best width</returns>
		private int GetMostRecentValueWidth(string key, ColumnConfig columnConfig)
		{
			if (!this.observableSortedValues.Any())
			{
				return 0;
			}

			var value = this.observableSortedValues.First();

			object dictonaryValue = null;

			if (!(value is IDictionary<string, object>))
			{
				return 0;
			}

			if (!((IDictionary<string, object>)value).TryGetValue(key, out dictonaryValue))
			{
				return 0;
			}

			if (dictonaryValue == null)
			{
				return 0;
			}

			var formattedValue = this.Format(dictonaryValue.ToString(), dictonaryValue.GetType(), columnConfig);
			return this.MeasureTextWidth(formattedValue);
		}

		/// <summary>
		/// Refresh current column width.
		/// </summary>
		/// <param name="column">Column itemsource</param>
		private void RefreshColumnWidth(GridViewColumn column)
		{
			if (column == null)
			{
				return;
			}

			ColumnConfig config = null;

			string key = column.HeaderStringFormat;

			if (this.columnsWidth.TryGetValue(key, out config))
			{
				string value = column.Header.ToString();
				int calculed = this.GetMostRecentValueWidth(key, config);

				// Width is the larger of the header text width and the formatted first-row value
				// width. The result is also stored in CalculedWidth. The date column is then
				// narrowed by 15 pixels.
				column.Width = config.CalculedWidth = Math.Max(this.MeasureTextWidth(value), calculed);

				if (value == CultureResource.DATA_TABLE_DATE)
				{
					column.Width -= 15;
				}

				return;
			}

			// A column with no stored config gets auto-sizing again. Assigning ActualWidth first
			// and then NaN makes the value actually change, which forces the column to re-measure.
			if (double.IsNaN(column.Width))
			{
				column.Width = column.ActualWidth;
			}

			column.Width = double.NaN;
		}

		/// <summary>
		/// Format value.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="type">Value type.</param>
		/// <param name="columnConfig">Column config.</param>
		/// <returns>The converted value.</returns>
		private string Format(string value, Type type, ColumnConfig columnConfig)
		{
			if (string.IsNullOrWhiteSpace(value))
			{
				return value;
			}

			object converted = null;

			// The converter is given the value's string form. If it returns non-blank text, that
			// text wins over Format.
			if (columnConfig.Converter != null)
			{
				converted = columnConfig.Converter.Convert(value, typeof(string), null, CultureInfo.CurrentCulture);
			}

			string text = string.Empty;

			if (converted != null)
			{
				text = converted.ToString();
			}

			if (!string.IsNullOrWhiteSpace(text))
			{
				return text;
			}

			if (string.IsNullOrWhiteSpace(columnConfig.Format))
			{
				return value;
			}

			// Format is applied only to DateTime and double values, after parsing them back from
			// their string form. Any other type is returned unformatted.
			if (type.Equals(typeof(DateTime)))
			{
				value = ((DateTime)Convert.ChangeType(value, type)).ToString(columnConfig.Format);
			}
			else if (type == typeof(double))
			{
				value = ((double)Convert.ChangeType(value, type)).ToString(columnConfig.Format);
			}

			return value;
		}

		/// <summary>
		/// Measure text width.
		/// </summary>
		/// <param name="text">Text</param>
		/// <returns>Pixels width</returns>
		private int MeasureTextWidth(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
			{
				return 0;
			}

			string fontFamily = System.Windows.Documents.TextElement.GetFontFamily(this.GridViewControl).Source;
			float fontSize = (float)System.Windows.Documents.TextElement.GetFontSize(this.GridViewControl);

			// Measurement uses GDI+ text metrics with WPF's font family and size, so the pixel
			// width can differ a little from WPF rendering.
			var size = Forms.TextRenderer.MeasureText(text, new System.Drawing.Font(fontFamily, fontSize));

			return size.Width;
		}

		/// <summary>
		/// Updates de order of chart panels of columns
		/// </summary>
		private void UpdatesOrder()
		{
			if (this.Chart != null)
			{
				// The chart is frozen around the reorder. If ReorderColumns threw, Unfreeze would
				// still run, because exceptions there are logged and swallowed.
				this.Chart.Freeze();

				this.ReorderColumns(this.Chart.IndicatorsCollection, this.Chart.IsDailyChart);

				this.Chart.Unfreeze();
			}
		}

		/// <summary>
		/// Handles the PreviewKeyDown event of the TableValuesControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
		private void TableValuesControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (this.Chart == null)
			{
				return;
			}

			// PageUp and Right scroll one way, PageDown and Left the other. Marking the key
			// handled stops the ListView from also using it for its own navigation.
			if (e.Key == Key.PageUp || e.Key == Key.Right)
			{
				this.Chart.ScrollRightOrLeftCommand(true);
				e.Handled = true;
			}
			else
			if (e.Key == Key.PageDown || e.Key == Key.Left)
			{
				this.Chart.ScrollRightOrLeftCommand(false);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Updates colors of selected list items. 
		/// </summary>
		/// <param name="foreground">Foreground brush</param>
		/// <param name="background">Background brush</param>
		private void UpdateSelectedColors(Brush foreground, Brush background)
		{
			Color color;
			Brush selectedBackground = Brushes.Black;
			Brush selectedForeground = Brushes.White;
			Trigger value;

			SolidColorBrush backgroundBrush = background as SolidColorBrush;

			if (backgroundBrush != null)
			{
				color = backgroundBrush.Color;
			}
			else
			{
				color = Colors.Black;
			}

			// Relative luminance of the background on a 0–255 scale, with weights
			// 0.2126/0.7152/0.0722. A value at or below 119 counts as dark, so selection becomes
			// white with black text. For example, pure blue (0,0,255) gives about 18.4, which is
			// dark. A non-solid brush is treated as black and takes the same path.
			if (0.2126 * color.R + 0.7152 * color.G + 0.0722 * color.B <= 119)
			{
				selectedBackground = Brushes.White;
				selectedForeground = Brushes.Black;
			}

			// Without an existing item container style there is nothing to extend, so the
			// selection colours are computed but never applied.
			if (this.ListViewControl.ItemContainerStyle == null)
			{
				return;
			}

			// A style cannot be changed once it is in use, so a new style is built. It copies the
			// current setters and adds one IsSelected trigger. Only the setters are copied, so
			// triggers added by an earlier call are not carried over and each call leaves just one
			// selection trigger.
			Style containerStyle = new Style();

			foreach (var item in this.ListViewControl.ItemContainerStyle.Setters)
			{
				containerStyle.Setters.Add(item);
			}

			Setter foregroundSetter = new Setter(Control.ForegroundProperty, selectedForeground);
			Setter backgroundSetter = new Setter(Control.BackgroundProperty, selectedBackground);

			value = new Trigger();
			value.Property = ListBoxItem.IsSelectedProperty;
			value.Value = true;

			value.Setters.Add(foregroundSetter);
			value.Setters.Add(backgroundSetter);
			containerStyle.Triggers.Add(value);

			this.ListViewControl.ItemContainerStyle = containerStyle;
		}

		#endregion // Methods

		#region Initialization Methos

		/// <summary>
		/// Initializes de controls valores and behaviors.
		/// </summary>
		private void InitializeControls()
		{
			this.EnableBind();
		}

		#endregion // Initialization Methos

		#region Events subscribe and unsubscribe

		/// <summary>
		/// Handles the Loaded event of the GridViewColumnHeader control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
		private void GridViewColumnHeader_Loaded(object sender, RoutedEventArgs e)
		{
			var header = sender as GridViewColumnHeader;

			// PART_HeaderGripper is the resize thumb inside the header template. While the mouse
			// is over it or dragging it, the cursor is overridden to a horizontal resize cursor.
			var value = header.Template.FindName("PART_HeaderGripper", header) as Thumb;

			if (value is Thumb)
			{
				Thumb thumbHeader = value;
				thumbHeader.MouseMove += (source, mouseEvent) => this.SetResizeColumnState();
				thumbHeader.MouseLeave += (source, mouseEvent) => this.ResetResizeColumnState();

				thumbHeader.PreviewMouseLeftButtonDown += (source, mouseEvent) => this.SetResizeColumnState();
				thumbHeader.PreviewMouseLeftButtonUp += (source, mouseEvent) => this.ResetResizeColumnState();
			}

			// The SizeChanged handler is attached to one header only, the first one to load. Any
			// resize that reaches that header runs the width check over all columns.
			if (this.isLoaded)
			{
				return;
			}

			var parent = sender as GridViewColumnHeader;
			if (parent == null)
				return;

			parent.SizeChanged += (source, mouseEvent) => this.SizeChangedColumnState(source, mouseEvent);

			this.isLoaded = true;
		}

		/// <summary>
		/// Handles the SizeChanged event of the SizeChanged control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="SizeChangedEventArgs" /> instance containing the event data.</param>
		private void SizeChangedColumnState(object sender, SizeChangedEventArgs e)
		{
			foreach (var column in this.GridViewControl.Columns)
			{
				// Every column is kept at a minimum of 25 pixels. Listeners are then told so they
				// can store the new widths.
				if (column.ActualWidth < 25d)
				{
					column.Width = 25d;
				}
			}

			if (OnColumnSizeChanged != null) 
			{
				OnColumnSizeChanged(this, null);
			}
		}

		/// <summary>
		/// Sets the resize column state.
		/// </summary>
		private void SetResizeColumnState()
		{
			Mouse.OverrideCursor = System.Windows.Input.Cursors.SizeWE;
		}

		/// <summary>
		/// Resets the resize column state.
		/// </summary>
		private void ResetResizeColumnState()
		{
			Mouse.OverrideCursor = null;
		}

		#endregion // Events subscribe and unsubscribe

		/// <summary>
		/// Disables the bind.
		/// </summary>
		private void DisableBind()
		{
			// Binding.DoNothing as the source detaches the list from the collection while it
			// changes.
			this.ListViewControl.SetBinding(ItemsControl.ItemsSourceProperty, new Binding() { Source = Binding.DoNothing });
		}

		/// <summary>
		/// Enables the bind.
		/// </summary>
		private void EnableBind()
		{
			this.ListViewControl.SetBinding(ItemsControl.ItemsSourceProperty, new Binding() { Source = this.observableSortedValues });
		}
	}
}
