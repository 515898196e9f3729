/*
 * Draws a series as a filled line area split by a horizontal base line at the panel's Y-axis base
 * value. Parts above the base use the up color and parts below use the down color. A run that
 * starts or ends on the base uses the axis base color. Paint calls PreparePaint, which sets the
 * mode flags and finds the close and open series, and then Plot. Plot walks the visible points,
 * cuts the path where it crosses the base and hands each piece to one reused VisualHost. The host
 * and its three styles are built on the first plot, changed by the Set* overrides and dropped by
 * RemovePaint.
 */
using JalvaDor.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;
using JalvaDor.PaintObjects;
using JalvaDor.Models;

namespace JalvaDor
{

	/// <summary>
	/// Linear Area
	/// </summary>
	public class LineArea : Series
	{
		/// <summary>
		/// Recomputed by PreparePaint on every paint and passed to LineAreaPoints in Plot.
		/// </summary>
		private bool _showVolume, _isNormal;
		/// <summary>
		/// Found by PreparePaint; _close may fall back to the pane's VolumeUpDownFollowSeries.
		/// </summary>
		private Series _close, _open;
		private VisualHost _vh;
		/// <summary>
		/// One style per side of the base line: below uses the down color, above the up color, on
		/// the base color. They stay null until the first Plot and after RemovePaint, and the Set*
		/// overrides test _vhcBelow for that.
		/// </summary>
		private VisualHostConfig _vhcBelow, _vhcAbove, _vhcOn;

		public LineArea(string name, SeriesTypeEnum seriesType, SeriesTypeOHLC seriesTypeOHLC, ChartPanel chartPanel)
			: base(name, seriesType, seriesTypeOHLC, chartPanel)

