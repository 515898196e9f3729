namespace JalvaDor
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using JalvaDor.LineStudies;
	using JalvaDor.Serialization.DataObjects;
	
	/// <summary>
	/// The symbol drawing's page; its view is TabInputSymbol.xaml.
	/// </summary>
	public partial class TabInputSymbol : System.Windows.Controls.UserControl, IChartEditableObject, System.ComponentModel.IEditableObject, System.IDisposable, JalvaDor.IUserControlDefault
	{
		private StockChartX _chart;
		
		public JalvaDor.LineStudies.InputSymbol Current
		{
			get
			{
				return this.DataContext as JalvaDor.LineStudies.InputSymbol;
			}
		}
		
		public StockChartX Chart
		{
			get
			{
				return this._chart;
			}
			set
			{
				this._chart = value;
			}
		}
		
		public TabInputSymbol()
		{
			this.InitializeComponent();
			this.BindingGroup = this.PanelInputSymbol.BindingGroup;
		}
		
		public void HelpEdit()
		{
		}
		
		public void InitEdit(JalvaDor.StockChartX chart)
		{
			this.Chart = chart;
		}
		
		public void BeginEdit()
		{
		}
		
		public void EndEdit()
		{
			Utils.AcceptChanges(this.BindingGroup);
		}
		
		public void ApplyEdit()
		{
			Utils.AcceptChanges(this.BindingGroup);
		}
		
		public void CancelEdit()
		{
			Utils.RollbackChanges(this.BindingGroup);
		}
		
		public JalvaDor.Serialization.DataObjects.LineStudy DefineDefault(JalvaDor.Serialization.DataObjects.LineStudy defaultObject)
		{
            var inputSymbol = defaultObject as JalvaDor.Serialization.DataObjects.InputSymbol;
            if (inputSymbol != null)
            {
                inputSymbol.Text = Base64.Encode(Utils.GetTargetValue<string>(this.BindingGroup, "txtInputText", Convert.ToString((object)inputSymbol.Text)));
                inputSymbol.FontFamily = this.DefineFont(inputSymbol.FontFamily);
                inputSymbol.Size = Parse.ToInt32(Utils.GetTargetValue<string>(this.BindingGroup, "txtInputTextSize", inputSymbol.Size.ToString()));
                inputSymbol.ForeColor = this.DefineColor(inputSymbol.ForeColor);
                inputSymbol.BarReference = Utils.GetTargetEnumValue<BarReference>(this.BindingGroup, "comboBarRefrenceInput", inputSymbol.BarReference);
                inputSymbol.IsCustomizedColor = Utils.GetTargetValue<bool>(this.BindingGroup, "chkEnabledColorScheme", inputSymbol.IsCustomizedColor);
            }
            
            return defaultObject;
		}
		
		public void Dispose()
		{
			this.Chart = null;
		}
		
		private string DefineFont(string defaultFontFamily)
		{
			object fontFamily = JalvaDor.Factory.FontFamilyFactory.TryCreate(defaultFontFamily, new System.Windows.Media.FontFamily("Microsoft Sans Serif"));
			if ((fontFamily is System.Windows.Media.FontFamily))
			{
				fontFamily = Utils.GetTargetValue<System.Windows.Media.FontFamily>(this.BindingGroup, "comboInputFontFamily", fontFamily as System.Windows.Media.FontFamily);
				if ((fontFamily is System.Windows.Media.FontFamily))
				{
					return (fontFamily as System.Windows.Media.FontFamily).FontFamilyToFontName();
				}
			}
			return defaultFontFamily;
		}
		
		private string DefineColor(string defaultTextColor)
		{
			object textColor = JalvaDor.Factory.BrushFactory.TryCreate(defaultTextColor);
			textColor = Utils.GetTargetValue<System.Windows.Media.Brush>(this.BindingGroup, "colorPalette", textColor as System.Windows.Media.Brush);
			if ((textColor is System.Windows.Media.Brush))
			{
				return Convert.ToString(textColor);
			}
			return defaultTextColor;
		}
		
		private void EnabledColorSchemeClick(System.Object sender, RoutedEventArgs e)
		{
			var checkBox = sender as System.Windows.Controls.CheckBox;
			if (checkBox != null)
			{
				System.Nullable<bool> isChecked = checkBox.IsChecked;
				if (isChecked == false)
				{
					this.colorPalette.SelectedColor = System.Windows.Media.Colors.Black;
				}
			}
		}
		
		private static bool IsTextNumeric(string str)
		{
			return System.Text.RegularExpressions.Regex.IsMatch(str, "[^0-9]");
		}
		
		private void NumericOnly(System.Object sender, System.Windows.Input.TextCompositionEventArgs e)
		{
			e.Handled = TabInputSymbol.IsTextNumeric(e.Text);
		}
	}
}
