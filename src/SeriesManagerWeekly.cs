/*
 * Builds weekly or monthly bars from live ticks on top of the last history bar, keyed by a bucket
 * date that GetCurrentDate sets to noon on the period's first day. ApplyUpdate and Synchronize
 * both feed CreateNewBar. Until Synchronized is set, CreateNewBar merges each tick into a clone of
 * LastHistoryBar and decides whether the live stream lines up with history. After that,
 * UpdateLastBar rebuilds CurrentBar's counts from LastHistoryBar's counts plus the tick's.
 * LastHistoryBar, CurrentBar, Synchronized and the sync counter are state shared across these
 * calls.
 */
namespace JalvaDor {

    using System;
    using Extensions;

    public class SeriesManagerWeekly : SeriesManagerBase {

        #region Private Fields

        /// <summary>
        /// -1 means no sync attempt has started yet; otherwise it holds the checks left, counted
        /// down once per unsynchronized tick.
        /// </summary>
        private int _syncCheckCount; //Attempt a couple times to find an element in the TickQueue that will sync the series stream

        #endregion

        #region Public Properties

        /// <summary>
        /// Reports non-empty regardless of the bars held.
        /// </summary>
        public override Boolean IsEmpty {
            get { return false; }
        }

        #endregion

        #region Constructors

