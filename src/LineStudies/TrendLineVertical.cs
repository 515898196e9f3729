/*
 * Defines a vertical line study that stores where its price label and date label sit and whether
 * each is shown, and carries these four values through the serialization data object. Serialize
 * fills a new vertical data object and hands it to the base class for the common fields.
 * Deserialize and ApplyDefault let the base class run first, then copy the four values back only
 * when the data object is of the vertical type. ApplySettings binds both positions to the drawn
 * shape before the base settings are applied.
 */
using System.Windows.Shapes;

using JalvaDor.PaintObjects;
using DataObjects = JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
  public class TrendLineVertical : SinglePointBase<LineVertical, DataObjects.TrendLineVertical>
  {
    public const string CrossDatePositionProperty = "CrossDatePosition";
    public const string VerticalPricePositionProperty = "VerticalPricePosition";

    private CrossPosition _crossDatePosition;
    public CrossPosition CrossDatePosition
    {
      get { return _crossDatePosition; }
      set 
      { 
        _crossDatePosition = value; 
        OnPropertyChanged(CrossDatePositionProperty); 
      }
    }

    public VerticalPosition VerticalPricePosition
    {
      get { return _vertical.VerticalPosition; }
      set
      {
        _vertical.VerticalPosition = value;
        OnPropertyChanged(VerticalPricePositionProperty);
      }
    }

    /// <summary>
    /// Field initializers run before the base constructor, so this holder exists before any code in
    /// the constructor chain can read or write VerticalPricePosition.
    /// </summary>
    private IntervalSelection.VerticalPositionHolder _vertical = new IntervalSelection.VerticalPositionHolder();

    public TrendLineVertical(string key, ChartPanel chartPanel)
      : base(key, chartPanel)
    {
      _studyType = StudyType.TrendLineVertical;
    }

    public override DataObjects.LineStudy Serialize(DataObjects.LineStudy serialized)
    {
      // The incoming serialized argument is not used; a fresh vertical data object is filled, and
      // the base class completes it.
      DataObjects.TrendLineVertical item = new DataObjects.TrendLineVertical();
      item.TextVisible = PriceVisible;
      item.VerticalPosition = VerticalPricePosition;
      item.DateVisible = DateVisible;
      item.CrossDatePosition = CrossDatePosition;

      return base.Serialize(item);
    }

    public override void Deserialize(DataObjects.LineStudy source)
    {
      // The base class restores the common fields first, so the type-specific values set below
      // come last.
      base.Deserialize(source);

      DataObjects.TrendLineVertical item = source as DataObjects.TrendLineVertical;
      // A source of any other type leaves all four label settings unchanged.
      if (item is DataObjects.TrendLineVertical)
      {
        PriceVisible = item.TextVisible;
        VerticalPricePosition = item.VerticalPosition;

        DateVisible = item.DateVisible;
        CrossDatePosition = item.CrossDatePosition;
      }
    }

    public override DataObjects.LineStudy ApplyDefault()
    {
      DataObjects.TrendLineVertical item = base.ApplyDefault() as DataObjects.TrendLineVertical;
      if (item is DataObjects.TrendLineVertical)
      {
        PriceVisible = item.TextVisible;
        VerticalPricePosition = item.VerticalPosition;

        DateVisible = item.DateVisible;
        CrossDatePosition = item.CrossDatePosition;
      }

      return item;
    }

    protected override void ApplySettings(Shape shape)
    {
      // Both bindings are added before base.ApplySettings, so they are in place when the base
      // class applies its own settings to the shape.
      AddBindingSameName(ShapeElement, LineVertical.VerticalPricePositionProperty);
      AddBindingSameName(ShapeElement, LineVertical.CrossDatePositionProperty);

      base.ApplySettings(shape);
    }
  }
}
