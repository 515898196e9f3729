/*
 * Carries the chart's main symbol and, when the chart's formula setting is on, combines its prices
 * with a second instrument's prices through an IFormula before they reach the chart. The
 * constructor copies the chart's formula config, builds the second-instrument symbol, and hooks
 * series-manager bar events and chart property changes. Destroy unhooks the chart and
 * series-manager handlers. Second-instrument ticks are kept in _lastTickFormula and drive bar
 * updates. For deflation they also drive recalculation passes, which run on a thread-pool task and
 * redraw bars through the chart dispatcher. Raw pre-formula bars live in CurrentRawBar and in two
 * date-keyed stores, so stored bars can be recomputed against a newer second-instrument close.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Threading;
using JalvaDor.CalculatingAlgorithms;
using JalvaDor.Framework.Extensions;
using JalvaDor.Indicators;

namespace JalvaDor
{
	public partial class SymbolInfoMain : SymbolInfoBase
	{
		private string PlatformUniqueID;

		#region Public Properties

		/// <summary>
		/// Formula operation
		/// </summary>
		public IFormula Formula
		{
			get
			{
				return _formula;
			}
		}

		/// <summary>
		/// Symbol unique ID
		/// </summary>
		public override string ID
		{
			get
			{
				return PlatformUniqueID;
			}
		}

		/// <summary>
		/// Tells if symbol is main or overlay
		/// </summary>
		public override bool IsMain
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Indicate whether the initialized series should require the history after the subscription.
		/// </summary>
		public override bool RequestHistoryAfterSubscription
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Reads the chart's live FormulaConfig, not the _formulaConfig copy, so it can change
		/// before OnChartPropertyChanged syncs the copy. It is true only when both Enabled and
		/// ApplyFormula are set.
		/// </summary>
		public override bool IsFormulaEnabled
		{
			get
			{
				return Chart.FormulaConfig.Enabled ? Chart.FormulaConfig.ApplyFormula : false;
			}
		}

		/// <summary>
		/// With a two-instrument formula active, ticks are refused until the second instrument has
		/// supplied a value. That value comes from a tick or from OnFormulaHistoricalDataReceived.
		/// Otherwise the base rule decides.
		/// </summary>
		public override bool CanProcessTicks
		{
			get
			{
				if (IsFormulaEnabled && _formulaConfig.Operation != FormulaOperations.None)
				{
					if (_lastTickFormula == null || _lastTickFormula.IsEmpty)
					{
						return false;
					}
				}

				return base.CanProcessTicks;
			}
		}

		#endregion

		#region Extended
		public string StrikePrice { get; set; }

		public bool ShowStrikePrice()
		{
			return Chart.ShowStrikePrice;
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Order matters here: the stores and _lastTickFormula must exist before SetFormulaSymbol,
		/// because CreateFormulaSymbol reads _lastTickFormula and subscribes the second symbol.
		/// </summary>
		public SymbolInfoMain(string symbol, StockChartX chart)
			: base(symbol, chart)
		{
			this._originalHistorySeries = new ConcurrentDictionary<DateTime, ISeriesBar>();
			this._originalRealTimeSeries = new ConcurrentDictionary<DateTime, ISeriesBar>();
			this._lastRecalculationTick = Tick.Empty;
			this.PlatformUniqueID = "<platform-unique-id>";
			this.SeriesManagerChanged += OnSeriesManagerChanged;
			this.SeriesReceived += OnSeriesReceived;
			this.SeriesRequestError += OnSeriesRequestError;
			this._lastTickFormula = Tick.Empty;
			// This copy is compared with the chart's config by Equals in OnChartPropertyChanged to
			// detect real changes.
			this._formulaConfig = FormulaConfig.Create(this.Chart.FormulaConfig);

			if (_formulaConfig.Enabled && _formulaConfig.ApplyFormula)
			{
				SetFormulaSymbol();
			}

			this.Chart.PropertyChanged += OnChartPropertyChanged;

			// These handlers follow the current SeriesManager; OnSeriesManagerChanged moves them
			// when it is replaced.
			SeriesManager.SeriesBarClose += OnSeriesBarClose;
			SeriesManager.SeriesBarNew += OnSeriesBarNew;
			SeriesManager.SeriesBarUpdate += OnSeriesBarUpdate;
		}

		#endregion

		#region Public Methods

		public override void Destroy()
		{
			if (this.Chart != null)
			{
				this.Chart.PropertyChanged -= OnChartPropertyChanged;
			}

			if (SeriesManager != null)
			{
				SeriesManager.SeriesBarClose -= OnSeriesBarClose;
				SeriesManager.SeriesBarNew -= OnSeriesBarNew;
				SeriesManager.SeriesBarUpdate -= OnSeriesBarUpdate;
			}

			base.Destroy();
		}

		/// <summary>
		/// _updatingChart drops nested calls made while an update is in progress. Exceptions are
		/// logged, and the flag is cleared in finally so one failure does not block later updates.
		/// The bar goes to the chart and indicators first; then New also redraws and fires the open
		/// event, while Close and Update only fire their events.
		/// </summary>
		public override void ApplyUpdate(ISeriesBar bar, ITick tick, SeriesUpdateEventType eventType)
		{
			if (_updatingChart)
			{
				return;
			}
			try
			{
				_updatingChart = true;

				if (bar != null && !bar.IsEmpty)
				{
					this.Chart.ApplyUpdate(this, bar);

					// Daily, weekly and monthly bars carry no trade period.
					if (bar.HasValidTradePeriodID || !this.Chart.IsIntraday)
						this.Chart.UpdateIndicators();
				}

				switch (eventType)
				{
					case SeriesUpdateEventType.New:
						this.Chart.Update(true);
						this.Chart.FireSeriesBarOpenEvent(this);
						break;
					case SeriesUpdateEventType.Close:
						this.Chart.FireSeriesBarCloseEvent(this);
						break;
					case SeriesUpdateEventType.Update:
						this.Chart.FireSeriesBarUpdateEvent(this);
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.WriteEntry(ex);
			}
			finally
			{
				_updatingChart = false;
			}
		}

		/// <summary>
		/// After base processing, and when the formula is enabled and applied, the
		/// LastAppliedFormula entry becomes FormulaLastCloseUsedHistory. That is the reference
		/// close Revert uses to turn stored formula bars back into raw prices.
		/// </summary>
		public override void ProcessMetaData(IDictionary<ChartMetadata, string> data)
		{
			if (data == null)
			{
				return;
			}
			base.ProcessMetaData(data);

			if (this.Chart.FormulaConfig.Enabled)
			{
				string strValue;
				if (this.Chart.FormulaConfig.ApplyFormula && data.TryGetValue(ChartMetadata.LastAppliedFormula, out strValue))
				{
					double dblValue;
					var decimalSeparator = Utils.NumberDecimalSeparator;
					strValue = strValue.Replace("5", decimalSeparator);
					strValue = strValue.Replace("50000", decimalSeparator);

					// If parsing fails, FormulaLastCloseUsedHistory keeps its previous value.
					if (double.TryParse(strValue, out dblValue))
					{
						FormulaLastCloseUsedHistory = dblValue;
					}
				}
			}
		}

		#endregion

		#region Public override methods

		/// <summary>
		/// Returns string representation of the symbol
		/// </summary>
		/// <returns>String representation of the symbol</returns>
		public override string ToString()
		{
			return string.Format("{0} {1}", Code, ID);
		}

		/// <summary>
		/// Returns the input tick unchanged when the formula is off, no formula object exists, or
		/// the calculation does not yield an ITick. Operation None calculates from the tick alone;
		/// any other operation pairs it with the second instrument's last tick.
		/// </summary>
		public override ITick ApplyFormula(ITick tick)
		{
			if (!IsFormulaEnabled)
			{
				return tick;
			}

			object bar = null;
			FormulaOperations formulaOperation = _formulaConfig.Operation;

			if (formulaOperation == FormulaOperations.None)
			{
				if (_formula != null)
					bar = _formula.Calculate(tick);
			}
			else
			{
				if (_formula != null)
					bar = _formula.Calculate(tick, _lastTickFormula);
			}

			if (!(bar is ITick))
			{
				return tick;
			}

			((ITick)bar).DataType = tick.DataType;
			(bar as ITick).Quantity = tick.Quantity;
			(bar as ITick).TotalTradeCount = tick.TotalTradeCount;
			(bar as ITick).TradeContracts = tick.TradeContracts;
			(bar as ITick).TradeCount = tick.TradeCount;
			(bar as ITick).TradePeriodID = tick.TradePeriodID;
			(bar as ITick).Volume = tick.Volume;

			return (ITick)bar;
		}

		/// <summary>
		/// Runs only after history has loaded. It triggers a recalculation just for deflation with
		/// the minute update option; other operations do nothing here.
		/// </summary>
		public override void TimeElapsed()
		{
			if (_formula != null)
			{
				if (!SeriesManager.HistoryLoaded)
				{
					return;
				}

				if (IsFormulaEnabled)
				{
					switch (_formula.Operation == FormulaOperations.Deflation ? _formulaConfig.DeflationUpdate == FormulaDeflationUpdateOptions.Minute : false)
					{
						case true:
							RecalculateFormula();
							break;
					}
				}
			}
		}

		/// <summary>
		/// With an active formula the second symbol is reset too. Deflation also clears the raw
		/// bar, so the next new bar rebuilds it from a tick.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			if (IsFormulaEnabled && (_formula.Operation != FormulaOperations.None))
			{
				_formulaSymbol.Reset();
			}

			if (_formula != null && _formula.Operation == FormulaOperations.Deflation)
			{
				SetCurrentRawBar(SeriesBar.Empty);
			}
		}

		/// <summary>
		/// The second instrument is subscribed, if it is not already, before the main symbol's own
		/// subscription.
		/// </summary>
		public override void Subscribe()
		{
			if (IsFormulaEnabled && (_formulaConfig.Operation != FormulaOperations.None))
			{
				var isSubscribed = _formulaSymbol.Subscribed;

				switch (isSubscribed)
				{
					case false:
						_formulaSymbol.Subscribe();
						break;
				}
			}
			base.Subscribe();
		}

		#endregion

		#region      Private Methods

		/// <summary>
		/// When server raises the event indicating failure to get series, we call finding the origianl request
		/// and acting accordingly 
		/// </summary>
		/// <param name="sender">Who sent this event</param>
		/// <param name="e">The error arguements</param>
		private void OnSeriesRequestError(object sender, RequestErrorArgs e)
		{
			// Only fix-intraday-bar requests are handled. The chart is unfrozen and made ready,
			// and the counter is zeroed so a later bar close may request another fix.
			object context = this.Chart.GetRequestContext(e.ContextID);
			if ((context as RequestContext).IsEmpty)
			{
				return;
			}
			if (((RequestContext)context).RequestReason == SeriesRequestReason.FixIntradayBar)
			{
				this.Chart.Unfreeze();
				this.Chart.Status = ChartStatus.Ready;
				SeriesManager.FixBarPeriodCount = 0;
			}
		}

		/// <summary>
		/// Applies only to daily-or-longer deflation. Each received bar is stored, by date, as a
		/// clone whose OHLC are reverted to raw prices with FormulaLastCloseUsedHistory. A later
		/// bar with the same date overwrites the earlier one. UpdateRecalculatedBars recomputes
		/// from these stored bars.
		/// </summary>
		private void CheckFormulaBarsHistory(IList<ISeriesBar> series)
		{
			if (_formula != null && _formula.Operation != FormulaOperations.None && this.IsFormulaEnabled)
			{
				if (!this.Chart.IsIntraday)
				{
					var update = _formula.Operation == FormulaOperations.Deflation;

					if (update)
					{
						foreach (var bar in series)
						{
							var original = bar.Clone() as ISeriesBar;
							var operationBar = _formula.Revert(original, this.FormulaLastCloseUsedHistory);
							original.Open = operationBar.Open;
							original.High = operationBar.High;
							original.Low = operationBar.Low;
							original.Close = operationBar.Close;

							_originalHistorySeries[bar.Date] = original;
						}
					}
				}
			}
		}

		/// <summary>
		/// fired when the requested data series arrives from server
		/// </summary>
		/// <param name="sender">The object sending this event</param>
		/// <param name="e">The event details</param>
		private void OnSeriesReceived(object sender, SeriesArgs e)
		{
			// A normal request replaces the series, so the raw bar and both stores are cleared
			// first. Indicator fills return without touching them. Back-navigation and fix
			// responses add to the stores.
			object context = this.Chart.GetRequestContext(e.ContextID);
			if ((context as RequestContext).IsEmpty)
			{
				return;
			}
			switch (((RequestContext)context).RequestReason)
			{
				case SeriesRequestReason.NormalRequest:
					SetCurrentRawBar(SeriesBar.Empty);
					_originalRealTimeSeries.Clear();
					_originalHistorySeries.Clear();
					break;
				case SeriesRequestReason.BackNavigation:
					break;
				case SeriesRequestReason.IndicatorFill:
					return;
				case SeriesRequestReason.FixIntradayBar:
					break;
				default:
					break;
			}
			CheckFormulaBarsHistory(e.Series);

			if (((RequestContext)context).RequestReason == SeriesRequestReason.FixIntradayBar)
			{
				this.FixIntradayBar(e.Series);
			}
		}

		/// <summary>
		/// HasToFixBar is cleared first, so even an empty response ends the fix cycle. Only bars
		/// dated on or after the chart's current day are kept. For example, with a current date of
		/// 10 Mar, bars from 9 Mar are skipped. Kept bars are marked as History and pushed to the
		/// manager and the chart, and any exception is logged.
		/// </summary>
		private void FixIntradayBar(IList<ISeriesBar> series)
		{
			try
			{
				this.HasToFixBar = false;
				if (series.Count == 0)
				{
					return;
				}
				var lastDate = this.Chart.AECurrentDateTime.Date;

				// we found bad interval bars, need to correct them
				foreach (var bar in series)
				{
					if (bar.Date.Date < lastDate)
					{
						continue;
					}
					bar.DataType = SeriesDataType.History;
					SeriesManager.AddSeries(bar);
					this.Chart.AppendValues(this, bar, false);
					if (this.Chart.UpdateTableValues)
						this.Chart.AddOrUpdateTableValues(bar, false, false, true);
				}

				this.Chart.ResumeUpdate();
				this.Chart.InvalidateIndicators(true);
			}
			catch (Exception ex)
			{
				Logger.WriteEntry(ex);
			}
		}

		/// <summary>
		/// Moves the three bar handlers from the old manager to the new one, so events keep
		/// arriving only from the active manager.
		/// </summary>
		private void OnSeriesManagerChanged(object sender, SeriesManagerChangedEventArgs e)
		{
			e.Old.SeriesBarClose -= OnSeriesBarClose;
			e.Old.SeriesBarNew -= OnSeriesBarNew;
			e.Old.SeriesBarUpdate -= OnSeriesBarUpdate;

			e.New.SeriesBarClose += OnSeriesBarClose;
			e.New.SeriesBarNew += OnSeriesBarNew;
			e.New.SeriesBarUpdate += OnSeriesBarUpdate;
		}

		/// <summary>
		/// Starts a new raw bar for an active formula.
		/// </summary>
		private void OnSeriesBarNew(object sender, SeriesBarEventArgs e)
		{
			if (!IsFormulaEnabled || _formula.Operation == FormulaOperations.None)
			{
				return;
			}

			// Does nothing if the incoming bar is older than a non-empty current raw bar.
			if (!(CurrentRawBar.Date <= e.SeriesBar.Date) && !CurrentRawBar.IsEmpty)
			{
				return;
			}

			var calculateBar = false;

			// On an intraday chart, with an empty current bar, or with an incoming bar dated
			// later, the raw bar is built from the last raw tick. Otherwise the event's own bar is
			// used and reverted below. Example: on a daily chart with CurrentBar and the incoming
			// bar both dated 10 Mar, the else branch runs and calculateBar becomes true.
			if (CurrentBar.IsEmpty || !(CurrentBar.Date >= e.SeriesBar.Date) || this.Chart.IsIntraday)
			{
				SetCurrentRawBar(SeriesManager.CreateNewBar(SeriesManager.LastRawTick, false));
			}
			else
			{
				calculateBar = true;

				SetCurrentRawBar(e.SeriesBar);
			}

			CopyVolumes();

			if ((CurrentBar.DataType == SeriesDataType.History && this.Chart.PeriodType != PeriodType.Daily) || calculateBar)
			{
				var operationBar = _formula.Revert(CurrentBar, FormulaLastCloseUsedHistory);
				CurrentRawBar.Open = operationBar.Open;
				CurrentRawBar.High = operationBar.High;
				CurrentRawBar.Low = operationBar.Low;
				CurrentRawBar.Close = operationBar.Close;
			}
		}

		/// <summary>
		/// Makes the raw bar match the formula bar in every field except its prices. It is skipped
		/// when either bar is null.
		/// </summary>
		private void CopyVolumes()
		{
			if (CurrentRawBar != null && CurrentBar != null)
			{
				CurrentRawBar.Quantity = CurrentBar.Quantity;
				CurrentRawBar.TotalQuantity = CurrentBar.TotalQuantity;
				CurrentRawBar.TotalTradeContracts = CurrentBar.TotalTradeContracts;
				CurrentRawBar.TotalTradeCount = CurrentBar.TotalTradeCount;
				CurrentRawBar.TotalVolume = CurrentBar.TotalVolume;
				CurrentRawBar.TradeContracts = CurrentBar.TradeContracts;
				CurrentRawBar.TradeCount = CurrentBar.TradeCount;
				CurrentRawBar.TradePeriodID = CurrentBar.TradePeriodID;
				CurrentRawBar.Volume = CurrentBar.Volume;
			}
		}

		/// <summary>
		/// _updatingTick blocks reentry, since OnFormulaTickUpdate also calls this handler
		/// directly.
		/// </summary>
		private void OnSeriesBarUpdate(object sender, SeriesBarEventArgs e)
		{
			if (_updatingTick)
			{
				return;
			}
			try
			{
				_updatingTick = true;

				if (IsFormulaEnabled && (_formula.Operation != FormulaOperations.None))
				{
					// The raw bar grows with the last raw tick, then CurrentBar's OHLC are
					// recomputed from it and the second tick. Example: with raw low 10, high 12
					// and a tick close of 12.5, high and close become 12.5 and low stays 10.
					var formulaTick = SeriesManager.LastRawTick;

					CurrentRawBar.DataType = SeriesDataType.RealTimeBuilt;

					CurrentRawBar.Low = CurrentRawBar.Low > formulaTick.Close ? formulaTick.Close : CurrentRawBar.Low;
					CurrentRawBar.High = CurrentRawBar.High < formulaTick.Close ? formulaTick.Close : CurrentRawBar.High;
					CurrentRawBar.Close = formulaTick.Close;
					CopyVolumes();

					var formulaValue = _formula.Calculate(CurrentRawBar, _lastTickFormula);
					CurrentBar.Open = formulaValue.Open;
					CurrentBar.Low = formulaValue.Low;
					CurrentBar.High = formulaValue.High;
					CurrentBar.Close = formulaValue.Close;
				}

				// Runs even when no formula applies, so plain updates still reach the chart.
				ApplyUpdate(CurrentBar, this.LastTick, SeriesUpdateEventType.Update);
			}
			catch (Exception ex)
			{
				Logger.WriteEntry(ex);
			}
			finally
			{
				_updatingTick = false;
			}
		}

		/// <summary>
		/// Gaps are inserted before anything else. On intraday charts that flagged a bad bar, this
		/// may request a re-fetch of recent bars. After that, only non-intraday, non-deflation
		/// formulas recalculate on a bar close.
		/// </summary>
		private void OnSeriesBarClose(object sender, SeriesBarEventArgs e)
		{
			this.Chart.InsertGapsBeforeNewBar(this);
			if (this.Chart.IsIntraday)
			{
				if(this.HasToFixBar)
				{
					var period = this.Chart.PeriodInfo;
					this.FixBarPeriodCount++;
					var maxBars = 3;

					if (period.Periodicity != 0)
					{
						maxBars = 1;
					}

					// The counter rises before the check. Periodicity 0 allows up to 3 fix
					// requests; any other periodicity allows 1.
					if (FixBarPeriodCount <= maxBars && InitialContext != null)
					{
						// Example: with interval 5, maxBars 3 and a current bar at 10:00, the
						// request spans 09:40 to 09:55 with a limit of 5 bars.
						var context = InitialContext.Clone() as RequestContext;
						context.RequestReason = SeriesRequestReason.FixIntradayBar;

						// add interval to call before the last bar's close to force a refix
						context.BeginDate = CurrentBar.Date.AddMinutes(-(period.Interval * (maxBars + 1)));
						context.EndDate = CurrentBar.Date.AddMinutes(-period.Interval);
						context.Limit = 5;

						this.Chart.RequestSeries(context);
					}
				}
			}

			if (IsFormulaEnabled)
			{
				if (_formula.Operation == FormulaOperations.None)
				{
					return;
				}

				if (this.Chart.IsIntraday)
				{
					return;
				}

				switch (_formula.Operation == FormulaOperations.Deflation)
				{
					case false:
						RecalculateFormula();
						break;
				}
			}
		}

		/// <summary>
		/// Recalculate formula when needed
		/// </summary>
		private void RecalculateFormula()
		{
			if (_recalculatingFormula)
			{
				return;
			}

			if (_lastTickFormula == null || _lastTickFormula.IsEmpty)
			{
				return;
			}

			// Runs on a thread-pool task; the date and formula tick are captured now, so later
			// ticks do not change this pass. Nothing runs if the second instrument has no tick
			// yet. The pass counts as running from here, so ticks before the task starts queue
			// no other.
			_recalculatingFormula = true;
			var result = Task.Factory.StartNew(new Action<object>(this.RecalculateFormulaWorker), new Tuple<DateTime, ITick>(CurrentBar.Date, _lastTickFormula));

			// The continuation runs whether the worker returned early, finished or threw. It only
			// starts another pass for deflation updated on every trade, when the pass did not
			// throw, and only when the second instrument's close has moved since the last pass.
			// A pass that returned early, on a disposing chart, leaves the running flag set.
			result.ContinueWith(new Action<Task>(this.OnFormulaRecalculated));
		}

		/// <summary>
		/// The worker updates _lastRecalculationTick, so a pass that skipped on an unchanged price
		/// ends the chain here.
		/// </summary>
		private void OnFormulaRecalculated(Task task)
		{
			switch (_formula.Operation == FormulaOperations.Deflation)
			{
				case true:
					switch (_formulaConfig.DeflationUpdate == FormulaDeflationUpdateOptions.Tick)
					{
						case true:
							if (!task.IsFaulted && _lastTickFormula.Close != _lastRecalculationTick.Close)
							{
								RecalculateFormula();
							}
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Table values are refreshed only when both the table-update and show-on-formula-update
		/// flags are set.
		/// </summary>
		private void UpdateChartBars(ISeriesBar bar)
		{
			this.Chart.AppendValues(this, bar, false);

			if (this.Chart.UpdateTableValues)
				if (this.Chart.ShowTableValuesOnFormulaUpdate)
					this.Chart.AddOrUpdateTableValues(bar, false, false, true);
		}

		/// <summary>
		/// Reacts only to the formula config property. A missing copy is recreated and counts as
		/// changed. Otherwise the copy is compared with the chart's config, and on any difference
		/// the values are copied in and the second symbol and formula are rebuilt.
		/// </summary>
		private void OnChartPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != StockChartX.FormulaConfigChangedProperty.Name)
			{
				return;
			}

			bool formulaValuesChanged = false;

			if (_formulaConfig == null)
			{
				formulaValuesChanged = true;

				_formulaConfig = FormulaConfig.Create(this.Chart.FormulaConfig);
			}
			else
			{
				formulaValuesChanged = !_formulaConfig.Equals(this.Chart.FormulaConfig);
			}

			if (formulaValuesChanged)
			{
				_formulaConfig.UpdateFrom(this.Chart.FormulaConfig);
				SetFormulaSymbol();
			}
		}

		/// <summary>
		/// When the formula is enabled and applied, an old subscribed second symbol whose code
		/// differs from Symbol2 is unsubscribed, but only for operations other than None. Then
		/// CreateFormulaSymbol runs. When it is disabled, the second symbol is unsubscribed and
		/// dropped.
		/// </summary>
		private void SetFormulaSymbol()
		{
			if (_formulaConfig.Enabled && _formulaConfig.ApplyFormula)
			{
				if (_formulaConfig.Operation != FormulaOperations.None && _formulaSymbol != null)
				{
					if (_formulaSymbol.Code != _formulaConfig.Symbol2 && _formulaSymbol.Subscribed)
					{
						_formulaSymbol.Unsubscribe(false);
					}
				}

				CreateFormulaSymbol();

				return;
			}

			if (_formulaSymbol != null)
			{
				_formulaSymbol.Unsubscribe(false);
				_formulaSymbol = null;
			}
		}

		/// <summary>
		/// A new second symbol is created only when none exists or Symbol2 changed. In that case
		/// handlers are moved off the old symbol and the last tick is emptied. The manager is reset
		/// before TickUpdate is attached.
		/// </summary>
		private void CreateFormulaSymbol()
		{
			if (_formulaSymbol == null || _formulaSymbol.Code != _formulaConfig.Symbol2)
			{
				if (_formulaSymbol != null)
				{
					_formulaSymbol.SeriesManagerChanged -= OnFormula_SeriesManagerChanged;
					_formulaSymbol.SeriesManager.TickUpdate -= OnFormulaTickUpdate;
					_formulaSymbol.HistoricalDataReceived -= OnFormulaHistoricalDataReceived;
				}

				_lastTickFormula = Tick.Empty;
				_formulaSymbol = this.Chart.CreateFormulaSymbol(_formulaConfig.Symbol2);
				_formulaSymbol.SeriesManagerChanged += OnFormula_SeriesManagerChanged;
				_formulaSymbol.SeriesManager.Reset();
				_formulaSymbol.SeriesManager.TickUpdate += OnFormulaTickUpdate;
				_formulaSymbol.HistoricalDataReceived += OnFormulaHistoricalDataReceived;
			}

			// A non-empty last tick is replaced by its clone, or by Empty when the clone is not a
			// Tick.
			if (_lastTickFormula != null && !_lastTickFormula.IsEmpty)
			{
				var tickClone = _lastTickFormula.Clone() as Tick;
				_lastTickFormula = tickClone is ITick ? tickClone : Tick.Empty;
			}
			else
			{
				_lastTickFormula = Tick.Empty;
			}

			// The formula object is rebuilt on every call. An unlisted operation keeps the
			// previous _formula.
			switch (_formulaConfig.Operation)
			{
				case FormulaOperations.None:
					_formula = new FormulaNoOperation();
					break;
				case FormulaOperations.Sum:
					_formula = new FormulaSum();
					break;
				case FormulaOperations.Subtraction:
					_formula = new FormulaSubtraction();
					break;
				case FormulaOperations.Multiplication:
					_formula = new FormulaMultiply();
					break;
				case FormulaOperations.Division:
					_formula = new FormulaDivision();
					break;
				case FormulaOperations.Percent:
					_formula = new FormulaPercentual();
					break;
				case FormulaOperations.Deflation:
					_formula = new FormulaDeflation();
					break;
				default:
					break;
			}

			_formula.Factor1 = _formulaConfig.Factor1;
			_formula.Factor2 = _formulaConfig.Factor2;

			// Subscribe is called on each run, whether or not the symbol was already subscribed.
			_formulaSymbol.Subscribe();
		}

		/// <summary>
		/// Stores the second instrument's tick. When the main symbol already has ticks, LastTick is
		/// re-derived through the formula and a bar update is pushed, so the chart moves with the
		/// second instrument alone. Per-tick deflation then starts a recalculation.
		/// </summary>
		private void OnFormulaTickUpdate(object sender, SeriesTickEventArgs e)
		{
			_lastTickFormula = e.Tick;

			if (LastTick != null && !SeriesManager.LastRawTick.IsEmpty)
			{
				LastTick = ApplyFormula(SeriesManager.LastRawTick);
				OnSeriesBarUpdate(this, new SeriesBarEventArgs(this, CurrentBar, LastTick));

				switch (_formula.Operation == FormulaOperations.Deflation ? _formulaConfig.DeflationUpdate == FormulaDeflationUpdateOptions.Tick : false)
				{
					case true:
						RecalculateFormula();
						break;
				}
			}
		}

		/// <summary>
		/// Removing before adding keeps a single TickUpdate subscription on the second symbol's
		/// current manager.
		/// </summary>
		private void OnFormula_SeriesManagerChanged(object sender, SeriesManagerChangedEventArgs e)
		{
			_formulaSymbol.SeriesManager.TickUpdate -= OnFormulaTickUpdate;
			_formulaSymbol.SeriesManager.TickUpdate += OnFormulaTickUpdate;
		}

		/// <summary>
		/// The first value after an empty tick seeds _lastTickFormula from history, which also lets
		/// CanProcessTicks pass. Later values update it only when their day is the same or later;
		/// for example, with a last date of 10 Mar, a 9 Mar value is ignored.
		/// </summary>
		private void OnFormulaHistoricalDataReceived(object sender, HistoricalDataArgs e)
		{
			if (_lastTickFormula == null)
			{
				_lastTickFormula = Tick.Empty;
			}

			if (_lastTickFormula.IsEmpty)
			{
				_lastTickFormula = new Tick();
				_lastTickFormula.Date = e.Date;
				_lastTickFormula.DataType = SeriesDataType.History;
				_lastTickFormula.Close = e.Value;
				return;
			}

			if (e.Date.Date >= _lastTickFormula.Date.Date)
			{
				_lastTickFormula.Date = e.Date;
				_lastTickFormula.Close = e.Value;
			}
		}

		/// <summary>
		/// The state holds the current bar's date and the second tick. Per-tick deflation skips a
		/// pass when the close equals the last pass's close. The current raw bar is stored under
		/// that date, so it is recomputed along with history. Invoke blocks this worker until the
		/// UI update has finished, and the flag is cleared afterwards.
		/// </summary>
		private void RecalculateFormulaWorker(object state)
		{
			if (this.Chart == null || this.Chart.Status == ChartStatus.Disposing || this.Chart.Disposed)
			{
				return;
			}

			try
			{
				_recalculatingFormula = true;

				var tupleData = (Tuple<DateTime, ITick>)state;

				DateTime lastDate = tupleData.First;
				var valtoCalc = tupleData.Second.Clone() as ITick;

				switch (_formula.Operation == FormulaOperations.Deflation)
				{
					case true:
						switch (_formulaConfig.DeflationUpdate == FormulaDeflationUpdateOptions.Tick)
						{
							case true:
								if (valtoCalc.Close == _lastRecalculationTick.Close)
								{
									// same price, no need to recalculate
									return;
								}
								break;
						}
						break;
				}

				_lastRecalculationTick = valtoCalc.Clone() as ITick;

				if (CurrentRawBar != null)
				{
					_originalRealTimeSeries[lastDate] = CurrentRawBar.Clone() as ISeriesBar;
				}

				this.Chart.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => UpdateRecalculatedBars(lastDate)));
			}
			finally
			{
				_recalculatingFormula = false;
			}
		}

		/// <summary>
		/// Runs on the dispatcher thread. It snapshots history bars and then real-time bars, and
		/// recomputes only bars dated on or after lastDate. Example: with history for 8, 9 and 10
		/// Mar and a lastDate of 10 Mar, only the 10 Mar bars are redrawn. The chart stays frozen
		/// while the bars are appended.
		/// </summary>
		private void UpdateRecalculatedBars(DateTime lastDate)
		{
			if (this.Chart == null || this.Chart.Status == ChartStatus.Disposing || this.Chart.Disposed)
			{
				return;
			}

			var bars = new List<ISeriesBar>(_originalHistorySeries.Values);
			bars.AddRange(_originalRealTimeSeries.Values);

			this.Chart.Freeze();

			foreach (var bar in bars)
			{
				if (bar.Date < lastDate)
				{
					continue;
				}

				var formulaValue = _formula.Calculate(bar, _lastRecalculationTick);
				var recalculatedBar = bar.Clone() as ISeriesBar;
				recalculatedBar.Open = formulaValue.Open;
				recalculatedBar.High = formulaValue.High;
				recalculatedBar.Low = formulaValue.Low;
				recalculatedBar.Close = formulaValue.Close;

				UpdateChartBars(recalculatedBar);
			}

			this.Chart.Unfreeze();
			this.Chart.ResetSeriesCache();

			// Indicators are recalculated. When both table flags are set, the table values of
			// visible indicators are rewritten for every bar date on or after lastDate at which
			// the indicator has a value.
			if (this.Chart.FormulaConfig.RecalculateIndicatorsOnFormulaUpdate)
			{
				this.Chart.RecalculateIndicators();

				foreach (Indicator indicator in this.Chart.IndicatorsCollection)
				{
					if (!this.Chart.UpdateTableValues || !this.Chart.ShowTableValuesOnFormulaUpdate)
					{
						continue;
					}

					if (!indicator.GetVisibilityState(SeriesVisibility.TableValues))
					{
						continue;
					}

					// An indicator with a twin parent is checked through that parent, and it is
					// skipped while the parent is still marked ToBeAdded.
					var tableIndicator = indicator.TwinsParentIndicator != null ? indicator.TwinsParentIndicator : indicator;

					if (tableIndicator == null || tableIndicator.ToBeAdded)
					{
						continue;
					}

					foreach (var bar in bars)
					{
						var date = bar.Date;

						if (date < lastDate)
						{
							continue;
						}

						if (indicator.HasValue(date))
						{
							this.Chart.AddTableValuesIndicator(date, ((Series)indicator)[date], indicator.LabelForTable, indicator.FullName, indicator.DecimalPrecision, false, true, null);
						}
					}
				}
			}

			this.Chart.UpdateYScales();
			this.Chart.Update(true);
		}

		#endregion
	}
}
