using System;
using System.Linq;

using JalvaDor.Indicators;
using JalvaDor.Extensions;

namespace JalvaDor
{
    /// <summary>
    /// Representa um gerenciador de séries de barras de dados intradiários

    /// </summary>
    public class SeriesManagerIntraDay : SeriesManagerBase
    {
        /// <summary>
        /// Retorna um valor que determina se a série está vazia

        /// </summary>
        public override bool IsEmpty
        {
          // This manager never reports itself as empty.
          get
          {
            return false;
          }
        }


        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="SeriesManagerIntraDay" />

        /// </summary>
        /// <param name="symbol">Símbolo que detém esta instância</param>
        public SeriesManagerIntraDay(ISymbolInfo symbol)
            : base(symbol)
        { }


        /// <summary>
        /// Aplica um tick na série

        /// </summary>
        /// <param name="tick">Tick a ser aplicado</param>
        public override void ApplyUpdate(ITick tick)
        {
          // The base class sees every tick, including the non-trade and empty ones filtered below.
          base.ApplyUpdate(tick);

          //Somente ticks de negócio não vazios são aplicados na série

          if (tick.DataType != SeriesDataType.Trade)
            return;

          if (tick.IsEmpty == true)
            return;

          //Preenche o estado da fase do pregão no tick

          if (SetTradePeriodID(tick) == false)
            return;

          //Determina a data da barra na qual o tick está

          DateTime date = Symbol.Chart.GetIntradayBarDate(tick);
          // A missing or empty current bar always starts a new one, whatever the date.
          if ((CurrentBar == null) || (CurrentBar.IsEmpty == true))
            CreateNewBar(tick);
          else if (CurrentBar.Date == date)
            //O tick pertence à barra atual, então ela é atualizada

            UpdateLastBar(tick);
          else
            CreateNewBar(tick);
        }


        /// <summary>
        /// Cria um novo barra na série

        /// </summary>
        /// <param name="tick">Dados do tick</param>
        /// <param name="raiseEvent">
        /// <b>Verdadeiro</b> para exibir o evento; do contrário, <b>falso</b>
        /// </param>
        /// <returns>Barra de série criada</returns>
        public override ISeriesBar CreateNewBar(ITick tick, bool raiseEvent = true)
        {
          // Returns SeriesBar.Empty without touching the series; ApplyUpdate ignores the result.
          if (Symbol.Chart.CanShowTradesOnWeekends(tick.Date) == false)
              return SeriesBar.Empty;
          else
          {
              double quantity = 0, contracts = 0;
              long trades = 0;
              double volume = 0;

              ///
              /// Fecha a barra atual e obtém os seus totalizadores

              if (CurrentBar != null)
              {
                  if (raiseEvent == true)
                      RaiseSeriesBarCloseEvent();
                  quantity = CurrentBar.TotalQuantity;
                  contracts = CurrentBar.TotalTradeContracts;
                  trades = CurrentBar.TotalTradeCount;
                  volume = CurrentBar.TotalVolume;
              }

              ///
              /// Cria uma nova barra de dados

              var newBar = new SeriesBar(tick)
              {
                  Date = Symbol.Chart.GetIntradayBarDate(tick),
                  Open = tick.Close,
                  High = tick.Close,
                  Low = tick.Close,
                  Close = tick.Close,
                  Quantity = (tick.Quantity - quantity),
                  TradeContracts = (tick.TradeContracts - contracts),
                  TradeCount = (tick.TradeCount - trades),
                  Volume = (tick.Volume - volume),

                  ///
                  /// Inicializa as propriedades desta barra
                  DataType = ((Synchronized == true) ? SeriesDataType.RealTimeBuilt : SeriesDataType.Trade),
                  TradePeriodID = tick.TradePeriodID,
                  TotalQuantity = tick.Quantity,
                  TotalTradeContracts = tick.TradeContracts,
                  TotalTradeCount = tick.TradeCount,
                  TotalVolume = tick.Volume
              };

              // With raiseEvent false, the bar is built and returned but never becomes current or
              // joins the series, and no close event is raised.
              if (raiseEvent == true)
              {
                  CurrentBar = newBar;
                  AddSeries(CurrentBar);

                  ///
                  /// Notifica os eventos relacionados

                  RaiseSeriesBarNewEvent();
              }

              return newBar;
          }

        }


        /// <summary>
        /// Atualiza a última barra da série

