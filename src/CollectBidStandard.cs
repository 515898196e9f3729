/*
 * Draws a price or volume series as a WPF visual on its panel's chart region. InitPainting chooses
 * the close and open series the painter reads and decides whether volume bars get up/down
 * coloring. PaintOptimizedLineChart then builds an OptimizerIndicatorOCHL over the records and
 * reuses or creates a VisualHost with three stroke configurations. It can rescale a superposed
 * series against the panel's main series. Between RenderOpen and RenderClose it draws either one
 * closed polyline or one coloured segment per value.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Controls;
using JalvaDor.Models;
using JalvaDor.Indicators;
using JalvaDor.PaintObjects.Serialization;
using JalvaDor.PaintObjects;
using JalvaDor.Controls;

namespace JalvaDor
{
	public sealed class CollectBidStandard : Standard
	{
		public CollectBidStandard(string name, SeriesTypeEnum seriesType, SeriesTypeOHLC seriesTypeOHLC, ChartPanel chartPanel)
			: base(name, seriesType, seriesTypeOHLC, chartPanel) { }

		protected override Canvas GetParentCanvas()
		{
			return ParentControl.ChartRegion;
		}

		protected override void InitPainting()
		{
			// Up/down colouring starts on only for a volume series while the painting component
			// displays volume; the fallback below can still turn it off.
			_volumeUpDown = ParentControl.ParentPaintingComponent.DisplayVolume && _seriesTypeOHLC == SeriesTypeOHLC.Volume;
			_isOscillator = false;
			_seriesClose = ParentControl.ParentPaintingComponent.GetSeriesOHLCV(this, SeriesTypeOHLC.Close);
			_seriesOpen = ParentControl.ParentPaintingComponent.GetSeriesOHLCV(this, SeriesTypeOHLC.Open);
			// Without a close series, colouring follows VolumeUpDownFollowSeries instead; if that
			// is also null, colouring is disabled and _seriesClose stays null.
			if (_seriesClose == null)
			{
				if (ParentControl.ParentPaintingComponent.VolumeUpDownFollowSeries == null)
				{
					_volumeUpDown = false;
					return;
				}
				_seriesClose = ParentControl.ParentPaintingComponent.VolumeUpDownFollowSeries;
			}
		}

		protected override void PaintOptimizedLineChart()
		{
			// The record range is clamped at 0, so an empty data set gives 0..0 instead of 0..-1.
			JalvaDor.Indicators.OptimizedIndicators.OptimizerIndicatorOCHL indicatorLine =
				new Indicators.OptimizedIndicators.OptimizerIndicatorOCHL(0, Math.Max(ParentControl.ParentPaintingComponent.DM.RecordCount - 1, 0), _isOscillator, _seriesType, this, _volumeUpDown);
			indicatorLine.SetForceOscilatorPaint(ForceOscilatorPaint);
			indicatorLine.SetCloseDF(_seriesClose);
			indicatorLine.SetOpenDF(_seriesOpen);
			indicatorLine.SetSeriesType(_seriesTypeOHLC);
			Indicators.OptimizedIndicators.OptimizerIndicatorOCHL indicatorOHLC = indicatorLine;

			// Colours set on the series win; otherwise the chart-wide up and down colours apply.
			Color upColor = UpColor ?? ParentControl.ParentPaintingComponent.ChartUpColor;
			Color downColor = DownColor ?? ParentControl.ParentPaintingComponent.ChartDownColor;
			Color normalColor = _strokeColor;

			//1.)Create the _visualHost if it is null for the first time or use it if it is not null
			Canvas parentControl = GetParentCanvas();
			// The host and its three configurations are created together, on the first paint only.
			// Later paints just resize the existing host, so the configurations exist whenever the
			// host does.
			if (_seriesHost == null)
			{
				_seriesHost = new JalvaDor.Controls.VisualHost((int)parentControl.ActualWidth, (int)parentControl.ActualHeight) { Tag = this };
				parentControl.Children.Add(_seriesHost);
				System.Windows.Controls.Panel.SetZIndex(_seriesHost, ChartZIndex.Series);

				_hostDown = new VisualHostConfig();
				_hostUp = new VisualHostConfig();
				_hostNormal = new VisualHostConfig();
			}
			else
			{
				//2.)Resize the _visualHost to match the ParenControl size
				_seriesHost.Resize((int)parentControl.ActualWidth, (int)parentControl.ActualHeight);
			}

			//3.)Setup the visual host configurations
			_hostDown.StrokeThickness = _hostNormal.StrokeThickness = _hostUp.StrokeThickness = _strokeThickness;
			_seriesHost.Opacity = _opacity;
			PaintObjects.Types.SetupTypeClassValues(_hostDown, _strokePattern);
			PaintObjects.Types.SetupTypeClassValues(_hostNormal, _strokePattern);
			PaintObjects.Types.SetupTypeClassValues(_hostUp, _strokePattern);
			// Each brush is frozen after creation, which makes it immutable and lets WPF render it
			// without tracking changes.
			_hostDown.Stroke = new SolidColorBrush(downColor);
			_hostDown.Stroke.Freeze();
			_hostNormal.Stroke = new SolidColorBrush(normalColor);
			_hostNormal.Stroke.Freeze();
			_hostUp.Stroke = new SolidColorBrush(upColor);
			_hostUp.Stroke.Freeze();

			//4.)Paint
			double scale = 1.0;

			if (IsSuperposition)
			{
				// The reference series is the first one in the panel that has VarietyInfo and is
				// not itself superposed.
				JalvaDor.Series parentSeries = Panel.AllSeriesCollection.FirstOrDefault(a => 
					a.VarietyInfo != null && !a.IsSuperposition);
				
				if (parentSeries != null)
				{
					double parentHighest = parentSeries[Panel.ParentPaintingComponent.GetFirstVisibleRecord()].Value ?? 0;
					double currentHighest = this[Panel.ParentPaintingComponent.GetFirstVisibleRecord()].Value ?? 0;

					// Missing values count as 0. A zero on either side leaves scale at 1.0 and
					// ScaleFactor untouched, which avoids dividing by zero. Example: parent 50 and
					// this series 100 at the first visible record give scale 2.0.
					if (parentHighest != 0 && currentHighest != 0)
					{
						scale = currentHighest / parentHighest;
						indicatorOHLC.ScaleFactor = scale;
					}
				}
			}

			if (_seriesType == SeriesTypeEnum.stCollectBidStandardChart)
			{
				//5.)Iterate the data to populate the series
				_seriesHost.RenderOpen(true);
				// Capacity is twice the visible record span; for example, records 10 to 60 reserve
				// room for 100 points.
				List<Point> points = new List<Point>((ParentControl.ParentPaintingComponent.LastVisibleRecord - ParentControl.ParentPaintingComponent.GetFirstVisibleRecord()) << 1);
				Point firstPoint = new Point();
				foreach (var value in indicatorOHLC.GetValues())
				{
					//6.)Determine the point to place
					points.Add(new Point(value.X2, value.Y2));

					//Keep the start point of the last value (for closing the series path)
					firstPoint.X = value.X1;
					firstPoint.Y = value.Y1;
				}

				//Close Series
				if (points.Count > 0)
					points.Add(firstPoint);

				// Smoothing runs after the closing point has been appended, so that point is
				// smoothed too.
				if (SmoothLineChart)
					points = MA(points, 2);

				//Add Points
				if (points.Count > 1) _seriesHost.Add(_hostUp, points);
				// The polyline and its point markers both use the up configuration; fewer than two
				// points draw nothing.
				if (points.Count > 1) _seriesHost.AddEllipse(_hostUp, points);
			}
			else
			{
				//5.)Iterate the data to populate the series
				bool notVolumeChart = _seriesType != SeriesTypeEnum.stVolumeChart;
				_seriesHost.RenderOpen(notVolumeChart);
				foreach (var value in indicatorOHLC.GetValues())
				{
					//6.)Determine the point to place
					switch (value.Brush)
					{
						// Each value becomes one segment from (X1,Y1) to (X2,Y2) in the
						// configuration its Brush selects; any other BrushType draws nothing.
						case BrushType.Up: _seriesHost.Add(_hostUp, new Point(value.X1, value.Y1), new Point(value.X2, value.Y2), 1); break;
						case BrushType.Normal: _seriesHost.Add(_hostNormal, new Point(value.X1, value.Y1), new Point(value.X2, value.Y2), 1); break;
						case BrushType.Down: _seriesHost.Add(_hostDown, new Point(value.X1, value.Y1), new Point(value.X2, value.Y2), 1); break;
					}
				}
			}

			// Closes the drawing opened in whichever branch ran.
			_seriesHost.RenderClose();
		}

		internal override DataManager.DataManager DM
		{
			get { return ParentControl.ParentPaintingComponent.DM; }
		}
	}
}
