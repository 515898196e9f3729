/*
 * Holds the saved settings of one chart series, such as its name, panel and index, OHLC role,
 * colors kept as strings, stroke style, selection flags and visibility. Each property reads and
 * writes its own backing field with no checks. The constructor sets the visibility state to
 * Unknown, and Clone returns a shallow copy.
 */
using System;
using System.Windows.Media;
using JalvaDor.Indicators;
using JalvaDor.Serialization.DataObjects;
using Color = System.Windows.Media.Color;

namespace JalvaDor.Serialization.DataObjects
{
	[Serializable]
	public class Serie : ICloneable
	{
      private string name;
      private SeriesTypeOHLC ohlcType;
      private int panelIndex;
      private SeriesTypeEnum seriesType;
      /// <summary>
      /// Up, down and stroke colors are kept as plain strings, not brushes, and no format is
      /// checked when they are set.
      /// </summary>
      private string upColor;
      private string downColor;
      private string fullName;
      /// <summary>
      /// No range is enforced, so any double, including negatives, is stored as given.
      /// </summary>
      private double opacity;
      private bool isSelectable;
      private bool isSelected;
      private int seriesIndex;
      private bool canShareScale;
      private string strokeColor;
      private LinePattern strokePattern;
      private double strokeThickness;
      /// <summary>
      /// Backs the obsolete IsVisible only; this class never syncs it with seriesVisibilityState,
      /// so the two can disagree.
      /// </summary>
      private bool visible;
      private SeriesVisibility seriesVisibilityState;

      public string Name
	  {
		 get { return name; }
		 set { name = value; }
	  }

      public SeriesTypeOHLC OHLCType
      {
         get { return ohlcType; }
         set { ohlcType = value; }
      }

	  public int PanelIndex
	  {
		 get { return panelIndex; }
		 set { panelIndex = value; }
	  }

      public SeriesTypeEnum SeriesType
      {
         get { return seriesType; }
         set { seriesType = value; }
      }

	  public string DownColor
	  {
		 get { return downColor; }
		 set { downColor = value; }
	  }
	  public string FullName
	  {
		 get { return fullName; }
		 set { fullName = value; }
	  }
	  public double Opacity
	  {
		 get { return opacity; }
		 set { opacity = value; }
	  }

      public bool IsSelectable
      {
         get { return isSelectable; }
         set { isSelectable = value; }
      }

      public bool IsSelected
      {
         get { return isSelected; }
         set { isSelected = value; }
      }

	  public int SeriesIndex
	  {
		 get { return seriesIndex; }
		 set { seriesIndex = value; }
	  }

      public bool CanShareScale
      {
         get { return canShareScale; }
         set { canShareScale = value; }
      }

	  public string StrokeColor
	  {
		 get { return strokeColor; }
		 set { strokeColor = value; }
	  }
      public LinePattern StrokePattern
	  {
		 get { return strokePattern; }
		 set { strokePattern = value; }
	  }
      public double StrokeThickness
	  {
		 get { return strokeThickness; }
		 set { strokeThickness = value; }
	  }
	  public string UpColor
	  {
		 get { return upColor; }
		 set { upColor = value; }
	  }

      /// <summary>
      /// Callers that still use this property get a compiler warning, but the value is still stored
      /// and copied like any other field.
      /// </summary>
      [Obsolete("Compatibilidade com versões anteriores a 6.2.0.0")]
      public bool IsVisible
      {
         get { return visible; }
         set { visible = value; }
      }

      public SeriesVisibility SeriesVisibilityState
      {
         get { return seriesVisibilityState; }
         set { seriesVisibilityState = value; }
      }

      /// <summary>
      /// Sets Unknown explicitly instead of relying on the enum's default value, so a visibility
      /// state that was never assigned can be told apart.
      /// </summary>
      public Serie()
      {
         SeriesVisibilityState = SeriesVisibility.Unknown;
      }
      /// <summary>
      /// Shallow copy: each field is copied as is, so any reference-type field is shared with the
      /// original, while strings and value types behave as independent copies.
      /// </summary>
      public object Clone()
      {
         return MemberwiseClone();
      }
   }
}
