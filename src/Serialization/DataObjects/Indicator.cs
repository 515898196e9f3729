/*
 * Serializable data objects that hold the saved settings of one chart indicator: its name, type,
 * panel and series placement, colors, stroke style, visibility and a list of key/value parameters.
 * Indicator owns that parameter list, and its Clone builds a new list of new IndicatorParameter
 * objects, so a copy can be edited without touching the original.
 */
using System;
using System.Collections.Generic;

namespace JalvaDor.Serialization.DataObjects
{
	[Serializable]
	public class Indicator : ICloneable
	{
		private string m_ConfigVersion;
		/// <summary>
		/// Created empty by the constructor; the setter accepts any list, including null, and Clone
		/// walks whatever is stored here.
		/// </summary>
		private List<IndicatorParameter> m_Parameters;
		private string m_Name;
		private IndicatorType m_Type;
		private int m_PanelIndex;
		private string m_DownColor;
		private bool m_CanForceLinearChart;
		private bool m_CanForceOscilatorPaint;
		private string m_FullName;
		private SeriesTypeOHLC m_OHLCType;
		private int m_SeriesIndex;
		private SeriesTypeEnum m_SeriesType;
		private bool m_CanShareScale;
		private string m_StrokeColor;
		private LinePattern m_StrokePattern;
		private double m_StrokeThickness;
		private string m_UpColor;
		private bool m_IsVisible;
		private SeriesVisibility m_SeriesVisibilityState;


		public string ConfigVersion
		{
			get
			{
				return m_ConfigVersion;
			}
			set
			{
				m_ConfigVersion = value;
			}
		}

		public List<IndicatorParameter> Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
			}
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public IndicatorType Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}

		public int PanelIndex
		{
			get
			{
				return m_PanelIndex;
			}
			set
			{
				m_PanelIndex = value;
			}
		}

		public string DownColor
		{
			get
			{
				return m_DownColor;
			}
			set
			{
				m_DownColor = value;
			}
		}

		public bool CanForceLinearChart
		{
			get
			{
				return m_CanForceLinearChart;
			}
			set
			{
				m_CanForceLinearChart = value;
			}
		}

		public bool CanForceOscilatorPaint
		{
			get
			{
				return m_CanForceOscilatorPaint;
			}
			set
			{
				m_CanForceOscilatorPaint = value;
			}
		}

		public string FullName
		{
			get
			{
				return m_FullName;
			}
			set
			{
				m_FullName = value;
			}
		}

		public SeriesTypeOHLC OHLCType
		{
			get
			{
				return m_OHLCType;
			}
			set
			{
				m_OHLCType = value;
			}
		}

		public int SeriesIndex
		{
			get
			{
				return m_SeriesIndex;
			}
			set
			{
				m_SeriesIndex = value;
			}
		}

		public SeriesTypeEnum SeriesType
		{
			get
			{
				return m_SeriesType;
			}
			set
			{
				m_SeriesType = value;
			}
		}

		public bool CanShareScale
		{
			get
			{
				return m_CanShareScale;
			}
			set
			{
				m_CanShareScale = value;
			}
		}

		public string StrokeColor
		{
			get
			{
				return m_StrokeColor;
			}
			set
			{
				m_StrokeColor = value;
			}
		}

		public LinePattern StrokePattern
		{
			get
			{
				return m_StrokePattern;
			}
			set
			{
				m_StrokePattern = value;
			}
		}

		public double StrokeThickness
		{
			get
			{
				return m_StrokeThickness;
			}
			set
			{
				m_StrokeThickness = value;
			}
		}

		public string UpColor
		{
			get
			{
				return m_UpColor;
			}
			set
			{
				m_UpColor = value;
			}
		}

        /// <summary>
        /// Marked obsolete, so code that uses it gets a compiler warning; the value is still stored
        /// and copied by Clone like any other field.
        /// </summary>
        [Obsolete("Compatibilidade com versões anteriores a 6.2.0.0")]
		public bool IsVisible
		{
			get
			{
				return m_IsVisible;
			}
			set
			{
				m_IsVisible = value;
			}
		}

		public SeriesVisibility SeriesVisibilityState
		{
			get
			{
				return m_SeriesVisibilityState;
			}
			set
			{
				m_SeriesVisibilityState = value;
			}
		}

		/// <summary>
		/// Only the parameter list and visibility state are set here; strings stay null, numbers
		/// zero and flags false until assigned.
		/// </summary>
		public Indicator()
		{
			Parameters = new List<IndicatorParameter>();
			SeriesVisibilityState = SeriesVisibility.Unknown;
		}

		/// <summary>
		/// MemberwiseClone copies every field first, then the parameter list is swapped for a deep
		/// copy.
		/// </summary>
		public object Clone()
		{
			var ind = (Indicator)MemberwiseClone();
			// MemberwiseClone copied only the reference to the list, so without a fresh one both
			// indicators would add to and remove from the same parameters.
			ind.Parameters = new List<IndicatorParameter>();

			// Example: an original with two parameters gives a clone with two new parameter
			// objects, and adding a third to the clone leaves the original at two; if Parameters
			// is null here, this loop throws NullReferenceException.
			foreach (var para in this.Parameters)
				ind.Parameters.Add(new IndicatorParameter(para.Key, para.Value));

			return ind;
		}
	}


	/// <summary>
	/// One indicator setting, as a ParameterType key with a string value; nothing here keeps keys
	/// unique within an Indicator's list.
	/// </summary>
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Key = {Key} Value = {Value}")]
	public class IndicatorParameter : ICloneable
	{
		private ParameterType m_Key;

		public ParameterType Key
		{
			get
			{
				return m_Key;
			}
			set
			{
				m_Key = value;
			}
		}

		private string m_Value;

		public string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

		public IndicatorParameter()
		{

		}

		public IndicatorParameter(ParameterType key, string value)
		{
			Key = key;
			Value = value;
		}

		/// <summary>
		/// Copies Key and Value field by field; Indicator.Clone builds its copies with the
		/// two-argument constructor instead.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone() as IndicatorParameter;
		}
	}
}
