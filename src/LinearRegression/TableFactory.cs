using DataTables;

namespace LinearRegression
{
    /// <summary>
    /// The time series forecast ("TSM"): on each record, the end point of the least-squares line
    /// through the last periods values.
    /// </summary>
    internal class TableFactory
    {
        /// <summary>
        /// With periods = 3, sumX = 6 and sumXX = 14, so the slope's divisor is 3·14 − 36 = 6. With
        /// periods = 1 that divisor is 0.
        /// </summary>
        public DataTable TimeSeriesForecast(MarketDataCursor cursor, DataSeries source, int periods)
        {
            int count = cursor.RecordCount();
            DataSeries forecast = new DataSeries(count, "TSM");
            double sumX = periods * (periods + 1) / 2.0;
            double sumXX = periods * (periods + 1) * (2 * periods + 1) / 6.0;
            for (int record = periods; record < count + 1; record++)
            {
                double sumY = 0, sumXY = 0;
                /// <summary>
                /// x = 1..periods maps to records record − periods + 1 up to record itself.
                /// </summary>
                for (int x = 1; x < periods + 1; x++)
                {
                    double y = source.ValueEx(record - periods + x);
                    sumY += y;
                    sumXY += x * y;
                }
                double slope = (periods * sumXY - sumX * sumY) / (periods * sumXX - sumX * sumX);
                /// <summary>
                /// This is the intercept plus slope·periods, the line's value at the newest of the
                /// periods points.
                /// </summary>
                forecast.Value(record, (sumY - slope * sumX) / periods + slope * periods);
            }
            DataTable table = new DataTable();
            table.AddColumn(forecast);
            return table;
        }
    }
}
