using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JalvaDor.Commands;
using JalvaDor.Controls;

namespace JalvaDor
{
    /// <summary>
    /// The paint toolbar: a floating box over the panels with the drawing tools in groups; a tool
    /// clicked is picked as by its <see cref="LineStudyTypeCommand"/>, and the box clears its
    /// choice once the tool is drawn. Its colours are the chart's.
    /// </summary>
    public partial class StockChartX
    {
        /// <summary>
        /// Each toolbar brush has a default, so the box has colours before any is set.
        /// </summary>
        public static readonly DependencyProperty PaintToolBarBackgroundProperty =
            DependencyProperty.Register("PaintToolBarBackground", typeof(Brush), typeof(StockChartX), new PropertyMetadata(Brushes.WhiteSmoke));
        public static readonly DependencyProperty PaintToolBarBorderBrushProperty =
            DependencyProperty.Register("PaintToolBarBorderBrush", typeof(Brush), typeof(StockChartX), new PropertyMetadata(Brushes.Gray));
        public static readonly DependencyProperty PaintToolBarButtonMouseOverBrushProperty =
            DependencyProperty.Register("PaintToolBarButtonMouseOverBrush", typeof(Brush), typeof(StockChartX), new PropertyMetadata(Brushes.LightGray));
        public static readonly DependencyProperty PaintToolBarButtonPressBrushProperty =
            DependencyProperty.Register("PaintToolBarButtonPressBrush", typeof(Brush), typeof(StockChartX), new PropertyMetadata(Brushes.DarkGray));
        public static readonly DependencyProperty PaintToolBarButtonForegroundProperty =
            DependencyProperty.Register("PaintToolBarButtonForeground", typeof(Brush), typeof(StockChartX), new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// The tools of the toolbar, by group.
        /// </summary>
        private static readonly StudyType[][] PaintToolGroups =
        {
            new[] { StudyType.TrendLine, StudyType.TrendLineRight, StudyType.TrendLineHorizontal, StudyType.TrendLineVertical, StudyType.TrendLineCross },
            new[] { StudyType.Channel, StudyType.FibonacciChannel },
            new[] { StudyType.Fibonacci, StudyType.FibonacciTime, StudyType.FibonacciRecursive, StudyType.FibonacciFan },
            new[] { StudyType.GannFan, StudyType.SpeedLines },
            new[] { StudyType.Rectangle, StudyType.Ellipse },
            new[] { StudyType.InputText, StudyType.InputSymbol }
        };

        /// <summary>
        /// Built on the first show and kept afterwards; hiding only collapses it.
        /// </summary>
        private PaintGroupTool _paintGroupTool;

        public Brush PaintToolBarBackground
        {
            get { return (Brush)GetValue(PaintToolBarBackgroundProperty); }
            set { SetValue(PaintToolBarBackgroundProperty, value); }
        }

        public Brush PaintToolBarBorderBrush
        {
            get { return (Brush)GetValue(PaintToolBarBorderBrushProperty); }
            set { SetValue(PaintToolBarBorderBrushProperty, value); }
        }

        public Brush PaintToolBarButtonMouseOverBrush
        {
            get { return (Brush)GetValue(PaintToolBarButtonMouseOverBrushProperty); }
            set { SetValue(PaintToolBarButtonMouseOverBrushProperty, value); }
        }

        public Brush PaintToolBarButtonPressBrush
        {
            get { return (Brush)GetValue(PaintToolBarButtonPressBrushProperty); }
            set { SetValue(PaintToolBarButtonPressBrushProperty, value); }
        }

        public Brush PaintToolBarButtonForeground
        {
            get { return (Brush)GetValue(PaintToolBarButtonForegroundProperty); }
            set { SetValue(PaintToolBarButtonForegroundProperty, value); }
        }

        /// <summary>
        /// Shows the paint toolbar over the panels (its close button hides it again).
        /// </summary>
        public bool ShowPaintToolbar
        {
            get { return _paintGroupTool != null && _paintGroupTool.Visibility == Visibility.Visible; }
            // Setting false before any show builds nothing, but the change is still raised.
            set
            {
                if (value && _paintGroupTool == null)
                {
                    // Built only once, so the tool groups and the 10,10 position apply just to the
                    // first show. Later sets only switch Visibility.
                    _paintGroupTool = new PaintGroupTool(this, _panelsContainer);
                    _paintGroupTool.AddPaintTools(PaintToolGroups.Select(CreatePaintToolGroup).ToList());
                    Canvas.SetLeft(_paintGroupTool, 10);
                    Canvas.SetTop(_paintGroupTool, 10);
                    _panelsContainer.Overlay.Children.Add(_paintGroupTool);
                }

                if (_paintGroupTool != null)
                {
                    _paintGroupTool.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }

                OnPropertyChanged(nameof(ShowPaintToolbar));
            }
        }

        private PaintToolGroupItem CreatePaintToolGroup(StudyType[] studyTypes)
        {
            var group = new PaintToolGroupItem { GroupName = studyTypes[0].ToStringCulture() };
            foreach (var studyType in studyTypes)
            {
                // Each button's handler keeps its own study type.
                var type = studyType;
                group.PaintToolItems.Add(new PaintToolItem(type.ToStringCulture(), name => PickLineStudyTool(type), type.ToString()));
            }

            return group;
        }

        /// <summary>
        /// Picks the drawing tool of <paramref name="studyType"/> through its command, as a menu does.
        /// </summary>
        private void PickLineStudyTool(StudyType studyType)
        {
            // The tool is picked only when the command allows it; otherwise the click does
            // nothing.
            var command = ChangeLineStudyTypeCommand.GetCommand(studyType);
            if (command.CanExecute(this))
            {
                command.Execute(this);
            }
        }
    }
}
