/*
 * Provides the editor tab for a Fibonacci channel, whose live study is held in the control's Tag.
 * Edits go through the BindingGroup: EndEdit and ApplyEdit commit them and then refresh the
 * study's layout, while CancelEdit rolls them back without a refresh. DefineDefault commits first,
 * then copies settings and Fibonacci lines from the live study into a serialization object.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using JalvaDor.LineStudies.Channels;
using JalvaDor.PaintObjects;
using JalvaDor.Serialization.DataObjects.LineStudies;

namespace JalvaDor
{
    /// <summary>
    /// Interaction logic for TabFibonacciChannel.xaml
    /// </summary>
    public partial class TabFibonacciChannel : UserControl, IChartEditableObject, IUserControlDefault
    {
        public TabFibonacciChannel()
        {
            InitializeComponent();
        }

        #region IChartEditableObject Members

        public void HelpEdit()
        {

        }

        public void InitEdit(StockChartX chart)
        {

        }

        public void BeginEdit()
        {
        }

        public void EndEdit()
        {
            Utils.AcceptChanges(BindingGroup);
            // The layout is refreshed only after the commit, so it is drawn from the newly
            // committed values.
            GetCurrent().UpdateLayout();
        }

        public void ApplyEdit()
        {
            Utils.AcceptChanges(BindingGroup);
            GetCurrent().UpdateLayout();
        }

        public void CancelEdit()
        {
            // No layout refresh follows, unlike EndEdit and ApplyEdit.
            Utils.RollbackChanges(BindingGroup);
        }

        public Serialization.DataObjects.LineStudy DefineDefault(Serialization.DataObjects.LineStudy defaultObject)
        {
            // Callers must pass a FibonacciChannel data object, because d is used below without a
            // check.
            var d = defaultObject as Serialization.DataObjects.LineStudies.FibonacciChannel;
            // Committing here means any edits still pending in the tab are saved to the study
            // before its values are read.
            Utils.AcceptChanges(BindingGroup);

            var fij = GetCurrent();
            d.ExtendLeft = fij.ExtendLeft;
            d.ExtendRight = fij.ExtendRight;
            d.VisiblePercentage = fij.VisiblePercentage;
            d.CrossPosition = fij.CrossPosition;
            d.BarReference = fij.BarReference;
            d.CanApplyScale = fij.CanApplyScale;
            // A new FibonacciLine is built for each study line, so the default holds its own
            // copies of Active, IsEnabled and Percentage.
            d.Lines =
                fij.Lines.Select(
                    l => new Serialization.DataObjects.FibonacciLine() { Active = l.Active, IsEnabled = l.IsEnabled, Percentage = l.Percentage }).
                    ToList();
            return defaultObject;
        }

        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Returns null when Tag holds anything other than a FibonacciChannel; the edit methods
        /// expect Tag to be set.
        /// </summary>
        private LineStudies.Channels.FibonacciChannel GetCurrent()
        {
            return Tag as LineStudies.Channels.FibonacciChannel;
        }
    }
}
