/*
 * Orders items by the first comparer and uses the second only on a tie. For example, with a group
 * comparer first and an id comparer second, items in the same group are then ordered by id.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    class CompositeComparer<T> : IComparer<T>
    {
        private readonly IComparer<T> _firstComparer;

        private readonly IComparer<T> _secondComparer;

        public CompositeComparer(IComparer<T> firstComparer, IComparer<T> secondComparer)
        {
            _firstComparer = firstComparer;
            _secondComparer = secondComparer;
        }

        public int Compare(T x, T y)
        {
            var compareValue = _firstComparer.Compare(x, y);

            if (compareValue != 0)
            {
                return compareValue;
            }

            return _secondComparer.Compare(x, y);
        }
    }
}