		{
			Init();

		}
		internal override void UnSubscribe()
		{
			base.UnSubscribe();
		}
		/// <summary>
		/// Force oscillator painting on parent paner
		/// </summary>
		public bool ForceOscilatorPaint { get; set; }
		/// <summary>
		/// Force linear painting currently ahndled by oscillator configuration
		/// </summary>
		public bool ForceLinearPaint { get; set; }
		/// <summary>
		/// Internal paint method
		/// </summary>
		internal override void Paint()
		{
			//Paint Only Last On Auto Update
			if (AutoUpdate || !_paint || LastRecordIndex < 0 || LastRecordIndex < ActivePanel.ChartPane.FirstVisibleRecord) return;
			// Reached only when not auto-updating, painting is on and the last record is at or
			// after the first visible one. PreparePaint must run before Plot because Plot reads
			// the flags and series it sets.
			InitPaintVariables(true);
			PreparePaint();
			PaintOnCanvas();
		}
		/// <summary>
		/// Draw Item on Panel
		/// </summary>
		private void PaintOnCanvas()
		{
			Plot();
		}
		/// <summary>
		/// Plot linear area (Plot data yo draw linear area on visual host then put the visual head in canvas)
		/// </summary>
		private void Plot()
		{
			LineAreaPoints lineAreaPoints = new LineAreaPoints(ActivePanel.ChartPane.FirstVisibleRecord, ActivePanel.ChartPane.LastVisibleRecord, _isNormal, _areaSetting, this, _showVolume);
			lineAreaPoints.ForceOscilatorPaint = ForceOscilatorPaint;
			lineAreaPoints.Close = _close;
			lineAreaPoints.Open = _open;
			lineAreaPoints.SeriesType = SeriesTypeOHLC;
			// A series without its own up or down color uses the pane's.
			Color upColor = UpColor == null ? ActivePanel.ChartPane.UpColor : (Color)UpColor;
			Color downColor = DownColor == null ? ActivePanel.ChartPane.DownColor : (Color)DownColor;
			Color middleColor = YAxisColorBase;

			// The host is created once and added to the viewport; later paints only resize it to
			// the viewport.
			if (_vh == null)
			{
				_vh = new VisualHost((int)ActivePanel.ViewPort.ActualWidth, (int)ActivePanel.ViewPort.ActualHeight) { Tag = this };
				ActivePanel.ViewPort.Children.Add(_vh);
				Canvas.SetZIndex(_vh, (int)PaintOrders.LineArea);

				_vhcBelow = new VisualHostConfig();
				_vhcAbove = new VisualHostConfig();
				_vhcOn = new VisualHostConfig();
			}
			else
			{
				_vh.Resize((int)ActivePanel.ViewPort.ActualWidth, (int)ActivePanel.ViewPort.ActualHeight);
			}

			_vh.RenderOpen(true);
			_vhcBelow.StrokeThickness = _vhcAbove.StrokeThickness = _vhcOn.StrokeThickness = LineThickness;
			// Host opacity is reset to 1 on every plot, so a value set by SetOpacity lasts only
			// until the next plot; the fills carry Opacity instead.
			_vh.Opacity = 1;

			JalvaDor.PaintObjects.Types.SetLineStroke(_vhcBelow, LineType);
			JalvaDor.PaintObjects.Types.SetLineStroke(_vhcOn, LineType);
			JalvaDor.PaintObjects.Types.SetLineStroke(_vhcAbove, LineType);

			_vhcBelow.Stroke = new SolidColorBrush(downColor);
			_vhcBelow.Stroke.Freeze();
			_vhcBelow.Fill = new SolidColorBrush(downColor);
			_vhcBelow.Fill.Opacity = Opacity;

			_vhcOn.Stroke = new SolidColorBrush(middleColor);
			_vhcOn.Fill = new SolidColorBrush(middleColor);
			_vhcOn.Fill.Opacity = Opacity;

			_vhcAbove.Stroke = new SolidColorBrush(upColor);
			_vhcAbove.Fill = new SolidColorBrush(upColor);
			_vhcAbove.Fill.Opacity = Opacity;

			_vhcAbove.Stroke.Freeze();

			List<Point> latests = new List<Point>();

			Point lastPoint = new Point();

			// middle is the screen Y of the base value. Screen Y grows downward, so a larger Y
			// lies below the base. Reading Value needs the panel's base value to be set, because
			// Value on an empty nullable throws.
			double middle = GetY(ActivePanel.YAxisColorsBaseOnValue.Value);
			Point middlePoint = new Point(0, middle);
			// The first run begins with a point on the base under the first sample. While
			// isFirstAdd holds, the stroke call skips that point so no vertical edge is drawn, and
			// the call with true still gets the full list.
			bool isFirstAdd = true;
			foreach (SeriesValueType item in lineAreaPoints.Points())
			{

				// A zero point means no sample has been seen yet, so the first run starts on the
				// base and then goes to the sample.
				if (lastPoint.X == 0 && lastPoint.Y == 0)
				{
					latests.Add(new Point(item.X1, middle));
					lastPoint = new Point(item.X1, item.Y1);
					latests.Add(new Point(item.X1, item.Y1));
				}
				else
				{
					if (item.Y1 > middle) // Point is below middle line
					{
						if (lastPoint.Y > middle)
						{
							latests.Add(new Point(item.X1, item.Y1));
						}
						else
						{
							if (lastPoint.Y < middle)
							{
								// Crossing from above to below: the run is closed at the crossing,
								// drawn with the up style, and a new run starts there. With base
								// 100, last (10, 80) and current (20, 120), X = 10 + 20 * 10 / 40
								// = 15.
								middlePoint.X = GetIntersectX(lastPoint, new Point(item.X1, item.Y1));
								latests.Add(middlePoint);

								if (isFirstAdd)
								{
									isFirstAdd = false;
									_vh.Add(_vhcAbove, latests.Skip(1).ToList());
								}
								else
								{
									_vh.Add(_vhcAbove, latests);
								}
								_vh.Add(_vhcAbove, latests, true);
							}
							else
							{
								// The previous sample sat on the base, so the run is closed on the
								// base at this X and drawn with the on style.
								middlePoint.X = item.X1;
								latests.Add(middlePoint);

								if (isFirstAdd)
								{
									isFirstAdd = false;
									_vh.Add(_vhcOn, latests.Skip(1).ToList());
								}
								else
								{
									_vh.Add(_vhcOn, latests);
								}
								_vh.Add(_vhcOn, latests, true);
							}
							latests.Clear();
							// Point is a struct, so the copy stored here does not change when
							// middlePoint.X is set again later.
							latests.Add(middlePoint);
							latests.Add(new Point(item.X1, item.Y1));
						}
					}
					else if (item.Y1 < middle) // Point is above middle line
					{
						if (lastPoint.Y < middle)
						{
							latests.Add(new Point(item.X1, item.Y1));
						}
						else
						{
							if (lastPoint.Y > middle)
							{
								// Mirror of the crossing above: a run below the base ends at the
								// crossing and is drawn with the down style.
								middlePoint.X = GetIntersectX(lastPoint, new Point(item.X1, item.Y1));
								latests.Add(middlePoint);
								if (isFirstAdd)
								{
									isFirstAdd = false;
									_vh.Add(_vhcBelow, latests.Skip(1).ToList());
								}
								else
								{
									_vh.Add(_vhcBelow, latests);
								}
								_vh.Add(_vhcBelow, latests, true);
							}
							else
							{
								middlePoint.X = item.X1;
								latests.Add(middlePoint);
								if (isFirstAdd)
								{
									isFirstAdd = false;
									_vh.Add(_vhcOn, latests.Skip(1).ToList());
								}
								else
								{
									_vh.Add(_vhcOn, latests);
								}
								_vh.Add(_vhcOn, latests, true);
							}
							latests.Clear();
							latests.Add(middlePoint);
							latests.Add(new Point(item.X1, item.Y1));
						}
					}
					else if (lastPoint.Y == middle)
					{
						// Both samples lie on the base, so the run just grows.
						latests.Add(new Point(item.X1, item.Y1));
					}
					else
					{
						// The sample lands on the base and closes the run, which gets the style of
						// the side the previous sample was on. The next run starts at this sample.
						latests.Add(new Point(item.X1, item.Y1));
						if (isFirstAdd)
						{
							isFirstAdd = false;
							_vh.Add(lastPoint.Y > middle ? _vhcBelow : _vhcAbove, latests.Skip(1).ToList());
						}
						else
						{
							_vh.Add(lastPoint.Y > middle ? _vhcBelow : _vhcAbove, latests);
						}
						_vh.Add(lastPoint.Y > middle ? _vhcBelow : _vhcAbove, latests, true);
						latests.Clear();
						latests.Add(new Point(item.X1, item.Y1));
					}
					lastPoint = new Point(item.X1, item.Y1);
				}
			}
			// The last run is stroked first. Then the base point under the last sample is added,
			// so the call with true gets a list that ends back on the base.
			if (latests.Count > 0)
			{
				VisualHostConfig vhc = lastPoint.Y > middle ? _vhcBelow : lastPoint.Y == middle ? _vhcOn : _vhcAbove;
				_vh.Add(vhc, isFirstAdd ? latests.Skip(1).ToList() : latests);
				latests.Add(new Point(lastPoint.X, middle));
				_vh.Add(vhc, latests, true);
			}


			_vh.RenderClose();

		}
		private void PreparePaint()
		{
			// Volume mode applies only when the pane shows volume and this series is the volume
			// series.
			_showVolume = ActivePanel.ChartPane.ShowVolume && SeriesTypeOHLC == SeriesTypeOHLC.Volume;
			_isNormal = false;
			if (!ForceOscilatorPaint)
			{
				if (!ForceLinearPaint)
				{
					// Without a forced mode, _isNormal turns on when any non-null value in the
					// visible range is negative. The upper bound is exclusive, so the last visible
					// record is not checked.
					for (int i = ActivePanel.ChartPane.FirstVisibleRecord; i < ActivePanel.ChartPane.LastVisibleRecord; i++)
					{
						if (this[i].Value == null || this[i].Value >= 0)
							continue;
						_isNormal = true;
						break;
					}
				}
			}
			else
				_isNormal = true;
			_close = ActivePanel.ChartPane.GetSeriesOHLCV(this, SeriesTypeOHLC.Close);
			_open = ActivePanel.ChartPane.GetSeriesOHLCV(this, SeriesTypeOHLC.Open);
			// Without a close series the pane's volume follow series is used; if that is missing
			// too, volume mode is turned off and the lookup stops.
			if (_close == null)
			{
				if (ActivePanel.ChartPane.VolumeUpDownFollowSeries == null)
				{
					_showVolume = false;
					return;
				}
				_close = ActivePanel.ChartPane.VolumeUpDownFollowSeries;
			}

		}
		/// <summary>
		/// Set stroke color
		/// </summary>
		internal override void SetStrokeColor()
		{
			if (_vhcBelow != null)
			{
				// One brush in the base color for all three styles; the next Plot sets the
				// per-side colors again.
				Brush brush = new SolidColorBrush(YAxisColorBase);
				_vhcBelow.Stroke = brush;
				_vhcOn.Stroke = brush;
				_vhcAbove.Stroke = brush;
			}
		}
		/// <summary>
		/// Set thickness
		/// </summary>
		internal override void SetStrokeThickness()
		{
			if (_vhcBelow != null)
			{
				_vhcBelow.StrokeThickness = _vhcOn.StrokeThickness = _vhcAbove.StrokeThickness = LineThickness;
			}
		}
		/// <summary>
		/// SetOpacity
		/// </summary>
		internal override void SetOpacity()
		{
			if (_vh != null)
			{
				_vh.Opacity = Opacity;
			}
		}
		/// <summary>
		/// SetTrokeType
		/// </summary>
		internal override void SetStrokeType()
		{
			if (_vhcBelow != null)
			{
				JalvaDor.PaintObjects.Types.SetLineStroke(_vhcBelow, LineType);
				JalvaDor.PaintObjects.Types.SetLineStroke(_vhcOn, LineType);
				JalvaDor.PaintObjects.Types.SetLineStroke(_vhcAbove, LineType);
			}
		}
		/// <summary>
		/// Remove paint from panel
		/// </summary>
		internal override void RemovePaint()
		{
			// Nulling the host and styles makes the next Plot build them again.
			if (_vhcBelow != null)
			{
				ActivePanel.ViewPort.Children.Remove(_vh);
				_vh.Dispose();
				_vh = null;
				_vhcAbove = null;
				_vhcBelow = null;
				_vhcOn = null;
			}
		}
		/// <summary>
		/// internal move
		/// </summary>
		/// <param name="chartPanel"></param>
		internal override void MoveToPanel(ChartPanel chartPanel)
		{
			// RemovePaint runs before ActivePanel changes, because it removes the host from the
			// current panel's viewport.
			RemovePaint();
			ActivePanel.DetachFromActivePanel(this);
			ActivePanel = chartPanel;
			ActivePanel.AttachToActivePanel(this);
			base.MoveToPanel(chartPanel);
		}

		#region Utilities

		/// <summary>
		/// Calculate intersect of two lines
		/// </summary>
		/// <param name="first">Previous point</param>
		/// <param name="second">Current point</param>
		/// <returns>X coordinate of the intersection</returns>
		private double GetIntersectX(Point first, Point second)
		{
			// When the two Y values are equal the formula below would divide by zero, so the
			// midpoint of the two X values is used instead.
			if (first.Y == second.Y)
				return (first.X + second.X) / 2;
			// Linear interpolation for the X where the segment reaches the base Y.
			double middle = GetY(ActivePanel.YAxisColorsBaseOnValue.Value);
			return first.X + (middle - first.Y) * (second.X - first.X) / (second.Y - first.Y);
		}

		public override string FormatYValueString
		{
			get
			{
				// The format is built from Pricesion, so 2 gives {0:f2} and two decimal places.
				return string.Format("{0:f" + Pricesion + "}", YValue);
			}
		}
		#endregion
	}
}
