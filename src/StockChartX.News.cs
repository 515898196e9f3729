using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JalvaDor.Commands;
using JalvaDor.Controls;
using JalvaDor.LineStudies;

namespace JalvaDor
{
    /// <summary>
    /// News: the user picks an interval of the chart with the interval selection, and the chart asks
    /// the host (<see cref="NewsRequested"/>) for the news of the main symbol, or for all news, in it.
    /// </summary>
    public partial class StockChartX
    {
        private IntervalSelection _newsIntervalSelection;

        /// <summary>
        /// The user picked an interval for news; the host shows them.
        /// </summary>
        public event EventHandler<NewsRequestEventArgs> NewsRequested;

        /// <summary>
        /// Opens at the pointer the menu of the news: those of the main symbol, or all news, in an
        /// interval the user picks.
        /// </summary>
        public void ShowRelatedNewsToolbarMenu()
        {
            var parameter = new NewsCommandParameter(this, nameof(ShowRelatedNewsToolbarMenu));
            var menu = new ContextMenu { PlacementTarget = this, Placement = PlacementMode.MousePoint };
            foreach (var command in new[] { CustomRelatedNewsCommand.Instance, CustomAllNewsCommand.Instance })
            {
                var item = new MenuItem { Header = command.Text, IsEnabled = command.CanExecute(parameter) };
                item.Click += (sender, e) => command.Execute(parameter);
                menu.Items.Add(item);
            }

            menu.IsOpen = true;
        }

        /// <summary>
        /// After its instructions (unless the user turned them off), lets the user pick the interval
        /// of the main symbol's news.
        /// </summary>
        public void StartRelatedNewsIntervalSelection(string origin)
        {
            var settings = UserSettings;
            if (settings.ShowRelatedNewsInstructionMessage)
            {
                bool hide;
                if (!ShowNewsInstructions(CultureResource.RELATED_NEWS_INSTRUCTIONS, out hide))
                {
                    return;
                }

                settings.ShowRelatedNewsInstructionMessage = !hide;
                if (hide)
                {
                    SaveUserSettings();
                }
            }

            StartNewsIntervalSelection(origin, MainSymbol.Code);
        }

        /// <summary>
        /// After its instructions (unless the user turned them off), lets the user pick the interval
        /// of all news.
        /// </summary>
        public void StartAllNewsIntervalSelection(string origin)
        {
            var settings = UserSettings;
            if (settings.ShowSearchAllNewsInstructionMessage)
            {
                bool hide;
                if (!ShowNewsInstructions(CultureResource.SEARCH_ALL_NEWS_INSTRUCTIONS, out hide))
                {
                    return;
                }

                settings.ShowSearchAllNewsInstructionMessage = !hide;
                if (hide)
                {
                    SaveUserSettings();
                }
            }

            StartNewsIntervalSelection(origin, null);
        }

        /// <summary>
        /// Shows the instructions; true when the user goes on, with whether they are not to be shown
        /// again (the caller keeps that in the user's settings).
        /// </summary>
        private bool ShowNewsInstructions(string instructions, out bool hide)
        {
            var message = new MessageInfoControl(RelatedNewsMenuCommand.Instance.Text, instructions);
            ShowInteropDialog(message);
            hide = message.IsOk && message.HideMessage;
            return message.IsOk;
        }

        /// <summary>
        /// The next drag on a panel picks the interval; its dates, earlier first, go to the host with
        /// <paramref name="symbol"/>.
        /// </summary>
        private void StartNewsIntervalSelection(string origin, string symbol)
        {
            if (LineStudyToAdd != null)
            {
                LineStudyToAdd.CancelPaint();
            }

            if (_newsIntervalSelection == null)
            {
                _newsIntervalSelection = new IntervalSelection(this, StudyType.IntervalSelection.ToString());
            }

            _newsIntervalSelection.SetChartPanel(CurrentPanel);
            _newsIntervalSelection.ExecuteOnAfterSelection = (first, last) =>
            {
                var handler = NewsRequested;
                if (handler != null)
                {
                    handler(this, new NewsRequestEventArgs(origin, symbol, first < last ? first : last, first < last ? last : first));
                }
            };
            _newsIntervalSelection.Start();
        }
    }
}
