/*
 * Holds debug lines in a SortedDictionary ordered by the default comparer of DebugLine, each
 * mapped to a slot index that starts at -1, and sets IsCollectionModified on creation, Add and
 * Remove so a reader knows it must rebuild its view; enumeration yields the lines in sorted order.
 */
using System.Collections.Generic;
using SYDENOR.Common.DebugInfo;

namespace BRITEVEX.Arena.Dev.DebugInfoLines
{
    public class DebugLinesCollection : IEnumerable<DebugLine>
    {
        public bool IsCollectionModified;

        private readonly SortedDictionary<DebugLine, int> _debugLines;

        public DebugLinesCollection()
        {
            _debugLines = new SortedDictionary<DebugLine, int>();
            IsCollectionModified = true;
        }

        public void Add(DebugLine line)
        {
            // SortedDictionary.Add throws if an equal line is already present.
            _debugLines.Add(line,-1);
            IsCollectionModified = true;
        }

        public void Remove(DebugLine line)
        {
            _debugLines.Remove(line);
            IsCollectionModified = true;
        }

        public IEnumerator<DebugLine> GetEnumerator()
        {
            return _debugLines.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int this[DebugLine line]
        {
            get { return _debugLines[line]; }
            // Writing a slot index does not set IsCollectionModified, unlike Add and Remove.
            set { _debugLines[line] = value; }
        }

        public void AddRange(IEnumerable<DebugLine> debugLines)
        {
            foreach (var debugLine in debugLines)
            {
                Add(debugLine);
            }
        }
    }
}
