/*
 * Keeps a line study's two endpoints at a fixed ratio to a reference series: the main symbol's
 * close on the main panel, or the panel's main indicator on other panels. Update stores each
 * endpoint's ratio of price to series value at its timestamp. Deserialize restores the ratios and
 * rescales the endpoint prices to ratio times the current series value. Double.MinValue in a
 * factor means no ratio has been computed yet. Move and Resize do nothing. When Update finds an
 * invalid endpoint, a message is shown on the panel's dispatcher and the line's bar reference is
 * set to Normal.
 */
using System;
using System.Windows;

using JalvaDor.Extensions;
using JalvaDor.LineStudies;
using JalvaDor.PriceStyles;
using DataObjects = JalvaDor.Serialization.DataObjects;

namespace JalvaDor
{
  public class ProportionalPosition : BasePosition
  {
    private StockChartX Chart
    {
      get { return _lineStudy.Chart; }
    }

    private ChartPanel Panel
    {
      get { return _lineStudy.Panel; }
    }

    private double FactorY1
    {
      get { return _channel.FactorY1; }
      set { _channel.FactorY1 = value; }
    }

    private double FactorY2
    {
      get { return _channel.FactorY2; }
      set { _channel.FactorY2 = value; }
    }

    /// <summary>
    /// Both factors start at Double.MinValue, the marker for no stored ratio.
    /// </summary>
    private DataObjects.LineStudies.Channel.ProportionalFactors _channel = new DataObjects.LineStudies.Channel.ProportionalFactors { FactorY1 = Double.MinValue, FactorY2 = Double.MinValue };

    public ProportionalPosition(LineStudies.LineStudy lineStudy)
      : base(lineStudy)
    {
    }

    public override void Move()
    {
    }

    public override void Resize()
    {
    }

    public override DataObjects.LineStudy Serialize(DataObjects.LineStudy serialized = null)
    {
      DataObjects.BasePosition position = null;
      // Only targets that implement IPosition receive the factors; a null argument goes straight
      // to the base class.
      if (serialized as DataObjects.IPosition != null)
      {
        position = new DataObjects.ProportionalPosition();
        ((DataObjects.ProportionalPosition)position).FactorY1 = FactorY1;
        ((DataObjects.ProportionalPosition)position).FactorY2 = FactorY2;
        (serialized as DataObjects.IPosition).EnginePosition = position as DataObjects.ProportionalPosition;
      }

      return base.Serialize(serialized);
    }

    public override void Deserialize(DataObjects.LineStudy source)
    {
      // The factors are reset first, so values from earlier state cannot carry over when the
      // source holds none.
      FactorY1 = Double.MinValue;
      FactorY2 = Double.MinValue;

      if (source as DataObjects.IPosition != null)
      {
        DataObjects.BasePosition position = (source as DataObjects.IPosition).EnginePosition as DataObjects.ProportionalPosition;
        if (position is DataObjects.ProportionalPosition)
        {
          FactorY1 = ((DataObjects.ProportionalPosition)position).FactorY1;
          FactorY2 = ((DataObjects.ProportionalPosition)position).FactorY2;
        }

        // If the engine position was not proportional, both factors are still Double.MinValue
        // here, and SetProportionalLine changes neither point.
        SetProportionalLine();
      }

      // When no engine factors were found, a trend line source supplies its own proportional
      // factor fields instead.
      if (FactorY1 == Double.MinValue && FactorY2 == Double.MinValue)
      {
        if (source as DataObjects.TrendLine != null)
        {
          FactorY1 = (source as DataObjects.TrendLine).ProportionalFactorY1;
          FactorY2 = (source as DataObjects.TrendLine).ProportionalFactorY2;

          SetProportionalLine();
        }
      }
    }

    public override void Update()
    {
      CalculateProportionalFactor(true);
    }

