/*
 * Extends IEditableObject and IDisposable with chart-aware edit start, apply and help steps.
 */
using System.ComponentModel;

namespace JalvaDor
{
    public interface IChartEditableObject : IEditableObject, System.IDisposable
    {
        void InitEdit(StockChartX chart);

        void ApplyEdit();

        void HelpEdit();
    }
}
