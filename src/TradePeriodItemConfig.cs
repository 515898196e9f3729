/*
 * Holds one trading-period entry for a bindable list: an id, a description, an enabled flag, start
 * and end times and a checked flag, with most setters raising PropertyChanged. Only the checked
 * flag lives in the TradeState struct, so it alone takes part in the IEditableObject transaction:
 * BeginEdit snapshots it, CancelEdit restores the snapshot and EndEdit commits it. HasChanges
 * records whether the checked flag changed since the last BeginEdit, CancelEdit or EndEdit, and a
 * committed change clears IsDefault.
 */
namespace JalvaDor
{
  using System;
  using System.ComponentModel;
  using System.Diagnostics;

  [DebuggerDisplay("{Id} - {Description}")]
  public class TradePeriodItemConfig : INotifyPropertyChanged, IEditableObject
  {
    private const string DescriptionProperty = "Description";
    private const string IdProperty = "Id";
    private const string IsCheckedProperty = "IsChecked";
    private const string IsEnabledProperty = "IsEnabled";
    private const string StartPeriodProperty = "StartPeriod";
    private const string EndPeriodProperty = "EndPeriod";

    private string _id = string.Empty;
    private string _description = string.Empty;
    private bool _isEnabled = true;
    private DateTime _startPeriod = DateTime.MinValue;
    private DateTime _endPeriod = DateTime.MinValue;
    private bool _hasChanges;

    private string _timePeriodFormatted;
    private bool _isDefault;

    /// <summary>
    /// Snapshot of CurrentData taken at BeginEdit and EndEdit; CancelEdit copies it back.
    /// </summary>
    private TradeState CopyData;

    private TradeState CurrentData = default(TradeState);

    public string Description
    {
      get => _description;
      set
      {
        _description = value;
        OnPropertyChanged(nameof(Description));
      }
    }

    public string Id
    {
      get => _id;
      set
      {
        _id = value;
        OnPropertyChanged(nameof(Id));
      }
    }

    public bool IsChecked
    {
      get => CurrentData.IsChecked;
      set
      {
        // A real change marks HasChanges and notifies; assigning the current value notifies only
        // if a change is already pending, otherwise it returns without an event.
        if (CurrentData.IsChecked != value)
        {
          CurrentData.IsChecked = value;
          HasChanges = true;
        }
        else if (!HasChanges)
        {
          return;
        }

        OnPropertyChanged(nameof(IsChecked));
      }
    }

    public bool IsEnabled
    {
      get => _isEnabled;
      set
      {
        _isEnabled = value;
        OnPropertyChanged(nameof(IsEnabled));
      }
    }

    public bool IsDefault
    {
      get => _isDefault;
      set => _isDefault = value;
    }

    public DateTime StartPeriod
    {
      get => _startPeriod;
      set
      {
        _startPeriod = value;
        OnPropertyChanged(nameof(StartPeriod));
      }
    }

    public DateTime EndPeriod
    {
      get => _endPeriod;
      set
      {
        _endPeriod = value;
        OnPropertyChanged(nameof(EndPeriod));
      }
    }

    public string TimePeriodFormatted
    {
      get
      {
        // Built once on first read and cached, so later changes to StartPeriod or EndPeriod do not
        // alter it; 09:30 and 16:00 give "09:30-16:00".
        if (_timePeriodFormatted == null)
        {
          _timePeriodFormatted = string.Format("{0}-{1}", StartPeriod.ToString("HH:mm"),
            EndPeriod.ToString("HH:mm"));
        }

        return _timePeriodFormatted;
      }
    }

    public bool HasChanges { get => _hasChanges; set => _hasChanges = value; }

    public event PropertyChangedEventHandler PropertyChanged;

    public TradePeriodItemConfig()
    {
      _id = "0";
      _description = string.Empty;
      // Fields are set directly, so construction raises no PropertyChanged.
      CurrentData.IsChecked = true;
      _startPeriod = DateTime.MinValue;
      _endPeriod = DateTime.MinValue;
    }

    public TradePeriodItemConfig(string id, string description, bool isChecked, DateTime startPeriod,
      DateTime endPeriod)
    {
      _id = id;
      _description = description;
      CurrentData.IsChecked = isChecked;
      _startPeriod = startPeriod;
      _endPeriod = endPeriod;
    }

    /// <summary>
    /// HasChanges and the edit snapshot are not carried over; the copy starts with HasChanges
    /// false.
    /// </summary>
    public TradePeriodItemConfig Clone()
    {
      var tPITCClone =
        new TradePeriodItemConfig(Id, Description, IsChecked, StartPeriod, EndPeriod);

      tPITCClone.IsEnabled = IsEnabled;
      tPITCClone.IsDefault = IsDefault;

      return tPITCClone;
    }

    public void BeginEdit()
    {
      CopyData = CurrentData.Clone();
      HasChanges = false;
    }

    public void CancelEdit()
    {
      // Without an earlier BeginEdit or EndEdit, CopyData is the default struct and IsChecked
      // becomes false. The HasChanges notification fires before the flag is cleared.
      CurrentData = CopyData.Clone();
      OnPropertyChanged("HasChanges");

      HasChanges = false;
    }

    public void EndEdit()
    {
      CopyData = CurrentData.Clone();

      // Only a changed checked flag clears IsDefault; edits to other properties never set
      // HasChanges.
      if (HasChanges)
      {
        IsDefault = false;
      }

      HasChanges = false;
    }

    private void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A struct, so Clone returning this hands back an independent copy.
    /// </summary>
    private struct TradeState
    {
      internal bool IsChecked;

      public TradeState Clone()
      {
        return this;
      }
    }
  }
}
