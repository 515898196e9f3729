using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor.Commands;
using JalvaDor.LineStudies;
using JalvaDor.UserSettings.Defaults;
using DataObjects = JalvaDor.Serialization.DataObjects;

namespace JalvaDor
{
    /// <summary>
    /// The chart's drawings (line studies): a tool picked (<see cref="ProcessLineStudyInclusion"/>)
    /// waits in <see cref="LineStudyToAdd"/> until the pointer draws it on a panel; the drawn ones
    /// live on their panels, one of them selected at a time.
    /// </summary>
    public partial class StockChartX
    {
        private readonly DefaultSettings<StudyType, DataObjects.LineStudy> _lineStudyDefaults = new DefaultSettings<StudyType, DataObjects.LineStudy>(ls => ls.Type);
        private LineStudy _lineStudySelected;
        private int _lineStudiesLockCheckSuspended;
        private bool _symbolWatermark;
        private bool _lineStudySystemDefaultsLoaded;

        /// <summary>
        /// Raised when the user finished drawing a study.
        /// </summary>
        public event EventHandler<UserDrawingCompleteEventArgs> UserDrawingComplete;

        public class UserDrawingCompleteEventArgs : EventArgs
        {
            public UserDrawingCompleteEventArgs(LineStudy lineStudy)
            {
                LineStudy = lineStudy;
            }

            public LineStudy LineStudy { get; private set; }
        }

        /// <summary>
        /// The drawing the user selected; null while none is.
        /// </summary>
        public LineStudy LineStudySelected
        {
            get { return _lineStudySelected; }
            set
            {
                if (_lineStudySelected != null && _lineStudySelected != value)
                {
                    _lineStudySelected.Selected = false;
                }

                _lineStudySelected = value;
                if (value != null)
                {
                    value.Selected = true;
                }
            }
        }

        /// <summary>
        /// The tool picked and not yet drawn; the next press on a panel starts drawing it.
        /// </summary>
        public LineStudy LineStudyToAdd { get; set; }

        /// <summary>
        /// The drawings of all the panels.
        /// </summary>
        public IEnumerable<LineStudy> LineStudiesCollection
        {
            get { return _panelsContainer.Panels.SelectMany(p => p.LineStudiesCollection); }
        }

        public ClipBoard<LineStudy> LineStudyClipBoard
        {
            get { return ClipBoard<LineStudy>.Instance; }
        }

        /// <summary>
        /// The settings each kind of drawing starts with, per study type: the user's, else the
        /// library's.
        /// </summary>
        public DefaultSettings<StudyType, DataObjects.LineStudy> LineStudyDefaults
        {
            get
            {
                if (!_lineStudySystemDefaultsLoaded)
                {
                    _lineStudySystemDefaultsLoaded = true;
                    _lineStudyDefaults.LoadSystemDefault(StockChartX_LineStudiesParams.CreateSystemDefaults(LineStudyFont, LineStudyFontSize));
                }

                return _lineStudyDefaults;
            }
        }

        public bool HasAnyLockedLineStudies
        {
            get { return LineStudiesCollection.Any(s => s.IsLocked); }
        }

        public bool HasAnyUnlockedLineStudies
        {
            get { return LineStudiesCollection.Any(s => !s.IsLocked); }
        }

        public ChartPanel MainPanel
        {
            get { return GetMainPanel(); }
        }

        public string LineStudyFont
        {
            get { return GeneralConfig.Instance.LineStudiesFont ?? GeneralConfig.Default.LineStudiesFont; }
        }

        public int LineStudyFontSize
        {
            get { return GeneralConfig.Instance.LineStudiesFontSize > 0 ? GeneralConfig.Instance.LineStudiesFontSize : GeneralConfig.Default.LineStudiesFontSize; }
        }

        /// <summary>
        /// The decimals of the main panel's prices, which the drawings' labels show.
        /// </summary>
        public int ScalePrecision
        {
            get { return GetMainPanel().DecimalPrecision; }
        }

        public string DefaultDateTimeFormat
        {
            get { return IsIntraday ? "dd-MM-yyyy HH:mm" : "dd-MM-yyyy"; }
        }

        /// <summary>
        /// When the user last changed a drawing.
        /// </summary>
        public DateTime LastModificationTime { get; private set; }

        /// <summary>
        /// Whether the chart tells the user in a message box when a drawing cannot keep its bar
        /// reference.
        /// </summary>
        public bool ShowUserNotification { get; set; } = true;

        /// <summary>
        /// Shows the symbol and period in large faint letters behind the main panel's prices.
        /// </summary>
        public bool SymbolWatermark
        {
            get { return _symbolWatermark; }
            set
            {
                _symbolWatermark = value;
                Update(false);
            }
        }

        /// <summary>
        /// The date of the record <paramref name="date"/> falls in.
        /// </summary>
        public DateTime GetAproximateDateTime(DateTime date)
        {
            return RecordCount == 0 ? date : TimeStamps[Math.Min(GetIndexValidByDateTime(date), RecordCount - 1)];
        }

