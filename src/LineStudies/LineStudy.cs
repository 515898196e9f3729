using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using JalvaDor.Controls;
using JalvaDor.Factory;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization;
using JalvaDor.UserSettings.Defaults;

namespace JalvaDor.LineStudies
{
    /// <summary>
    /// A drawing on a chart panel. It is anchored to two chart points (a date and a price each),
    /// which keep its place when the chart zooms, scrolls or gets new bars; each kind paints its
    /// own shape from them (<see cref="CreatePaint"/>, <see cref="Update"/>), moves it
    /// (<see cref="Move"/>) and resizes it by its selection dots. The arrow keys nudge the
    /// selected one a pixel at a time.
    /// </summary>
    public abstract partial class LineStudy : INotifyPropertyChanged, IDataClipBoard<LineStudy>,
        IDefaultManageable<Serialization.DataObjects.LineStudy>, ISerializer<Serialization.DataObjects.LineStudy>, IDuplicable
    {
        /// <summary>
        /// A handle of the selected study: dragging it resizes the study at its corner (MoveAll
        /// moves it).
        /// </summary>
        public class SelectionDotInfo
        {
            public SelectionDotInfo()
            {
                Clickable = true;
            }

            public SelectionDotInfo(Corner corner, Point position)
                : this()
            {
                Corner = corner;
                Position = position;
            }

            public Corner Corner { get; set; }

            public Point Position { get; set; }

            public bool Clickable { get; set; }

            public Cursor ForceCursor { get; set; }

            public Brush DotColor { get; set; }
        }

        /// <summary>
        /// The width of a study's name in the editor's list, with the list's scroll bar shown or not.
        /// </summary>
        public const double DEFAULT_COLUMN_WIDTH_SCROLL_VISIBLE = 130;
        public const double DEFAULT_COLUMN_WIDTH_SCROLL_COLLAPSED = 147;

        private const double SelectionDotSize = 7;

        protected StudyType _studyType = StudyType.Unknown;
        protected StockChartX _chartX;
        protected readonly List<MenuAction> _menuCollection = new List<MenuAction>();

        private readonly List<Rectangle> _selectionDots = new List<Rectangle>();
        private ChartPanel _panel;
        private ChartPoint _startPoint;
        private ChartPoint _endPoint;
        private Brush _stroke;
        private double _strokeThickness = 1;
        private LinePattern _strokeType = LinePattern.Solid;
        private bool _selected;
        private bool _isLocked;
        private bool _virtualPoints;
        private double _studyColumnWidth = DEFAULT_COLUMN_WIDTH_SCROLL_COLLAPSED;

        protected LineStudy()
        {
        }

        protected LineStudy(string key, ChartPanel chartPanel)
        {
            Key = key;
            SetChartPanel(chartPanel);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Key { get; set; }

        public StudyType StudyType
        {
            get { return _studyType; }
        }

        public StockChartX Chart
        {
            get { return _chartX; }
        }

        public ChartPanel Panel
        {
            get { return _panel; }
        }

        /// <summary>
        /// The canvas the study's shape and selection dots are on.
        /// </summary>
        public ExtendableCanvas Parent
        {
            get { return _panel == null ? null : _panel._rootCanvas; }
        }

        public ChartPoint StartPoint
        {
            get { return _startPoint; }
            set { _startPoint = value; }
        }

        public ChartPoint EndPoint
        {
            get { return _endPoint; }
            set { _endPoint = value; }
        }

        /// <summary>
        /// Where the pointer pressed when the drawing began.
        /// </summary>
        public Point StartLocation { get; set; }

        public DrawWorFlow DrawAction { get; set; }

        /// <summary>
        /// The study's number among those of its kind on the chart; -1 for tools outside that
        /// numbering.
        /// </summary>
        public int CountByType { get; set; }

        public bool TooltipEnabled { get; set; } = true;

        /// <summary>
        /// Whether the editor shows the study's appearance page.
        /// </summary>
        public bool HasAppearanceSettings { get; set; }

        /// <summary>
        /// Whether the user chose the colour; otherwise it follows the colour scheme.
        /// </summary>
        public bool IsCustomizedColor { get; set; }

        public double StudyColumnWidth
        {
            get { return _studyColumnWidth; }
            set
            {
                _studyColumnWidth = value;
                OnPropertyChanged("StudyColumnWidth");
            }
        }

        public virtual string Name
        {
            get { return string.Format("{0} {1}", StudyType.ToStringCulture(), CountByType); }
        }

        public virtual Brush DefaultColor
        {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.Lines); }
        }