    private void CalculateProportionalFactor(bool showMessage = false)
    {
      // Locked lines, and lines the chart updates rather than the user draws, moves or resizes,
      // keep their stored factors; a line just switched to proportional has none yet.
      if (_lineStudy.IsLocked && FactorY1 != Double.MinValue)
        return;

      if (_lineStudy.DrawAction == DrawWorFlow.Update && FactorY1 != Double.MinValue)
        return;

      // For example, a start price of 110 over a close of 100 stores FactorY1 = 1.1; if that close
      // later reads 120, SetProportionalLine moves the start price to 132.
      if (_lineStudy.StartPoint.IsValidPoint && _lineStudy.EndPoint.IsValidPoint)
      {
        FactorY1 = GetProportionalFactor(_lineStudy.StartPoint.XDateTime, _lineStudy.StartPoint.YPrice);
        FactorY2 = GetProportionalFactor(_lineStudy.EndPoint.XDateTime, _lineStudy.EndPoint.YPrice);
        return;
      }

      if (showMessage)
      {
        if (Chart.ShowUserNotification)
        {
          if (!_hasPendingMessage)
            Panel.Dispatcher.Invoke(new Action(ShowMessage), new object[0]);

          _hasPendingMessage = true;
        }
      }
    }

    private double GetProportionalFactor(DateTime xDateTime, double yPrice)
    {
      double selectedY = GetPriceBySeriesOHLC(xDateTime, yPrice, SeriesTypeOHLC.Close);
      // When no series value is found, selectedY is yPrice itself, so the factor is 1.
      return yPrice / selectedY;
    }

    private void SetProportionalLine()
    {
      if (FactorY1 != Double.MinValue)
        _lineStudy.StartPoint.YPrice = GetProportionalPoint(_lineStudy.StartPoint.XDateTime, _lineStudy.StartPoint.YPrice, FactorY1);

      if (FactorY2 != Double.MinValue)
        _lineStudy.EndPoint.YPrice = GetProportionalPoint(_lineStudy.EndPoint.XDateTime, _lineStudy.EndPoint.YPrice, FactorY2);
    }

    private double GetProportionalPoint(DateTime xDateTime, double yPrice, double factor)
    {
      double priceBySeries = GetPriceBySeriesOHLC(xDateTime, yPrice, SeriesTypeOHLC.Close);
      return priceBySeries * factor;
    }

    private double GetPriceBySeriesOHLC(DateTime xDateTime, double defaultYPrice, SeriesTypeOHLC seriesType)
    {
      double value;
      object series = null;
      // Off the main panel the main indicator is used, and seriesType plays no part.
      if (Panel.IsMain)
      {
        series = Chart.GetSeries(Chart.MainSymbol, seriesType);
      }
      else 
      {
        series = Panel.GetMainIndicator();
      }

      if (series is Series && ((Series)series).RecordCount > 0)
      {
        value = (series as Series).GetValueByTimeStamp(xDateTime, true);

        // If there is no value at the exact timestamp, the lookup is retried once with the chart's
        // approximate date.
        if (!Parse.IsValid(value))
        {
          xDateTime = Chart.GetAproximateDateTime(xDateTime);
          value = ((Series)series).GetValueByTimeStamp(xDateTime, true);
        }
      }
      else
      {
        // An empty or missing series returns the caller's price, so computed factors become 1 and
        // rescaled points keep their price.
        Logger.WriteEntry(new NullReferenceException("Chart doesn't containt this MainSymbol."));
        return defaultYPrice;
      }

      return ((Parse.IsValid(value)) ? value : defaultYPrice);
    }

    private void ShowMessage()
    {
      MessageBox.Show(string.Format(CultureResource.MSG_GAP_BAR_REFERENCE, CultureResource.BAR_REFERENCE_PROPORTIONAL),
        CultureResource.TITLE_GAP_BAR_REFERENCE);
      ((IPosition)_lineStudy).BarReference = BarReference.Normal;
      _hasPendingMessage = false;
    }
  }
}
