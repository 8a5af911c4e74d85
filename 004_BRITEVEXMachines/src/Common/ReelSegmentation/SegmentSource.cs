using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelSegmentation
{
    public static class SegmentSource
    {
        /// <summary>
        /// Возвращает по порядку все отрезки (сегменты) из одинаковых элементов списка,
        /// в том числе и крайние (т.е. отрезки, находящиеся в начале или в конце рила).
        /// </summary>
        /// <param name="source">Список, в котором необходимо произвести поиск.</param>
        /// <param name="sequenceValue">Элемент, который необходимо отыскать.</param>
        public static IEnumerable<SegmentDescription> GetSequences<T>(this List<T> source, T sequenceValue)
        {
            var result = Find(0, source, sequenceValue);

            while (result.IsValid)
            {
                yield return result;
                result = Find(result.End + 1, source, sequenceValue);
            }
        }

        /// <summary>
        /// Определяет, с какой позиции и до какой позиции сегмент (отрезок) располагается в ленте символов.
        /// </summary>
        /// <param name="start">Позиция, начиная с которой нужно искать.</param>
        /// <param name="source">Список, в котором необходимо произвести поиск.</param>
        /// <param name="sequenceValue">Элемент, чей сегмент необходимо отыскать.</param>
        /// <returns>
        /// Элемент результирующей последовательности: откуда начинается сегмент
        /// одинаковых элементов, где он заканчивается и локация искомого элемента.
        /// Если сегмент из одинаковых иконок найден не был, возвращается последовательность 
        /// с полями <code>Start</code> и <code>End</code> равными -1, и локацией — <code>None</code>.
        /// </returns>
        public static SegmentDescription Find<T>(int start, List<T> source, T sequenceValue)
        {
            var startIndex = start >= 0 && start < source.Count
                ? source.FindIndex(start, i => sequenceValue.Equals(i))
                : -1;
            var endIndex = -1;
            var location = SegmentLocation.None;

            if (startIndex >= 0)
            {
                endIndex = source.FindIndex(startIndex + 1, i => !sequenceValue.Equals(i));

                // Если endIndex равен -1, то diff_index = source.Count - 1.
                // Во всех остальных случаях diff_index = endIndex - 1.

                endIndex = endIndex < 0 ? source.Count - 1 : endIndex - 1;
                location = CalculateLocation(startIndex, endIndex, source.Count);
            }

            return new SegmentDescription(startIndex, endIndex, location);
        }

        #region Private methods

        private static SegmentLocation CalculateLocation(int start, int end, int length)
        {
            var location = SegmentLocation.Middle;

            if (start == 0)
                location = SegmentLocation.Start;
            else if (end == length - 1)
                location = SegmentLocation.End;

            return location;
        }

        #endregion
    }
}