        public SeriesManagerWeekly(ISymbolInfo symbol) : base(symbol) {
            _syncCheckCount = -1;
            _syncTick = Tick.Empty;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Once Synchronized is set, this builds nothing and hands back CurrentBar.
        /// </summary>
        public override ISeriesBar CreateNewBar(ITick tick, Boolean raiseEvent = true) {
            if (Synchronized) {
                return CurrentBar;
            }
            var date = GetCurrentDate(tick.Date);
            // Without usable history, a bar is built from the tick with zeroed counts so that
            // totals come only from ticks; only an empty, non-null history bar is logged.
            if (LastHistoryBar == null || LastHistoryBar.IsEmpty) {
                if (LastHistoryBar != null) {
                    Logger.WriteEntry(new NullReferenceException("SeriesManagerWeekly.CreateNewBar - LastHistoryBar is empty."), null);
                }
                LastHistoryBar = new SeriesBar(tick) {
                    Date = date,
                    Quantity = 0,
                    TradeContracts = 0,
                    TradeCount = 0,
                    Volume = 0
                };
            }
            var currentweek = LastHistoryBar.Date;
            ISeriesBar newBar;
            // For a tick in the history bar's period, the tick's prices are merged into a clone of
            // that bar.
            if (!date.IsNotEqualToWeek(currentweek)) {
                newBar = LastHistoryBar.Clone() as ISeriesBar;
                newBar.TradePeriodID = tick.TradePeriodID;
                newBar.DataType = SeriesDataType.History;
                newBar.Close = tick.Close;
                newBar.High = tick.High.IsGreaterThan(newBar.High) ? tick.High : newBar.High;
                newBar.Low = tick.Low.IsLessThan(newBar.Low) ? tick.Low : newBar.Low;
                var syncCheck = date > currentweek;
                // A tick trade count equal to history's total means both cover the same trades; a
                // tick dated after the history bar's date also counts as synced.
                Synchronized = tick.TradeCount == LastHistoryBar.TotalTradeCount ? true : syncCheck;
                // History with no trades has nothing to overlap, so the tick's counts go straight
                // into the new bar.
                if (!Synchronized && LastHistoryBar.TotalTradeCount == 0) {
                    Synchronized = true;
                    syncCheck = true;
                    newBar.Quantity += tick.Quantity;
                    newBar.TradeContracts += tick.TradeContracts;
                    newBar.TradeCount += tick.TradeCount;
                    newBar.Volume += tick.Volume;
                }
                if (!Synchronized) {
                    // On the first miss, as many further attempts are allowed as there are queued
                    // ticks, and this tick is kept; with an empty queue there is nothing to wait
                    // for.
                    if (_syncCheckCount < 0) {
                        _syncCheckCount = TickQueueCount;
                        _syncTick = tick;
                        if (TickQueueCount == 0) {
                            Synchronized = true;
                        }
                    } else {
                        _syncCheckCount--;
                        if (_syncCheckCount <= 0) {
                            Synchronized = true; //mark as synchronized when out of tickchecks because MAY be loading daybacks from 2 different servers and may NEVER get synchronized
                            // When the checks run out, the saved first tick is used for the
                            // subtraction below instead of the current one.
                            if (!_syncTick.IsEmpty) {
                                tick = _syncTick;
                            }
                        }
                    }
                }
                // Subtracting the tick's counts keeps UpdateLastBar's history-plus-tick sums from
                // counting the overlap twice. For example, a history TradeCount of 500 with a tick
                // of 120 leaves 380, and a later tick of 130 gives 510. CurrentBar is returned and
                // newBar dropped.
                if (!Synchronized || !syncCheck) {
                    LastHistoryBar.Quantity -= tick.Quantity;
                    LastHistoryBar.TradeContracts -= tick.TradeContracts;
                    LastHistoryBar.TradeCount -= tick.TradeCount;
                    LastHistoryBar.Volume -= tick.Volume;
                    return CurrentBar;
                }
            } else {
                // A tick in a later period than history starts a fresh real-time bar. The history
                // counts are zeroed so later updates start from the tick's own totals.
                newBar = new SeriesBar(tick) {
                    Date = date,
                    DataType = SeriesDataType.RealTimeBuilt
                };
                LastHistoryBar.Quantity = 0;
                LastHistoryBar.TradeContracts = 0;
                LastHistoryBar.TradeCount = 0;
                LastHistoryBar.Volume = 0;
                Synchronized = true;
            }
            // With raiseEvent false the bar is only returned; CurrentBar, the series and listeners
            // are left untouched.
            if (raiseEvent) {
                CurrentBar = newBar;
                AddSeries(CurrentBar);
                RaiseSeriesBarNewEvent();
            }
            return newBar;
        }

        /// <summary>
        /// Counts are rebuilt from LastHistoryBar plus the tick rather than added onto the bar.
        /// High and low only widen, and settlement always comes from history.
        /// </summary>
        public override void UpdateLastBar(ITick tick) {
            CurrentBar.Close = tick.Close;
            CurrentBar.High = CurrentBar.High.IsGreaterThan(tick.High) ? CurrentBar.High : tick.High;
            CurrentBar.Low = CurrentBar.Low.IsLessThan(tick.Low) ? CurrentBar.Low : tick.Low;
            CurrentBar.Quantity = LastHistoryBar.Quantity + tick.Quantity;
            CurrentBar.TradeContracts = LastHistoryBar.TradeContracts + tick.TradeContracts;
            CurrentBar.TradeCount = LastHistoryBar.TradeCount + tick.TradeCount;
            CurrentBar.Volume = LastHistoryBar.Volume + tick.Volume;
            CurrentBar.Settlement = LastHistoryBar.Settlement;
            RaiseSeriesBarUpdateEvent();
        }

        public override void Synchronize(ITick tick) {
            if (!Synchronized) { // save a bit of cpu
                if (tick.IsEmpty) {
                    return;
                }
                if (Symbol is SymbolInfoFormula) {
                    return;
                }
                // When after-market updates can't be applied, prices come from a clone of the
                // history bar and only the tick's counts are kept, so the sync check compares
                // counts without moving prices.
                if (!CanApplyAfterMarketUpdate(tick) && LastHistoryBar != null && !LastHistoryBar.IsEmpty) {
                    var syncBar = LastHistoryBar.Clone() as ISeriesBar;
                    syncBar.Quantity = tick.Quantity;
                    syncBar.TradeContracts = tick.TradeContracts;
                    syncBar.TradeCount = tick.TradeCount;
                    syncBar.Volume = tick.Volume;
                    tick = syncBar;
                }
                // create a new synthetic bar with what we know at this time and sync it
                CreateNewBar(tick);
            }
        }

        public override void ApplyUpdate(ITick tick) {
            base.ApplyUpdate(tick);
            // Only trade ticks for non-formula symbols reach bar building, and only after the base
            // update.
            if (tick.DataType != SeriesDataType.Trade) {
                return;
            }
            if (tick.IsEmpty) {
                return;
            }
            if (Symbol is SymbolInfoFormula) {
                return;
            }
            if (!CanApplyAfterMarketUpdate(tick)) {
                // create a new synthetic bar with what we know at this time and synch it
                CreateNewBar(tick);
                return;
            }
            // This rewrites the caller's tick date to the bucket date, which is also the key into
            // Bars.
            tick.Date = GetCurrentDate(tick.Date);
            // A bucket missing from Bars starts a new bar; otherwise the current bar is updated.
            if (!Bars.ContainsKey(tick.Date)) {
                CreateNewBar(tick);
                return;
            }
            UpdateLastBar(tick);
        }

        #endregion

        #region private methods

        private DateTime GetCurrentDate(DateTime date) {
            // Weekly charts bucket at noon on StartOfWeek; any other period type uses noon on
            // FirstDay.
            return Symbol.Chart.PeriodType == PeriodType.Weekly ? date.Date.StartOfWeek().AddHours(12) : date.Date.FirstDay().AddHours(12);
        }

        #endregion

    }

}
