/*
 * Walks an IList<T> forward by index, one element per MoveNext, reading the stored list reference
 * each time so later edits to the list show through. The constructor and Reset both put the index
 * at -1, before the first element.
 */
namespace JalvaDor
{
    using System.Collections;
    using System.Collections.Generic;

    public class ContinuousEnumerator<T> : IEnumerator<T>
    {
        #region Data

        private IList<T> _input;
        private int _index;

        #endregion
        #region Properties

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public T Current
        {
            get
            {
                // Before the first MoveNext the index is -1, so Current yields default(T) instead
                // of throwing.
                if (_index >= 0)
                {
                    return _input[_index];
                }
                return default(T);
            }
        }

        #endregion
        #region Constructor

        public ContinuousEnumerator(IList<T> input)
        {
            _input = input;
            Reset();
        }

        #endregion

        #region IEnumerator Members

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            // At the last element the index stops moving, so after the end Current keeps returning
            // the final item.
            if (_index + 1 < _input.Count)
            {
                _index++;
                return true;
            }
            return false;
        }

        public void Reset()
        {
            _index = -1;
        }

        #endregion
    }
}
