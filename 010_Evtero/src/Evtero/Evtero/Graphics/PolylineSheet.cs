/*
 * Keeps a fixed list of PolylineData built from the constructor's arguments, readable by index, by
 * enumeration or through Lines. The list is copied on construction, while the PolylineData objects
 * are shared. Lines wraps the list in a new ReadOnlyCollection on each call; the wrapper shows the
 * list but cannot change it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Evtero.Graphics
{
    public class PolylineSheet : IEnumerable
    {
        private List<PolylineData> lines;
        
        public PolylineSheet(params PolylineData[] args)
        {
            lines = new List<PolylineData>(args);
        }
        public PolylineSheet(IEnumerable<PolylineData> lines)
        {
            this.lines = new List<PolylineData>(lines);
        }

        public IEnumerator GetEnumerator()
        {
            return this.lines.GetEnumerator();
        }

        public PolylineData this[int index]
        {
            get
            {
                return this.lines[index];
            }
        }

        public int Count
        {
            get
            {
                return this.lines.Count;
            }
        }

        public ReadOnlyCollection<PolylineData> Lines
        {
            get
            {
                return new ReadOnlyCollection<PolylineData>(lines);
            }
        }
    }
}
