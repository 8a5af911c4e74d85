/*
 * Finds numbered scene nodes by formatting an id pattern with each index and looking the id up
 * under a parent. The static Select overloads build a selector and run it once. The returned
 * sequence is lazy, so the lookups happen, and happen again, each time it is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;

namespace NewMinigameEngine.Helpers
{
    public class PatternNodeSelector:INodeSelector
    {
        private readonly string _pattern;
        private readonly IEnumerable<int> _indices; 

        public PatternNodeSelector(string pattern, int count):this(pattern, count, 0)
        {
        }

        public PatternNodeSelector(string pattern, 
            int count, 
            int startIndex)
        {
            _pattern = pattern;
            // Range throws ArgumentOutOfRangeException for a negative count; with pattern
            // "slot{0}", count 3 and startIndex 1 the ids are slot1, slot2 and slot3.
            _indices = Enumerable.Range(startIndex, count);
        }

        public PatternNodeSelector(string pattern, 
            IEnumerable<int> indices)
        {
            _pattern = pattern; 
            // The sequence is stored as given and re-read on every enumeration.
            _indices = indices;
        }

        public IEnumerable<T> Select<T>(SceneObject parent) where T : GameComponent
        {
            // No check for missing nodes is made here; each element is whatever FindById returns
            // for that id.
            return _indices.Select(
                index => parent.FindById<T>(string.Format(_pattern,
                    index)));
        }

        public static IEnumerable<T> Select<T>(
            SceneObject parent,
            string pattern,
            IEnumerable<int> indices)
            where T : GameComponent
        {
            return new PatternNodeSelector(pattern, indices).Select<T>(parent);
        }

        public static IEnumerable<T> Select<T>(
            SceneObject parent,
            string pattern,
            int count)
            where T : GameComponent
        {
            return new PatternNodeSelector(pattern, count).Select<T>(parent);
        }

        public static IEnumerable<SceneObject> Select(
            SceneObject parent,
            string pattern,
            int count)
        {
            return Select<SceneObject>(parent, pattern, count);
        }

        public static IEnumerable<T> Select<T>(
            SceneObject parent,
            string pattern,
            int count,
            int startIndex)
            where T : GameComponent
        {
            return new PatternNodeSelector(pattern, count, startIndex).Select<T>(parent);
        }

    }
}
