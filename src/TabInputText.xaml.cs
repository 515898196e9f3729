using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using JalvaDor.Serialization.DataObjects;
using JalvaDor.LineStudies;
using JalvaDor.Factory;

namespace JalvaDor
{
	/// <summary>
	/// Interaction logic for TabInputText.xaml
	/// </summary>
	public partial class TabInputText : UserControl,
		IChartEditableObject,
		IUserControlDefault
	{
		public JalvaDor.LineStudies.InputText Current
		{
			get { return this.DataContext as JalvaDor.LineStudies.InputText; }
		}

		#region IConfigObject Members

		private StockChartX chart;
		public StockChartX Chart
		{
			get { return chart; }
			set { chart = value; }
		}

		#endregion

		public TabInputText()
		{
			InitializeComponent();
			// Every Utils read and commit in this control goes through this group, built from the
			// panel's own bindings.
			this.BindingGroup = this.PanelInputText.SelfBindingGroup();
		}

		#region IConfigObject Members

		public void HelpEdit()
		{

		}

		public void InitEdit(StockChartX chart)
		{
			this.Chart = chart;
		}

		public void BeginEdit()
		{

		}

		public void EndEdit()
		{
            Utils.AcceptChanges(this.BindingGroup);
            RemoveInputTextInvalid();
		}

		public void ApplyEdit()
		{
            Utils.AcceptChanges(this.BindingGroup);
            RemoveInputTextInvalid();
		}

		public void CancelEdit()
		{
            // The rollback runs first, so the removal check sees the restored text rather than the
            // edited one.
            Utils.RollbackChanges(this.BindingGroup);
            RemoveInputTextInvalid();
		}

		/// <summary>
		/// Each property takes the value pending in its named control and keeps the object's
		/// current value as the fallback. Any object that is not an InputText comes back unchanged.
		/// </summary>
		public JalvaDor.Serialization.DataObjects.LineStudy DefineDefault(JalvaDor.Serialization.DataObjects.LineStudy defaultObject)
		{
			var lineStudied = defaultObject as JalvaDor.Serialization.DataObjects.InputText;
			if (lineStudied != null)
			{
				//Font Name
				lineStudied.FontFamily = TryGetFontFamilyText(lineStudied.FontFamily);
				lineStudied.Size = Parse.ToInt32(Utils.GetTargetValue<string>(this.BindingGroup, "txbFontSize", lineStudied.Size.ToString()));
				//Text Color
				lineStudied.ForeColor = TryGetTextColor(lineStudied.ForeColor);
				//Bold
				lineStudied.IsBold = Utils.GetTargetValue<bool>(this.BindingGroup, "chkBold", lineStudied.IsBold);
				//Italic
				lineStudied.IsItalic = Utils.GetTargetValue<bool>(this.BindingGroup, "chkItalic", lineStudied.IsItalic);
				//Underline
				lineStudied.IsUnderline = Utils.GetTargetValue<bool>(this.BindingGroup, "chkUnderline", lineStudied.IsUnderline);
				//Relevant Bar
				lineStudied.BarReference = Utils.GetTargetEnumValue<BarReference>(this.BindingGroup, "cbxBarReference", lineStudied.BarReference);
				//Is Customized
				lineStudied.IsCustomizedColor = Utils.GetTargetValue<bool>(this.BindingGroup, "chkEnabledColorScheme", lineStudied.IsCustomizedColor);
			}
			return defaultObject;
		}

		#endregion

		public void Dispose()
		{
			this.chart = null;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			this.txtInput.Focus();
		}

		private void RemoveInputTextInvalid()
		{
			// Runs after every accept or rollback, so a study whose text is still null or empty is
			// taken off the chart whichever way editing ends.
			if (string.IsNullOrEmpty(Current.Text))
			{
				Current.RemoveLineStudy();
			}
		}

		private string TryGetFontFamilyText(string defaultFontFamily)
		{
			// If the stored name gives no FontFamily, the stored name is kept as it is and the
			// combo box is not read.
			object fontFamilyText = FontFamilyFactory.TryCreate(defaultFontFamily, new FontFamily("Microsoft's Sans Serif"));
			if (fontFamilyText == null)
			{
				return defaultFontFamily;
			}
			fontFamilyText = Utils.GetTargetValue<FontFamily>(BindingGroup, "cbxFontFamily", fontFamilyText as FontFamily);
			// The family's Source name is stored, so the default keeps a string rather than a
			// FontFamily.
			return fontFamilyText is FontFamily ? (fontFamilyText as FontFamily).Source : defaultFontFamily;
		}

		private string TryGetTextColor(string defaultTextColor)
		{
			object foreColorText = BrushFactory.TryCreate(defaultTextColor);
			foreColorText = Utils.GetTargetValue<Brush>(BindingGroup, "colorPalette", foreColorText as Brush);
			return foreColorText is Brush ? (foreColorText as Brush).ToString() : defaultTextColor;
		}

		private void EnabledColorSchemeClick(object sender, RoutedEventArgs e)
		{
			var enabledColorScheme = sender as CheckBox;
			if (enabledColorScheme != null)
			{
				var isChecked = enabledColorScheme.IsChecked;
				// Only an explicit uncheck resets the palette; a null state leaves the color as it
				// is.
				if (isChecked.HasValue && !isChecked.Value)
				{
					colorPalette.SelectedColor = "Black".ToColor();
				}
			}
		}

        private void IsTextValid(object sender, RoutedEventArgs e)
        {
            // IsLoaded keeps the warning from showing while the control is still loading.
            if (this.IsLoaded && string.IsNullOrEmpty(txtInput.Text))
            {
                MessageBox.Show(CultureResource.MSG_TEXT_VALID, CultureResource.MSG_TITLE_TEXT_VALID);
            }
        }
	}
}
