/*
 * Generic clipboard contract: cut, copy, and paste returning a T for a target.
 */
namespace JalvaDor
{
    public interface IDataClipBoard<T>
    {
        void CutToClipBoard();

        void CopyToClipBoard();

        T PasteFromClipBoard(object target);
    }
}
