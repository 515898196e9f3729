/*
 * Lays out a date-time chart axis on a ChartCanvas. DrawTicks walks the scale levels in order and
 * takes the first whose minor ticks, each claiming Step times a minimum spacing, fit the canvas
 * length. It then draws minor ticks and labels on layer 0 and, when the level has formats and a
 * major stepper, major ticks and labels on layer 1. The chosen level, the aligned first and last
 * ticks and the pixels-per-second scale stay in fields that ToPosition reads, so positions are
 * only meaningful after DrawTicks has run. Until SetMinimum or SetMaximum is called, DrawTicks
 * draws nothing.
 */
using System;
using System.Collections.Generic;

namespace App.Charting
{
	internal class TimeAxis
	{

        /// <summary>
        /// One candidate tick density, with its aligners for the range ends and its steppers for
        /// walking minor and major ticks.
        /// </summary>
        public class ScaleLevel
		{
			public string Name;
			/// <summary>
			/// Multiplier on the minimum label spacing: each minor tick of this level claims Step *
			/// minSpacing pixels, both when choosing the level and in the weighted layout.
			/// </summary>
			public int Step;
			public LabelFormatter Formatter;
			/// <summary>
			/// Maps the range minimum to the first tick; every level here returns the date
			/// unchanged.
			/// </summary>
			public DateAligner StartAligner;

			/// <summary>
			/// Rounds the range maximum up to the last tick, e.g. the 5-second aligner adds 3
			/// seconds to hh:mm:12 to reach hh:mm:15 and adds nothing to hh:mm:10.
			/// </summary>
			public DateAligner EndAligner;
			/// <summary>
			/// Major-label formats tried in order by FitLabel, longest first; a level without them
			/// or without MajorStepper gets no major layer.
			/// </summary>
			public string[] Formats;

			public StepAdvancer MinorStepper;
			public TickAdvancer MajorStepper;
		}

		public delegate string LabelFormatter(DateTime date);
		public delegate DateTime DateAligner(DateTime date);
		public delegate DateTime StepAdvancer(DateTime date);
		public delegate DateTime TickAdvancer(DateTime date);

		private DateTime _minimum;
		private DateTime _maximum;
		/// <summary>
		/// Stays false until a setter runs, and DrawTicks returns early while it is false.
		/// </summary>
		private bool _hasRange;

		/// <summary>
		/// Optional per-time weights; while any exist, minor ticks are spaced by weight instead of
		/// by time, and ToPosition throws.
		/// </summary>
		private readonly Dictionary<DateTime, double> _weights = new Dictionary<DateTime, double>();
		/// <summary>
		/// Ordered from the longest pattern to the shortest, so FitLabel picks the most detailed
		/// label that fits.
		/// </summary>
		public static string[] DefaultFormats = new string[] { " MMMM d HH:mm", " MMM d HH:mm", " d HH:mm:ss", " d HH:mm", " d HH:mm", " HH:mm:ss", " d", " ss" };

