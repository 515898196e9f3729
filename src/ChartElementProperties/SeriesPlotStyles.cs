/*
 * Names ten ways to draw a series, each with a fixed integer value from 0 to 9.
 */
namespace JalvaDor.ChartElementProperties
{
	internal enum SeriesPlotStyles
	{
		stLineChart = 0,
		stVolumeChart = 1,
		stStockBarChart = 2,
		stStockBarChartHLC = 3,
		stCandleChart = 4,
		psPointAndFigure = 5,
		psRenko = 6,
		psKagi = 7,
		psThreeLineBreak = 8,
		psHeikinAshi = 9
	}
}