        public void SetLastModificationTime()
        {
            LastModificationTime = DateTime.Now;
        }

        /// <summary>
        /// Picks the drawing tool of <paramref name="studyType"/>: the next press on a panel draws
        /// it there (a tool being drawn is dropped, a measuring tool turned off).
        /// </summary>
        public void ProcessLineStudyInclusion(StudyType studyType)
        {
            if (_ruler != null)
            {
                _ruler.Active = false;
            }

            if (_variometer != null)
            {
                _variometer.Active = false;
            }

            if (LineStudyToAdd != null)
            {
                LineStudyToAdd.CancelPaint();
            }

            LineStudySelected = null;
            LineStudyToAdd = CreateLineStudy(studyType, CurrentPanel);
            if (LineStudyToAdd != null)
            {
                StartManualCrossHair();
            }
        }

        /// <summary>
        /// Opens the menu of the drawing tools at the pointer.
        /// </summary>
        public void LineStudyMenu()
        {
            var menu = new ContextMenu { PlacementTarget = this, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            foreach (var item in StockChartX_LineStudiesParams.LineStudiesTypes)
            {
                var studyType = item.StudyType;
                var menuItem = new MenuItem { Header = item.Name };
                menuItem.Click += (sender, e) => PickLineStudyTool(studyType);
                menu.Items.Add(menuItem);
            }

            menu.IsOpen = true;
        }

        /// <summary>
        /// A new drawing of <paramref name="studyType"/> on <paramref name="panel"/>, numbered
        /// after those of its kind; null for a type that is no drawing tool.
        /// </summary>
        public LineStudy CreateLineStudy(StudyType studyType, ChartPanel panel)
        {
            var item = StockChartX_LineStudiesParams.LineStudiesTypes.FirstOrDefault(p => p.StudyType == studyType);
            if (item == null)
            {
                return null;
            }

            var lineStudy = item.Create(Guid.NewGuid().ToString(), panel);
            lineStudy.CountByType = LineStudiesCollection.Count(s => s.StudyType == studyType) + 1;
            return lineStudy;
        }

        /// <summary>
        /// The saved forms of the drawings, for the chart's saved form.
        /// </summary>
        public List<DataObjects.LineStudy> SerializeLineStudies()
        {
            return LineStudiesCollection.Select(s => s.Serialize(null)).ToList();
        }

        /// <summary>
        /// Draws the saved drawings on their panels (the main panel when theirs is gone).
        /// </summary>
        public void DeserializeLineStudies(IEnumerable<DataObjects.LineStudy> lineStudies)
        {
            foreach (var saved in lineStudies)
            {
                var panel = saved.PanelIndex < PanelsCount ? GetPanelByIndex(saved.PanelIndex) : GetMainPanel();
                var lineStudy = CreateLineStudy(saved.Type, panel);
                if (lineStudy != null)
                {
                    lineStudy.Restore(saved);
                }
            }
        }

        /// <summary>
        /// The drawings' part of the chart's saved form.
        /// </summary>
        partial void SaveLineStudies(DataObjects.Chart chart)
        {
            chart.LineStudies = SerializeLineStudies();
        }

        /// <summary>
        /// The saved drawings take the place of the chart's.
        /// </summary>
        partial void RestoreLineStudies(DataObjects.Chart chart)
        {
            foreach (var lineStudy in LineStudiesCollection.ToList())
            {
                lineStudy.RemoveLineStudy();
            }

            DeserializeLineStudies(chart.LineStudies);
        }

        public void SuspendLineStudiesLockCheck()
        {
            _lineStudiesLockCheckSuspended++;
        }

        /// <summary>
        /// Ends a <see cref="SuspendLineStudiesLockCheck"/>; with <paramref name="check"/> the lock
        /// state of the drawings is told again.
        /// </summary>
        public void ResumeLineStudiesLockCheck(bool check)
        {
            if (_lineStudiesLockCheckSuspended > 0)
            {
                _lineStudiesLockCheckSuspended--;
            }

            if (check)
            {
                CheckLineStudiesLock();
            }
        }

        /// <summary>
        /// Tells whether any drawing is locked or unlocked, unless suspended.
        /// </summary>
        internal void CheckLineStudiesLock()
        {
            if (_lineStudiesLockCheckSuspended == 0)
            {
                OnPropertyChanged(nameof(HasAnyLockedLineStudies));
                OnPropertyChanged(nameof(HasAnyUnlockedLineStudies));
            }
        }

        internal void OnUserDrawingComplete(LineStudy lineStudy)
        {
            CheckLineStudiesLock();
            var handler = UserDrawingComplete;
            if (handler != null)
            {
                handler(this, new UserDrawingCompleteEventArgs(lineStudy));
            }
        }
    }
}
