/*
 * Fibonacci time study that adds two flags, ExtendTop and ExtendBottom, to the shared Fibonacci
 * base. Each flag raises a property-change notification when set. ApplySettings binds both flags
 * by name onto the time polyline shape. Serialize, Deserialize, ApplyDefault and Duplicate carry
 * the flags along with the base state. The Project to top and Project to bottom context-menu
 * entries toggle the flags.
 */
using System;
using System.Windows;
using JalvaDor.Framework;
using JalvaDor.Controls;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// Translation of ADAM fibonacci time study.
    /// </summary>
    public class FibonacciTime : FibonacciBase<FibonacciPolylineTime, JalvaDor.Serialization.DataObjects.FibonacciTime>
    {
        #region Properties
        /// <summary>
        /// These are the property names passed to OnPropertyChanged by the matching setters.
        /// </summary>
        public const string ExtendTopProperty = "ExtendTop";
        public const string ExtendBottomProperty = "ExtendBottom";

        private bool _extendTop;
        public bool ExtendTop
        {
            set
            {
                // The setter notifies on every assignment, even when the new value equals the old
                // one.
                _extendTop = value;
                OnPropertyChanged(ExtendTopProperty);
            }

            get
            {
                return _extendTop;
            }
        }
        private bool _extendBottom;
        public bool ExtendBottom
        {
            set
            {
                _extendBottom = value;
                OnPropertyChanged(ExtendBottomProperty);
            }
            get
            {
                return _extendBottom;
            }
        }

        public override string Name
        {
            get
            {
                return string.Format("{0} {1}", CultureResource.MENU_DRAWING_FIBONACCI_TIME_ABBREV, CountByType);
            }
        }
        #endregion

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public FibonacciTime(string key, ChartPanel chartPanel)
            : base(key, chartPanel)
        {
            _studyType = StudyType.FibonacciTime;
        }

        #region Serializable
        public override JalvaDor.Serialization.DataObjects.LineStudy Serialize(JalvaDor.Serialization.DataObjects.LineStudy serialized)
        {
             object obj = base.Serialize(serialized); //HACK: casting doesn't work unless it's an object
             // If the base returns a data object that is not FibonacciTime, the cast gives null
             // and the flags are skipped, but that object is still returned.
             JalvaDor.Serialization.DataObjects.FibonacciTime fibonacci = obj as JalvaDor.Serialization.DataObjects.FibonacciTime;
             if (fibonacci != null)
             {
                 fibonacci.ExtendTop = this.ExtendTop;
                 fibonacci.ExtendBottom = this.ExtendBottom;
             }
             return (JalvaDor.Serialization.DataObjects.LineStudy)obj; //HACK: casting doesn't work unless it's an object
        }

        public override void Deserialize(JalvaDor.Serialization.DataObjects.LineStudy source)
        {
            // The base state is restored first. The flags are then assigned through their setters,
            // so listeners are notified. A source that is not FibonacciTime makes both casts null
            // and leaves the current flags unchanged.
            base.Deserialize(source);

            JalvaDor.Serialization.DataObjects.FibonacciBase fibonacci = source as JalvaDor.Serialization.DataObjects.FibonacciTime;

            JalvaDor.Serialization.DataObjects.FibonacciTime time = fibonacci as JalvaDor.Serialization.DataObjects.FibonacciTime;

            if (time != null)
            {
                ExtendTop = time.ExtendTop;
                ExtendBottom = time.ExtendBottom;
            }
        }
        #endregion

        public override JalvaDor.Serialization.DataObjects.LineStudy ApplyDefault()
        {
            // When the base default is not FibonacciTime data, study is null, no flags change and
            // null is returned. Otherwise the default flags are applied through the setters.
            JalvaDor.Serialization.DataObjects.FibonacciBase study = base.ApplyDefault() as JalvaDor.Serialization.DataObjects.FibonacciTime;

            if (study != null)
            {
                ExtendTop = (study as JalvaDor.Serialization.DataObjects.FibonacciTime).ExtendTop;
                ExtendBottom = (study as JalvaDor.Serialization.DataObjects.FibonacciTime).ExtendBottom;
            }
            return study as JalvaDor.Serialization.DataObjects.FibonacciTime;
        }

        /// <summary>
        /// Load study type specific context menu.
        /// </summary>
        public override void CreateContextMenu()
        {
            // Entries appear in the order they are added, with separators splitting them into
            // edit, clipboard, projection and help groups.
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(CultureResource.MENU_LINE_STUDY_EDIT, new RoutedEventHandler(OnEdit)));
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(JalvaDor.Controls.MenuType.Separator));
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(Commands.CopyStudyCommand.Instance, CultureResource.MENU_LINE_STUDY_COPY));
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(CultureResource.MENU_LINE_STUDY_CUT, new RoutedEventHandler(OnCut)));            
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(CultureResource.MENU_LINE_STUDY_DELETE, new RoutedEventHandler(OnDelete)));
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(JalvaDor.Controls.MenuType.Separator));

            _menuCollection.Add(new JalvaDor.Controls.MenuAction(CultureResource.MENU_LINE_STUDY_REVERT_ORIENTATION, new RoutedEventHandler(OnRevertOrientation)));
            // Project to top and Project to bottom map to the handlers that flip ExtendTop and
            // ExtendBottom.
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(CultureResource.MENU_LINE_STUDY_PROJECT_TO_TOP, new RoutedEventHandler(OnProjectToTop)));
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(CultureResource.MENU_LINE_STUDY_PROJECT_TO_BOTTOM, new RoutedEventHandler(OnProjectToBottom)));
            _menuCollection.Add(new JalvaDor.Controls.MenuAction(JalvaDor.Controls.MenuType.Separator));

            _menuCollection.Add(new JalvaDor.Controls.MenuAction(CultureResource.MENU_LINE_STUDY_HELP, new RoutedEventHandler(OnHelp)));
        }

        public override LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            // A null or non-FibonacciTime result skips the copy and is returned as is. For a
            // FibonacciTime result, the flags are taken from this instance rather than from
            // source, and Repaint redraws the copy with them.
            FibonacciTime study = base.Duplicate(panel, source) as FibonacciTime;

            if (study is FibonacciTime)
            {
                study.ExtendTop = this.ExtendTop;
                study.ExtendBottom = this.ExtendBottom;
                study.Repaint();
            }

            return study; 
        }

        #region Event handlers

        /// <summary>
        /// Project to top click event.
        /// </summary>
        /// <param name="sender">Object that raises the event.</param>
        /// <param name="e">Event argument.</param>
        public void OnProjectToTop(object sender, EventArgs e)
        {
            // Each click inverts the flag, so a false value becomes true and a second click turns
            // it back to false. Both changes go through the notifying setter.
            ExtendTop = !ExtendTop;
        }

        /// <summary>
        /// Project to bottom click event
        /// </summary>
        /// <param name="sender">Object that raises the event.</param>
        /// <param name="e">Event argument.</param>
        public void OnProjectToBottom(object sender, EventArgs e)
        {
            ExtendBottom = !ExtendBottom;
        }
        #endregion

        #region Shape bindings
        protected override void ApplySettings(System.Windows.Shapes.Shape shape)
        {
            // Both flags on _shape are bound to this study's same-named properties before the base
            // settings are applied, so toggling a flag updates the drawn polyline.
            AddBindingSameName(_shape, FibonacciPolylineTime.ExtendTopProperty);
            AddBindingSameName(_shape, FibonacciPolylineTime.ExtendBottomProperty);
            base.ApplySettings(shape);
        }
        #endregion
    }
}