        /// </summary>
        /// <param name="tick">Dados do tick</param>
        public override void UpdateLastBar(ITick tick)
        {
            LastTick = tick;
            // Preenche as informações do tick nesta barra de dados
            CurrentBar.Close = tick.Close;
            if (tick.Close > CurrentBar.High)
                CurrentBar.High = tick.Close;

            if (tick.Close < CurrentBar.Low)
                CurrentBar.Low = tick.Close;

            // The tick carries running session totals, so the bar grows by the difference from the
            // last total seen. For example, a total of 1000 and a tick quantity of 1200 add 200.
            // This must run before the totals are overwritten below.
            CurrentBar.Quantity += (tick.Quantity - CurrentBar.TotalQuantity);
            CurrentBar.TradeContracts += (tick.TradeContracts - CurrentBar.TotalTradeContracts);
            CurrentBar.TradeCount += (tick.TradeCount - CurrentBar.TotalTradeCount);
            CurrentBar.Volume += (tick.Volume - CurrentBar.TotalVolume);

            //Acumula os totalizador

            CurrentBar.TotalQuantity = tick.Quantity;
            CurrentBar.TotalTradeContracts = tick.TradeContracts;
            CurrentBar.TotalTradeCount = tick.TradeCount;
            CurrentBar.TotalVolume = tick.Volume;

            //Atualiza o estado dos pregões

            CurrentBar.TradePeriodID = tick.TradePeriodID;
            CurrentBar.Settlement = tick.Settlement;



            // Se a barra veio do histórico, ela passa a ser uma barra criada em tempo real
            if (CurrentBar.DataType == SeriesDataType.History)
            {
                // The first live tick on a bar from history announces it as new, then marks it
                // RealTimeBuilt so later ticks raise only updates.
                RaiseSeriesBarNewEvent();
                CurrentBar.DataType = SeriesDataType.RealTimeBuilt;
            }
            else
            {
                RaiseSeriesBarUpdateEvent();
            }

        }

        /// <summary>
        /// Sincroniza o histórico de segurança

        /// </summary>
        /// <param name="tick">Um tick válido</param>
        public override void Synchronize(ITick tick)
        {
          if (tick.IsEmpty == true)
            return;

          if (Symbol.Chart.CanShowTradesOnWeekends(tick.Date) == false)
              return;

          //A primeira sincronização que ocorre em gráficos intraday é IMPORTANTE. Antes de qualquer coisa
          //uma barra temporária de dados de ser criada com todos os campos do último tick recebido do servidor.

          if (LastHistoryBar == null)
          {
            // The missing history bar is logged, not thrown, and a bar built from this tick stands
            // in for it.
            Logger.WriteEntry(new NullReferenceException(), (bool?)null);
            LastHistoryBar = new SeriesBar(tick);
          }

          // The reference date wins when present. Only the calendar day is compared with the
          // history bar.
          DateTime tickTime = ((tick.ReferenceDate.IsNullOrMinDate() == false) ? tick.ReferenceDate.Date : tick.Date.Date);
          DateTime barTime = LastHistoryBar.Date.Date;
          if (tickTime == barTime)
          {
            //O tick do servidor é do mesmo dia da última barra do histórico, então a barra
            //temporária é atualizada com base neste, que é o último do servidor.

            if ((tick.TradeCount < LastHistoryBar.TotalTradeCount) && (LastHistoryBar.TotalTradeCount != 0))
              //O tick do servidor deve ser antigo, não tentar sincronizar esta barra.
              return;

            //Cria uma cópia da barra (recente)

            bool eqTrade = LastHistoryBar.TotalTradeCount == tick.TradeCount;
            // The copy keeps LastHistoryBar unchanged while the current bar takes the server
            // totals.
            CurrentBar = LastHistoryBar.Clone() as ISeriesBar;

            ///
            /// Atualiza a barra temporária com os dados do último tick do servidor

            CurrentBar.DataType = SeriesDataType.Trade;
            CurrentBar.TotalQuantity = tick.Quantity;
            CurrentBar.TotalTradeContracts = tick.TradeContracts;
            CurrentBar.TotalTradeCount = tick.TradeCount;
            CurrentBar.TotalVolume = tick.Volume;

            ///
            /// Notifica os eventos ligados a série

            RaiseSeriesBarUpdateEvent();

            //Refaz o backfilling caso a barra não tenha negócios ou os TradeCounts sejam diferentes

            if ((LastHistoryBar.TotalTradeCount == 0) || (eqTrade == false))
            {
              // Backfilling is redone when the history bar has no trades or its count differs from
              // the server's; it is never requested in delay mode.
              FixBarPeriodCount = 0;
              HasToFixBar = !Symbol.IsDelayMode;
            }

            ///
            /// Fim da sincronização

            Synchronized = true;
          }
          else
          {
            //O tick do servidor é de outro dia em relação à última barra do histórico,
            //então uma nova barra é criada a partir dele

            if (SetTradePeriodID(tick) == false)
              return;

            //Cria uma barra vazia

            CurrentBar = new SeriesBar(tick);
            // This placeholder exists only so CreateNewBar reads zero totals from it.
            CurrentBar.Date = Symbol.Chart.GetIntradayBarDate(tick);
            CurrentBar.Quantity = 0;
            CurrentBar.TradeContracts = 0;
            CurrentBar.TradeCount = 0;

            CurrentBar.Volume = 0;

            CurrentBar.TotalQuantity = 0;
            CurrentBar.TotalTradeContracts = 0;

            CurrentBar.TotalTradeCount = 0;

            CurrentBar.TotalVolume = 0;

            // The totals zeroed above make the new bar's amounts equal the tick's full running
            // totals. The placeholder bar also gets closed first.
            CreateNewBar(tick);

            Synchronized = true;
          }
        }