        /// <summary>
        /// The shape the study paints; null until <see cref="CreatePaint"/>.
        /// </summary>
        public abstract UIElement Element { get; }

        public virtual Cursor Cursor
        {
            get { return Cursors.Cross; }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                ShowSelection(value);
                OnPropertyChanged("Selected");
            }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                _isLocked = value;
                OnPropertyChanged("IsLocked");
            }
        }

        public Brush Stroke
        {
            get { return _stroke; }
            set
            {
                _stroke = value;
                OnPropertyChanged("Stroke");
            }
        }

        public double StrokeThickness
        {
            get { return _strokeThickness; }
            set
            {
                _strokeThickness = value;
                OnPropertyChanged("StrokeThickness");
            }
        }

        public LinePattern StrokeType
        {
            get { return _strokeType; }
            set
            {
                _strokeType = value;
                OnPropertyChanged("StrokeType");
            }
        }

        #region Drawing

        /// <summary>
        /// Starts drawing at <paramref name="startPoint"/>: both points there, the shape created
        /// with the kind's defaults.
        /// </summary>
        public virtual void StartPaint(Point startPoint = new Point())
        {
            DrawAction = DrawWorFlow.Paint;
            StartLocation = startPoint;
            StartPoint.XPixel = startPoint.X;
            StartPoint.YPixel = startPoint.Y;
            EndPoint.XPixel = startPoint.X;
            EndPoint.YPixel = startPoint.Y;
            CreatePaint();
            ApplyDefault();
            Update();
        }

        /// <summary>
        /// The pointer moved while drawing: the end point follows it.
        /// </summary>
        public virtual void Painting(Point currentPoint)
        {
            DrawAction = DrawWorFlow.Paint;
            EndPoint.XPixel = currentPoint.X;
            EndPoint.YPixel = currentPoint.Y;
            Update();
        }

        /// <summary>
        /// The drawing is done: the study joins its panel and the chart stops adding it. One that
        /// selected itself while drawn (a single-point tool) is the chart's selected one.
        /// </summary>
        public virtual void EndPaint()
        {
            if (!Panel.LineStudiesCollection.Contains(this))
            {
                Panel.LineStudiesCollection.Add(this);
            }

            if (Selected)
            {
                Chart.LineStudySelected = this;
            }

            if (Chart.LineStudyToAdd == this)
            {
                Chart.LineStudyToAdd = null;
                Chart.StopManualCrossHair();
            }

            EndMove();
            SetToolTip();
            Chart.SetLastModificationTime();
            Chart.OnUserDrawingComplete(this);
        }

        /// <summary>
        /// Drops a study being drawn (Esc).
        /// </summary>
        public void CancelPaint()
        {
            OnCancelled();
        }

        protected virtual void OnCancelled()
        {
            RemoveLineStudy();
        }

        /// <summary>
        /// Creates the study's shape on its panel.
        /// </summary>
        protected abstract void CreatePaint();

        /// <summary>
        /// Binds the shape's stroke to the study's colour, thickness and line pattern.
        /// </summary>
        protected virtual void ApplySettings(Shape shape)
        {
            if (Stroke == null)
            {
                Stroke = DefaultColor;
            }

            AddBinding(shape, Shape.StrokeProperty, "Stroke", null);
            AddBinding(shape, Shape.StrokeThicknessProperty, "StrokeThickness", null);
            AddBinding(shape, Shape.StrokeDashArrayProperty, "StrokeType", StrokeTypeConverter.GetInstance());
            System.Windows.Controls.Panel.SetZIndex(shape, ZIndexConstants.LineStudies);
        }

        /// <summary>
        /// Puts the shape where the points are; the base recomputes the points' pixels from their
        /// dates and prices.
        /// </summary>
        internal virtual void Update()
        {
            if (Chart.RecordCount == 0)
            {
                return;
            }

            StartPoint.UpdatePixel();
            EndPoint.UpdatePixel();
        }

        /// <summary>
        /// Paints the study again after its settings changed.
        /// </summary>
        public void Repaint()
        {
            if (Element == null)
            {
                return;
            }

            Update();
            Element.InvalidateVisual();
        }

        /// <summary>
        /// Follows the pixels of the points after the chart scrolled or zoomed.
        /// </summary>
        internal void UpdatePosition()
        {
            if (Element == null)
            {
                return;
            }

            if (Chart.RecordCount > 0)
            {
                StartPoint.UpdatePixel();
                EndPoint.UpdatePixel();
            }

            Update();
        }

        /// <summary>
        /// A move or resize ended: the position engine takes the new points (a proportional one its
        /// factors), then the study settles (a magnetic one snaps to its bars).
        /// </summary>
        internal void EndMove()
        {
            Update();
            DrawAction = DrawWorFlow.Update;
            Update();
        }

        public virtual void RefreshFontStyle()
        {
        }

        /// <summary>
        /// Follows the colour scheme, unless the user chose the colour.
        /// </summary>
        public virtual void UpdateDefaultColor()
        {
            if (!IsCustomizedColor)
            {
                Stroke = DefaultColor;
            }
        }

        /// <summary>
        /// Lets the points lie before the first bar, on dates the chart counts back to.
        /// </summary>
        protected void EnableVirtualPoint(bool value)
        {
            _virtualPoints = value;
            if (StartPoint != null)
            {
                StartPoint.VirtualPoint = value;
                EndPoint.VirtualPoint = value;
            }
        }

        /// <summary>
        /// Moves the study onto <paramref name="chartPanel"/>, its points with it.
        /// </summary>
        internal virtual void SetChartPanel(ChartPanel chartPanel)
        {
            _panel = chartPanel;
            _chartX = chartPanel.Chart;
            _startPoint = CreatePoint(_startPoint);
            _endPoint = CreatePoint(_endPoint);
        }

        /// <summary>
        /// Takes the study off its panel.
        /// </summary>
        internal virtual void RemoveLineStudy()
        {
            if (Selected)
            {
                Selected = false;
            }

            if (Element != null && Parent.Children.Contains(Element))
            {
                Parent.Children.Remove(Element);
            }

            Panel.LineStudiesCollection.Remove(this);
            if (Chart.LineStudySelected == this)
            {
                Chart.LineStudySelected = null;
            }

            Chart.SetLastModificationTime();
            Chart.CheckLineStudiesLock();
        }

        private ChartPoint CreatePoint(ChartPoint from)
        {
            var point = new ChartPoint(_panel) { VirtualPoint = _virtualPoints };
            if (from != null)
            {
                point.XDateTime = from.XDateTime;
                point.YPrice = from.YPrice;
            }

            return point;
        }

        private void SetToolTip()
        {
            var element = Element as FrameworkElement;
            if (TooltipEnabled && element != null)
            {
                element.ToolTip = Name;
            }
        }

        #endregion

        #region Selection, moving and resizing

        /// <summary>
        /// Shows the selection dots (<see cref="GetSelectionPointsInfo"/>) or takes them off.
        /// </summary>
        protected virtual void ShowSelection(bool value = false)
        {
            foreach (var dot in _selectionDots)
            {
                Parent.Children.Remove(dot);
            }

            _selectionDots.Clear();
            if (!value || Element == null || Parent == null)
            {
                return;
            }

            foreach (var info in GetSelectionPointsInfo())
            {
                var dot = new Rectangle
                {
                    Width = SelectionDotSize,
                    Height = SelectionDotSize,
                    Fill = info.DotColor ?? Stroke ?? Brushes.Black,
                    Tag = info,
                    IsHitTestVisible = info.Clickable,
                    Cursor = info.ForceCursor ?? GetCursor(info.Corner)
                };
                Canvas.SetLeft(dot, info.Position.X - SelectionDotSize / 2);
                Canvas.SetTop(dot, info.Position.Y - SelectionDotSize / 2);
                System.Windows.Controls.Panel.SetZIndex(dot, ZIndexConstants.CrossHairs);
                Parent.Children.Add(dot);
                _selectionDots.Add(dot);
            }
        }

        /// <summary>
        /// The dots of the selected study: by default one at each point.
        /// </summary>
        internal virtual IEnumerable<SelectionDotInfo> GetSelectionPointsInfo()
        {
            return new List<SelectionDotInfo>
            {
                new SelectionDotInfo(Corner.TopLeft, StartPoint.ToPoint()),
                new SelectionDotInfo(Corner.BottomRight, EndPoint.ToPoint())
            };
        }

        internal abstract void Move(Vector drag);

        /// <summary>
        /// The arrow keys nudge the selected study a pixel; a locked one stays, as under the pointer.
        /// </summary>
        public void MoveXPixel(ChartPanel.MoveDirectionEnum direction)
        {
            if (IsLocked)
            {
                return;
            }

            Move(new Vector(direction == ChartPanel.MoveDirectionEnum.Left ? -1 : 1, 0));
        }

        public void MoveYPixel(ChartPanel.MoveDirectionEnum direction)
        {
            if (IsLocked)
            {
                return;
            }

            Move(new Vector(0, direction == ChartPanel.MoveDirectionEnum.Up ? -1 : 1));
        }

        /// <summary>
        /// The dot at <paramref name="corner"/> was dragged to <paramref name="newPosition"/>.
        /// </summary>
        internal virtual void Resize(Corner corner, Point newPosition)
        {
            DrawAction = DrawWorFlow.Resize;
            OnResizing(corner, newPosition);
            OnResize(corner, newPosition);
        }

        /// <summary>
        /// Moves the points that the dot at <paramref name="corner"/> stands for: the start point
        /// is the top left, the end point the bottom right.
        /// </summary>
        protected virtual void OnResizing(Corner corner, Point newPosition)
        {
            var x = newPosition.X;
            var y = newPosition.Y;
            switch (corner)
            {
                case Corner.TopLeft:
                    StartPoint.XPixel = x;
                    StartPoint.YPixel = y;
                    break;
                case Corner.TopRight:
                    EndPoint.XPixel = x;
                    StartPoint.YPixel = y;
                    break;
                case Corner.BottomLeft:
                    StartPoint.XPixel = x;
                    EndPoint.YPixel = y;
                    break;
                case Corner.BottomRight:
                    EndPoint.XPixel = x;
                    EndPoint.YPixel = y;
                    break;
                case Corner.TopCenter:
                    StartPoint.YPixel = y;
                    break;
                case Corner.BottomCenter:
                    EndPoint.YPixel = y;
                    break;
                case Corner.MiddleLeft:
                    StartPoint.XPixel = x;
                    break;
                case Corner.MiddleRight:
                    EndPoint.XPixel = x;
                    break;
            }
        }

        /// <summary>
        /// Puts the shape on the points that <see cref="OnResizing"/> moved.
        /// </summary>
        protected virtual void OnResize(Corner corner, Point newPosition)
        {
            Update();
        }

        private static Cursor GetCursor(Corner corner)
        {
            switch (corner)
            {
                case Corner.TopLeft:
                case Corner.BottomRight:
                    return Cursors.SizeNWSE;
                case Corner.TopRight:
                case Corner.BottomLeft:
                    return Cursors.SizeNESW;
                case Corner.TopCenter:
                case Corner.BottomCenter:
                    return Cursors.SizeNS;
                case Corner.MiddleLeft:
                case Corner.MiddleRight:
                    return Cursors.SizeWE;
                default:
                    return Cursors.SizeAll;
            }
        }

        public void Lock()
        {
            IsLocked = true;
            Chart.CheckLineStudiesLock();
        }

        public void Unlock()
        {
            IsLocked = false;
            Chart.CheckLineStudiesLock();
        }

        #endregion

        #region Context menu and editing

        /// <summary>
        /// Builds the study's menu: edit, copy, cut, delete, lock and help.
        /// </summary>
        public virtual void CreateContextMenu()
        {
            _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_EDIT, OnEdit));
            _menuCollection.Add(new MenuAction(MenuType.Separator));
            _menuCollection.Add(new MenuAction(Commands.CopyStudyCommand.Instance, CultureResource.MENU_LINE_STUDY_COPY));
            _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_CUT, OnCut));
            _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_DELETE, OnDelete));
            _menuCollection.Add(new MenuAction(MenuType.Separator));
            _menuCollection.Add(new MenuAction(CultureResource.MENU_LINE_STUDY_HELP, OnHelp));
        }

        /// <summary>
        /// Opens the study's menu, built anew each time (its entries' titles follow the study),
        /// with the lock entry that toggles <see cref="IsLocked"/>.
        /// </summary>
        internal void ShowContextMenu()
        {
            _menuCollection.Clear();
            CreateContextMenu();
            var contextMenu = new ContextMenu();
            foreach (var action in _menuCollection)
            {
                contextMenu.Items.Add(CreateMenuItem(action));
            }

            var lockIcon = new Image { Width = 16, Height = 16 };
            BindingOperations.SetBinding(lockIcon, Image.SourceProperty, new Binding("IsLocked") { Source = this, Converter = LockStateToImageConverter.Instance });
            var lockItem = new MenuItem { Header = Commands.LineStudyLockCommand.Instance.Name, IsCheckable = true, IsChecked = IsLocked, Icon = lockIcon };
            lockItem.Click += (sender, e) => Commands.LineStudyLockCommand.Instance.Execute(this);
            contextMenu.Items.Insert(0, lockItem);
            contextMenu.PlacementTarget = Parent;
            contextMenu.IsOpen = true;
        }

        private object CreateMenuItem(MenuAction action)
        {
            switch (action.MenuType)
            {
                case MenuType.Separator:
                    return new Separator();
                case MenuType.UICommand:
                    return new MenuItem { Header = action.Title, Command = action.Command, CommandTarget = Chart };
                default:
                    var item = new MenuItem { Header = action.Title };
                    item.Click += action.Click;
                    return item;
            }
        }

        /// <summary>
        /// Selects the study and opens the editor on it (the chart's configuration at its drawings'
        /// page, its pages begun again on this study): from the menu always, on a double click (or
        /// after drawing a text) while the user keeps the editor's "show dialog" on; a text or a
        /// symbol, whose content is typed there, always opens it.
        /// </summary>
        public virtual void ShowDialog(bool doubleClick = true)
        {
            Chart.LineStudySelected = this;
            var command = Commands.OpenLineStudyConfigCommand.Instance;
            if ((doubleClick && !(this is IInput) && !Chart.UserSettings.ShowDialogStudy) || !command.CanExecute(Chart))
            {
                return;
            }

            command.Execute(Chart);
            InstrumentConfigForm.LineStudySelected(this);
            InstrumentConfigForm.Instance.ConfigControl.LineStudyConfigControl.BeginEdit();
        }

        protected void OnEdit(object sender, RoutedEventArgs e)
        {
            ShowDialog(false);
        }

        protected void OnCut(object sender, RoutedEventArgs e)
        {
            CutToClipBoard();
        }

        protected void OnDelete(object sender, RoutedEventArgs e)
        {
            RemoveLineStudy();
        }

        protected void OnHelp(object sender, RoutedEventArgs e)
        {
            Chart.OpenHelp(string.Format(HelpDefinition.BOOK_LINESTUDY_SECTION, StudyType));
        }

        #endregion

        #region Clipboard, copies, saved form and defaults

        public void CopyToClipBoard()
        {
            Chart.LineStudyClipBoard.Copy(this);
        }

        public void CutToClipBoard()
        {
            CopyToClipBoard();
            RemoveLineStudy();
        }

        /// <summary>
        /// Pastes a copy of the study onto <paramref name="target"/>, a panel.
        /// </summary>
        public LineStudy PasteFromClipBoard(object target)
        {
            var panel = target as ChartPanel;
            return panel == null ? null : Duplicate(panel, this);
        }

        /// <summary>
        /// A new study of <paramref name="source"/>'s kind on <paramref name="panel"/>, at its
        /// points and with its stroke; each kind copies its own settings after this.
        /// </summary>
        public virtual LineStudy Duplicate(ChartPanel panel, LineStudy source)
        {
            var target = panel.Chart.CreateLineStudy(source.StudyType, panel);
            if (target == null)
            {
                return null;
            }

            target.CreatePaint();
            target.Stroke = source.Stroke;
            target.StrokeThickness = source.StrokeThickness;
            target.StrokeType = source.StrokeType;
            target.IsCustomizedColor = source.IsCustomizedColor;
            target.StartPoint.XDateTime = source.StartPoint.XDateTime;
            target.StartPoint.YPrice = source.StartPoint.YPrice;
            target.EndPoint.XDateTime = source.EndPoint.XDateTime;
            target.EndPoint.YPrice = source.EndPoint.YPrice;
            target.Place();
            return target;
        }

        /// <summary>
        /// Draws the study from its saved form.
        /// </summary>
        internal void Restore(Serialization.DataObjects.LineStudy saved)
        {
            CreatePaint();
            ApplyDefault();
            Deserialize(saved);
            Place();
        }

        /// <summary>
        /// Puts a drawn study (a copy or a saved one) on its panel.
        /// </summary>
        private void Place()
        {
            DrawAction = DrawWorFlow.Update;
            Panel.LineStudiesCollection.Add(this);
            Update();
            SetToolTip();
            Chart.SetLastModificationTime();
            Chart.CheckLineStudiesLock();
        }

        /// <summary>
        /// The study's saved form: its kind, panel, points and stroke; each kind adds its own.
        /// </summary>
        public virtual Serialization.DataObjects.LineStudy Serialize(Serialization.DataObjects.LineStudy serialized = null)
        {
            var data = serialized ?? new Serialization.DataObjects.LineStudy();
            data.Key = Key;
            data.Type = StudyType;
            data.Stroke = Stroke == null ? null : Stroke.ToString();
            data.StrokeThickness = StrokeThickness;
            data.StrokeType = StrokeType;
            data.PanelIndex = Panel.Index;
            data.StartPoint = StartPoint.Serialize();
            data.EndPoint = EndPoint.Serialize();
            data.IsCustomizedColor = IsCustomizedColor;
            data.IsLocked = IsLocked;
            return data;
        }

        public virtual void Deserialize(Serialization.DataObjects.LineStudy source)
        {
            Key = source.Key ?? Key;
            ApplyStroke(source);
            IsLocked = source.IsLocked;
            if (source.StartPoint != null)
            {
                StartPoint.Deserialize(source.StartPoint);
            }

            if (source.EndPoint != null)
            {
                EndPoint.Deserialize(source.EndPoint);
            }
        }

        /// <summary>
        /// The defaults of the study's kind (the user's, else the library's), or a copy of the
        /// study when there are none.
        /// </summary>
        public virtual Serialization.DataObjects.LineStudy GetDefault()
        {
            var stored = Chart.LineStudyDefaults.Get(StudyType);
            return stored != null ? (Serialization.DataObjects.LineStudy)stored.Clone() : Serialize(null);
        }

        /// <summary>
        /// Takes the stroke of the kind's defaults, when it has some; returns them (null when there
        /// are none) for each kind to take its own settings.
        /// </summary>
        public virtual Serialization.DataObjects.LineStudy ApplyDefault()
        {
            var stored = Chart.LineStudyDefaults.Get(StudyType);
            if (stored == null)
            {
                return null;
            }

            var defaults = (Serialization.DataObjects.LineStudy)stored.Clone();
            ApplyStroke(defaults);
            return defaults;
        }

        /// <summary>
        /// Keeps <paramref name="defaultObject"/>, or this study's settings, as the defaults of its
        /// kind.
        /// </summary>
        public void SetDefault(Serialization.DataObjects.LineStudy defaultObject = null)
        {
            Chart.LineStudyDefaults.Set(StudyType, defaultObject ?? Serialize(null));
        }

        /// <summary>
        /// Drops the user's defaults of the kind and takes the library's.
        /// </summary>
        public void RestoreDefault()
        {
            Chart.LineStudyDefaults.Reset(StudyType);
            IsCustomizedColor = false;
            Stroke = DefaultColor;
            ApplyDefault();
            Repaint();
        }

        private void ApplyStroke(Serialization.DataObjects.LineStudy source)
        {
            IsCustomizedColor = source.IsCustomizedColor;
            var stroke = IsCustomizedColor ? BrushFactory.TryCreate(source.Stroke) : null;
            Stroke = stroke ?? DefaultColor;
            if (source.StrokeThickness > 0)
            {
                StrokeThickness = source.StrokeThickness;
            }

            StrokeType = source.StrokeType;
        }

        #endregion

        #region Bindings

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Binds <paramref name="property"/> of the shape to the study's property of the same name:
        /// the name of the static field that holds it, less "Property" (some register under another name).
        /// </summary>
        protected void AddBindingSameName(DependencyObject target, DependencyProperty property)
        {
            var field = property.OwnerType.GetFields(BindingFlags.Public | BindingFlags.Static).First(f => f.GetValue(null) == property);
            AddBinding(target, property, field.Name.Substring(0, field.Name.Length - "Property".Length), null);
        }

        /// <summary>
        /// Two-way, so that a value set on the shape (the single-point labels hidden while drawn)
        /// reaches the study and the binding stays for the study's later values.
        /// </summary>
        protected void AddBinding(DependencyObject target, DependencyProperty property, string path, IValueConverter converter)
        {
            BindingOperations.SetBinding(target, property, new Binding(path) { Source = this, Converter = converter, Mode = BindingMode.TwoWay });
        }

        #endregion
    }
}