		/// <summary>
		/// Levels are ordered by non-decreasing minor step, so DrawTicks, which takes the first
		/// level that fits, ends up with the finest density the canvas can hold.
		/// </summary>
		private readonly List<ScaleLevel> _levels = new List<ScaleLevel>()
		{
			new ScaleLevel()
			{
				// Major steppers jump to the next boundary: 10:15:42 advances 18 seconds to
				// 10:16:00, March 20 advances 31 - 20 + 1 = 12 days to April 1, and month 5
				// advances 12 - 5 + 1 = 8 months to January of the next year.
				Name = "1 second",
				Step = 2,
				Formatter = (date) => date.ToString("HH:mm:ss"),
				StartAligner = (date) => date,
				EndAligner = (date) => date,
				MinorStepper = (date) => date.AddSeconds(1d),
				Formats = DefaultFormats,
				MajorStepper = (time) => time.Second == 0d ? time.AddSeconds(60d) : time.AddSeconds(60d - time.Second)
			},
			new ScaleLevel()
			{
				Name = "5 seconds",
				Step = 2,
				Formatter = (date) => date.ToString("HH:mm:ss"),
				StartAligner = (date) => date,
				EndAligner = (date) => date.AddSeconds(date.Second % 5 == 0d ? 0d : 5d - date.Second % 5),
				MinorStepper = (date) => date.AddSeconds(5d),
				Formats = DefaultFormats,
				MajorStepper = (time) => time.Second == 0d ? time.AddSeconds(60d) : time.AddSeconds(60d - time.Second)
			},
			new ScaleLevel()
			{
				Name = "10 seconds",
				Step = 2,
				Formatter = (date) => date.ToString("HH:mm:ss"),
				StartAligner = (date) => date,
				EndAligner = (date) => date.AddSeconds(date.Second % 5 == 0d ? 0d : 5d - date.Second % 5),
				MinorStepper = (date) => date.AddSeconds(10d),
				Formats = DefaultFormats,
				MajorStepper = (time) => time.Second == 0d ? time.AddSeconds(60d) : time.AddSeconds(60d - time.Second)
			},
			new ScaleLevel()
			{
				Name = "1 minute",
				Step = 2,
				Formatter = (date) => date.ToString(" d HH:mm"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Minute).AddMinutes(1d),
				MinorStepper = (date) => date.AddMinutes(1d),
				Formats = DefaultFormats,
				MajorStepper = (time) => time.Minute == 0d ? time.AddMinutes(60d) : time.AddMinutes(60d - time.Minute)
			},
			new ScaleLevel()
			{
				Name = "2 minutes",
				Step = 2,
				Formatter = (date) => date.ToString(" d HH:mm"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Minute).AddMinutes(1d),
				MinorStepper = (date) => date.AddMinutes(5d),
				Formats = DefaultFormats,
				MajorStepper = (time) => time.Minute == 0d ? time.AddMinutes(60d) : time.AddMinutes(60d - time.Minute)
			},
			new ScaleLevel()
			{
				Name = "5 minutes",
				Step = 2,
				Formatter = (date) => date.ToString(" d HH:mm"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Minute).AddMinutes(1d),
				MinorStepper = (date) => date.AddMinutes(10d),
				Formats = DefaultFormats,
				MajorStepper = (time) => time.Minute == 0d ? time.AddMinutes(60d) : time.AddMinutes(60d - time.Minute)
			},
			new ScaleLevel()
			{
				Name = "10 minutes",
				Step = 2,
				Formatter = (date) => date.ToString(" HH:mm"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Hour).AddHours(1d),
				Formats = new string[] { " MMMM d HH:mm", " MMM d HH:mm", " MMMM d", " MMM d", " d" },
				MinorStepper = (date) => date.AddHours(1d),
				MajorStepper = (time) => time.Hour == 0d ? time.AddHours(24d) : time.AddHours(24d - time.Hour)
			},
			new ScaleLevel()
			{
				Name = "15 minutes",
				Step = 2,
				Formatter = (date) => date.ToString(" HH:mm"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Hour).AddHours(1d),
				Formats = new string[] { " MMMM d HH:mm", " MMM d HH:mm", " MMMM d", " MMM d", " d" },
				MinorStepper = (date) => date.AddHours(4d),
				MajorStepper = (time) => time.Hour == 0d ? time.AddHours(24d) : time.AddHours(24d - time.Hour)
			},
			new ScaleLevel()
			{
				Name = "30 minutes",
				Step = 2,
				Formatter = (date) => date.ToString(" HH:mm"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Hour).AddHours(1d),
				Formats = new string[] { " MMMM d HH:mm", " MMM d HH:mm", " MMMM d", " MMM d", " d" },
				MinorStepper = (date) => date.AddHours(6d),
				MajorStepper = (time) => time.Hour == 0d ? time.AddHours(24d) : time.AddHours(24d - time.Hour)
			},
			new ScaleLevel()
			{
				Name = "1 hour",
				Step = 2,
				Formatter = (date) => date.ToString(" d"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Day).AddDays(1d),
				Formats = new string[] { " MMMM d", " MMM d", " MMMM", " d" },
				MinorStepper = (date) => date.AddDays(1d),
				MajorStepper = (time) => time.Date.Day == 1 ? time.AddMonths(1) : time.AddDays(DateTime.DaysInMonth(time.Year, time.Month) - time.Day + 1)
			},
			new ScaleLevel()
			{
				Name = "4 hours",
				Step = 2,
				Formatter = (date) => date.ToString(" d"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Day).AddDays(1d),
				Formats = new string[] { " MMMM d", " MMM d", " MMMM", " d" },
				MinorStepper = (date) => date.AddDays(7d),
				MajorStepper = (time) => time.Date.Day == 1 ? time.AddMonths(1) : time.AddDays(DateTime.DaysInMonth(time.Year, time.Month) - time.Day + 1)
			},
			new ScaleLevel()
			{
				Name = "1 day",
				Step = 9,
				Formatter = (date) => { string text = date.ToString(" MMM d"); return text.Substring(0, Math.Min(9, text.Length)); },
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Day).AddDays(DateTime.DaysInMonth(date.Year, date.Month) / 2),
				Formats = new string[] { " yyyy", " yyyy" },
				MinorStepper = (date) => date.AddMonths(1),
				MajorStepper = (time) => time.Month == 1 ? time.AddYears(1) : time.AddMonths(12 - time.Month + 1)
			},
			new ScaleLevel()
			{
				Name = "1 week",
				Step = 3,
				Formatter = (date) => date.ToString(" MMMM"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Day).AddDays(DateTime.DaysInMonth(date.Year, date.Month) / 2),
				Formats = new string[] { " yyyy", " yyyy" },
				MinorStepper = (date) => date.AddMonths(1),
				MajorStepper = (time) => time.Month == 1 ? time.AddYears(1) : time.AddMonths(12 - time.Month + 1)
			},
			new ScaleLevel()
			{
				Name = "2 weeks",
				Step = 1,
				Formatter = (date) => date.ToString(" MMMM").Substring(0, 2),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Day).AddDays(DateTime.DaysInMonth(date.Year, date.Month) / 2),
				Formats = new string[] { " yyyy", " yyyy" },
				MinorStepper = (date) => date.AddMonths(1),
				MajorStepper = (time) => time.Month == 1 ? time.AddYears(1) : time.AddMonths(12 - time.Month + 1)
			},
			new ScaleLevel()
			{
				Name = "1 month",
				Step = 3,
				Formatter = (date) => date.ToString(" MMMM").Substring(0, 3),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Day).AddDays(DateTime.DaysInMonth(date.Year, date.Month) / 2),
				Formats = new string[] { " yyyy", " yyyy" },
				MinorStepper = (date) => date.AddMonths(3),
				MajorStepper = (time) => time.Month == 1 ? time.AddYears(1) : time.AddMonths(12 - time.Month + 1)
			},
			new ScaleLevel()
			{
				Name = "3 months",
				Step = 4,
				Formatter = (date) => date.ToString(" yyyy"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Month).AddMonths(2),
				MinorStepper = (date) => date.AddYears(1)
			},
			new ScaleLevel()
			{
				Name = "1 year",
				Step = 2,
				Formatter = (date) => date.ToString(" yyyy"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Month).AddMonths(2),
				MinorStepper = (date) => date.AddYears(1)
			},
			new ScaleLevel()
			{
				Name = "5 years",
				Step = 4,
				Formatter = (date) => date.ToString(" yyyy"),
				StartAligner = (date) => date,
				EndAligner = (date) => DateRounding.Floor(date, DateRounding.TimeUnit.Month).AddMonths(2),
				MinorStepper = (date) => date.AddYears(10)
			}
		};


        public DateTime GetMinimum() => _minimum;
		public void SetMinimum(DateTime value)
		{
			_minimum = value;
			_hasRange = true;
		}
		public DateTime GetMaximum() => _maximum;
		public void SetMaximum(DateTime value)
		{
			_maximum = value;
			_hasRange = true;
		}

		public void ClearWeights() => _weights.Clear();
		/// <summary>
		/// Accepts only times within the inclusive range, so both ends must be set first; adding
		/// the same time again replaces its weight.
		/// </summary>
		public void AddWeight(DateTime time, double weight)
		{
			if (time < GetMinimum() || time > GetMaximum()) throw new ArgumentOutOfRangeException("rDF98Xz47M(time)");
			_weights[time] = weight;
		}
		public DateTime GetFirstTick() => _firstTick;
		private void SetFirstTick(DateTime value) => _firstTick = value;
		private DateTime _firstTick;

		public DateTime GetLastTick() => _lastTick;
		private void SetLastTick(DateTime value) => _lastTick = value;
		private DateTime _lastTick;

		public ScaleLevel GetActiveLevel() => _activeLevel;
		private void SetActiveLevel(ScaleLevel value) => _activeLevel = value;
		private ScaleLevel _activeLevel;

		/// <summary>
		/// Pixels per second, the canvas length divided by the span from first to last tick,
		/// written by DrawTicks.
		/// </summary>
		private double _scale;

		/// <summary>
		/// Converts a time to a pixel offset from the first tick using the scale from the last
		/// DrawTicks call; only the unweighted layout is handled.
		/// </summary>
		public double ToPosition(DateTime dateTime)
		{
			if (_weights.Count == 0)
			{
				return (dateTime - GetFirstTick()).TotalSeconds * _scale;
			}
			else throw new NotSupportedException();
		}
		public void DrawTicks(ChartCanvas canvas)
		{
			if (!_hasRange || _minimum == DateTime.MinValue || _minimum == DateTime.MaxValue) return;
			// Minimum room for one label is 1.2 times the width of a single digit.
			double minSpacing = canvas.MeasureText("1") * 1.2d;
			// Cleared so that a failed search leaves no level from an earlier call.
			SetActiveLevel(null);
			double length = canvas.GetLength();
			DateTime tick;
			string label;
			double lastLabelWidth;
			DateTime pending;
			foreach (ScaleLevel level in _levels)
			{
				// The first and last ticks are written for every level tried, so after the loop
				// they belong to the level that was chosen.
				SetFirstTick(level.StartAligner(_minimum));
				SetLastTick(level.EndAligner(_maximum));
				tick = GetFirstTick();
				double used = 0d;
				// Counts ticks until they either overrun the length or pass the last tick; with
				// length 300 and 24 pixels per tick, ticks 0..11 s use 288 and fit, while 0..12 s
				// reach 312 and the level is rejected.
				while (used <= length && tick <= GetLastTick())
				{
					used += level.Step * minSpacing;
					tick = level.MinorStepper(tick);
				}
				if (used > length) continue;
				SetActiveLevel(level);
				break;
			}
			// No level fits the length, so nothing is drawn.
			if (GetActiveLevel() == null) return;
			canvas.SetTickLayer(0);
			double totalSeconds = (GetLastTick() - GetFirstTick()).TotalSeconds;
			_scale = length / totalSeconds;
			tick = GetFirstTick();
			if (_weights.Count == 0)
			{
				// Minor ticks are spaced in proportion to elapsed time from the first tick.
				for (; tick <= GetLastTick(); tick = GetActiveLevel().MinorStepper(tick))
				{
					double position = (tick - GetFirstTick()).TotalSeconds * _scale;
					canvas.DrawTick((float)position, true, 0);

					label = GetActiveLevel().Formatter(tick);
					// The last tick gets no label, and any label that would run past the end of
					// the axis is dropped.
					if (tick < GetLastTick() && position + canvas.MeasureText(label) < length) canvas.DrawLabel((float)position, label, 0);
				}
			}
			else
			{
				double totalWeight = 0d;
				foreach (KeyValuePair<DateTime, double> entry in _weights)
				{
					totalWeight += entry.Value;
				}
				double offset = 0d;
				foreach (KeyValuePair<DateTime, double> entry in _weights)
				{
					double weight = entry.Value;
					// Each entry's share of the length follows its weight, e.g. weights 1 and 3 on
					// 400 pixels give widths of 100 and 300.
					double width = weight * length / totalWeight;
					// An entry narrower than one tick's spacing is skipped and gets no tick or
					// label.
					if (GetActiveLevel().Step * minSpacing > width) continue;
					canvas.DrawTick((float)offset, true, 0);
					canvas.DrawLabel((float)offset, GetActiveLevel().Formatter(entry.Key), 0);
					offset += width;
				}
			}
			// The coarsest levels define no major layer, so drawing stops after the minor ticks.
			if (GetActiveLevel().Formats == null || GetActiveLevel().MajorStepper == null) return;
			canvas.SetTickLayer(1);
			tick = GetFirstTick();
			lastLabelWidth = 0d;
			// DateTime.MinValue marks that no major label is waiting to be drawn.
			pending = DateTime.MinValue;
			for (; tick <= GetLastTick(); tick = GetActiveLevel().MajorStepper(tick))
			{
				// The first tick always sits at position 0, and its label may use the whole
				// length.
				if (tick == GetFirstTick())
				{
					canvas.DrawTick(0f, true, 1);
					label = FitLabel(canvas, length, tick, GetActiveLevel().Formats, out lastLabelWidth);
					if (label != string.Empty) canvas.DrawLabel(0f, label, 1);
				}
				else
				{
					double position = (tick - GetFirstTick()).TotalSeconds * _scale;
					// A tick at or before the width of the label drawn last is skipped entirely.
					if (position <= lastLabelWidth) continue;
					canvas.DrawTick((float)position, true, 1);
					// Each label is drawn one tick late, because its room only becomes known once
					// the following tick's position is known.
					if (pending == DateTime.MinValue) pending = tick;
					else
					{
						DrawMajorLabel(canvas, length, tick, _scale, out lastLabelWidth, pending);
						pending = tick;
					}
				}
			}
			if (pending == DateTime.MinValue) return;
			// After the loop, tick is the first step past the last tick, and DrawMajorLabel clips
			// the remaining room to the axis length.
			DrawMajorLabel(canvas, length, tick, _scale, out lastLabelWidth, pending);
		}
		/// <summary>
		/// Draws the major label for current in the room between current and next.
		/// </summary>
		private void DrawMajorLabel(ChartCanvas canvas, double length, DateTime next, double scale, out double labelWidth, DateTime current)
		{
			double space = (next - current).TotalSeconds * scale;
			double position = (current - GetFirstTick()).TotalSeconds * scale;
			// Keeps the label inside the axis: at position 250 with 80 pixels of room on a
			// 300-pixel axis, the room drops to 50.
			space = position + space < length ? space : length - position;
			string label = FitLabel(canvas, space, current, GetActiveLevel().Formats, out labelWidth);
			if (label != string.Empty) canvas.DrawLabel((float)position, label, 1);
		}
		/// <summary>
		/// Returns the first format whose rendered text is strictly narrower than space and reports
		/// that width.
		/// </summary>
		private static string FitLabel(ChartCanvas canvas, double space, DateTime date, IEnumerable<string> formats, out double labelWidth)
		{
			labelWidth = 0d;
			foreach (string format in formats)
			{
				string text = date.ToString(format);
				double width = canvas.MeasureText(text);
				if (width >= space) continue;
				labelWidth = width;
				return text;
			}
			// No format fits, so the caller draws nothing and the reported width stays 0.
			return string.Empty;
		}
	}
}