        /// <summary> Define o estado dos pregões para o dado tick </summary>
        /// <param name="tick">Informações do tick</param>
        /// <returns> <b>True</b> se estado dos pregões foi definido; do contrário, <b>False</b>
        /// </returns>
        private bool SetTradePeriodID(ITick tick)
        {
          String tradeStatus = String.Empty;

          // A period found directly for the tick date is used as is, skipping the scan below.
          if (Symbol.Chart.TryGetPeriodID(tick.Date, out tradeStatus) == true)
          {
            tick.TradePeriodID = tradeStatus;
            // Success also depends on the assigned ID being valid, not only on the lookup.
            return tick.HasValidTradePeriodID;
          }

          // Obtém o estado dos pregões com base na data de negociação do tick

          IComparable tradePeriodInfo;
          TradePeriodInfo periodInfo;

          foreach (var id in this.Symbol.Chart.AllTradePeriodIDs)
          {
            tradePeriodInfo = id;

            // One configured ID with no period definition stops the whole lookup with "None".
            if (this.Symbol.Chart.TryGetTradePeriodByID(tradePeriodInfo as String, out periodInfo) == false)
            {
              tick.TradePeriodID = "None";
              return false;
            }

            if (this.Symbol.Chart.IsDateInTradePeriod(tick.Date, periodInfo))
            {
              tradeStatus = tradePeriodInfo as String;

              tick.TradePeriodID = tradeStatus;
              break;
            }
          }
          // Se não foi possível obter o estado dos pregões, é utilizado o estado padrão

          if (String.IsNullOrEmpty(tradeStatus) == true)
            tradeStatus = "None";

          // Se o estado não é um período conhecido, o tick é consolidado no último período de negociações

          object currentTradePeriod;
          TradePeriodItemConfig lastTradePeriod;

          // A tick outside every known period is moved to the last bar of the previous period when
          // consolidation is enabled. This changes tick.Date itself.
          if (Symbol.Chart.AllTradePeriodIDs.Contains(tradeStatus) == false && Symbol.Chart.CanConsolidadeTradePeriod == true)
          {
              currentTradePeriod = Symbol.Chart.GetPreviousTradePeriod(tick.Date);

              if ((lastTradePeriod = currentTradePeriod as TradePeriodItemConfig) != null)
              {
                  tick.Date = GetLastTradePeriodDate(tick.Date, lastTradePeriod);
                  tick.TradePeriodID = lastTradePeriod.Id;
              }
          }

          return tick.HasValidTradePeriodID;
        }

        /// <summary>
        /// Obtém a data ajustada de um período de negociações de ações

        /// </summary>
        /// <param name="date">Data original do tick</param>
        /// <param name="period">Período de negociações</param>
        /// <returns>Data ajustada de um período de negociações de ações</returns>
        private DateTime GetLastTradePeriodDate(DateTime date, TradePeriodItemConfig period)
        {
          // The time of day is dropped so period times can be added to the bare date.
          DateTime finalDate = new DateTime(date.Year, date.Month, date.Day);

          if (period == null)
            return finalDate;

          Int32 interval = Symbol.Chart.Interval;

          // With a 60-minute interval and a period from 10:00 to 17:00, the loop stops at 16:00,
          // the last start whose bar ends by 17:00.
          if ((interval > 30) || (Symbol.Chart.PeriodType == PeriodType.IntradayCustom))
          {
            //A última barra é obtida avançando a partir do início do período até antes do seu fim

            finalDate = finalDate.Add(period.StartPeriod.TimeOfDay);

            while (finalDate.AddMinutes(interval).TimeOfDay < period.EndPeriod.TimeOfDay)
              finalDate = finalDate.AddMinutes(interval);
          }
          else
          {
            //A última barra começa um intervalo antes do fim do período

            finalDate = finalDate.Add(period.EndPeriod.TimeOfDay);

            // With a 5-minute interval and a period ending at 17:00, this gives 16:55.
            finalDate = finalDate.AddMinutes(-interval);
          }
            return finalDate;
        }
    }
}
