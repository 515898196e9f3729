/*
 * Describes a chart's bar period as a PeriodType plus a numeric Interval and renders it as short
 * text. Setting Periodicity asks PeriodHelper for an interval and keeps it only when it is
 * positive, so Interval follows the period type unless it is set afterwards. Daily and Empty are
 * shared instances created lazily on first read.
 */
namespace JalvaDor
{
  using System;

  public class ChartPeriodInfo : ICloneable
  {
    private PeriodType _periodicity = PeriodType.Undefined;

    static ChartPeriodInfo _empty;
    static ChartPeriodInfo _daily;

    public static ChartPeriodInfo Daily
    {
      get
      {
        return (_daily ?? (_daily = new ChartPeriodInfo(PeriodType.Daily)));
      }
    }

    /// <summary>
    /// Built with the parameterless constructor, so its Periodicity is OneMinute rather than
    /// Undefined.
    /// </summary>
    public static ChartPeriodInfo Empty
    {
      get
      {
        return (_empty ?? (_empty = new ChartPeriodInfo()));
      }
    }

    public int Interval { get; set; }

    public PeriodType Periodicity
    {
      get
      {
        return _periodicity;
      }
      set
      {
        _periodicity = value;
        TranslatePeriodType(_periodicity);
      }
    }

    public ChartPeriodInfo()
    {
      Periodicity = PeriodType.OneMinute;
    }

    public ChartPeriodInfo(PeriodType periodicity)
    {
      Periodicity = periodicity;
    }

    public ChartPeriodInfo(PeriodType periodicity, int interval)
    {
      Periodicity = periodicity;
      Interval = interval;

      // Setting Periodicity above already filled Interval, and the explicit interval then
      // overwrote it; an interval of zero restores the value from PeriodHelper when that is
      // positive, otherwise Interval stays zero.
      if (Interval == 0)
      {
        TranslatePeriodType(periodicity);
      }
    }

    public object Clone()
    {
      return new ChartPeriodInfo(Periodicity, Interval);
    }

    public string GetShortDescription()
    {
      var periodicity = _periodicity;

      if (periodicity == PeriodType.Undefined)
      {
        return string.Empty;
      }

      switch (periodicity)
      {
        case PeriodType.Daily:
          return "D";
        case PeriodType.Weekly:
          return "W";
        case PeriodType.Monthly:
          return "M";
        // Any other period type with a positive interval, e.g. 5, gives "5M"; zero or a negative
        // interval gives an empty string.
        default:
          if (Interval > 0)
          {
            return string.Format("{0}M", Interval);
          }

          return string.Empty;
      }
    }

    /// <summary>
    /// Unlike GetShortDescription, period types without a letter return the bare interval number,
    /// so an interval of 0 yields "0".
    /// </summary>
    public override string ToString()
    {
      var interval = Interval.ToString();

      switch (_periodicity)
      {
        case PeriodType.Daily:
          interval = "D";
          break;

        case PeriodType.Weekly:
          interval = "W";
          break;

        case PeriodType.Monthly:
          interval = "M";
          break;

        case PeriodType.Undefined:
          interval = string.Empty;
          break;
      }

      return interval;
    }

    void TranslatePeriodType(PeriodType periodicity)
    {
      var interval = PeriodHelper.GetInterval(periodicity);

      if (interval > 0)
      {
        Interval = interval;
      }
    }
  }
}
