/*
 * Models one Fibonacci level: a ratio (Percentage), whether it is drawn (Active), an IsEnabled
 * flag, a dash style and an optional caption. The Active setter reads Percentage, so every
 * constructor sets Percentage before Active. Levels sort by ratio through CompareTo and are
 * duplicated through Clone.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using JalvaDor.LineStudies;

namespace JalvaDor.PaintObjects
{
	[XmlRoot(Namespace = "Paint.FibonacciLine")]
	public class FibonacciLine : GeometryLine, IComparable<FibonacciLine>, ICloneable<FibonacciLine>
	{
		private bool _enabled;

		struct LineStyle
		{
			internal DashStyle DashStyle;
		}

		private LineStyle _lineStyle;

		public double Percentage { get; set; }

		public bool IsEnabled { get { return _enabled; } set { _enabled = value; } }

		public bool Active
		{
			get { return _active; }
			set
			{
				// A ratio of exactly 0.0 or 1.0 ends up active with IsEnabled false, whatever
				// value is passed; any other ratio takes the value and sets IsEnabled true. For
				// example, new FibonacciLine(1.000, false) is still active.
				if (Percentage == 0.0 || Percentage == 1.0)
				{
					_active = true;
					IsEnabled = false;
				}
				else
				{
					_active = value;
					IsEnabled = true;
				}

				OnPropertyChanged("Active");
			}
		}

		public DashStyle DashStyle { get { return _lineStyle.DashStyle; } set { _lineStyle.DashStyle = value; OnPropertyChanged("DashStyle"); } }

		public string PercentageText
		{
			get
			{
				// Always three decimals: 0.618 gives "0.618" and 1 gives "1.000". The decimal
				// separator follows the current culture.
				return Percentage.ToString("0.000");
			}

		}

		//Default C-tor needed for serialization;
		public FibonacciLine()
		{
			_lineStyle.DashStyle = DashStyles.Solid;
			Position = new Point();
			Percentage = 0.000;
			Price = 0;
			// Percentage is 0 at this point, so this still leaves the line active.
			Active = false;
			DashStyle = DashStyles.Solid;
		}

		public FibonacciLine(double percentage, bool active)
		{
			_lineStyle.DashStyle = DashStyles.Solid;
			Percentage = percentage;
			Price = 0;
			Active = active;
			DashStyle = DashStyles.Solid;
		}

		public FibonacciLine(double percentage, bool active, string label)
			: this(percentage, active)
		{
			Label = label;
		}

		/// <summary>
		/// The level's own caption, where it has one.
		/// </summary>
		public string Label { get; set; }

		public FibonacciLine(double percentage, bool active, DashStyle dashStyle)
		{
			_lineStyle.DashStyle = DashStyles.Solid;
			Percentage = percentage;
			Price = 0;
			Active = active;
			DashStyle = dashStyle;
		}

		public int CompareTo(FibonacciLine other)
		{
			// Orders by ratio only, so two levels with equal ratios compare as 0.
			return Percentage.CompareTo(other.Percentage);
		}

		public FibonacciLine Clone()
		{
			// Shallow copy: the DashStyle object and Label string are shared with the source line.
			return (FibonacciLine)MemberwiseClone();
		}
	}
}
