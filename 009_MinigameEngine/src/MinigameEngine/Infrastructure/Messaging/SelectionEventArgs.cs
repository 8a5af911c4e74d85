/*
 * Event data for a selection, built either from one index or from a whole set of indices. The
 * single-index form keeps Index and also wraps it in AllSelectedIndex, while the set form leaves
 * Index at -1. SendType, RestoreDefaults and AdditionalInfo stay settable after construction, and
 * RestoredIndex starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Infrastructure.Enums;

namespace MinigameEngine.Infrastructure.Messaging
{
    public class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(int index, int valueToServer)
        {
            Index = index;
            ValueToServer = valueToServer;
            // A negative index, e.g. -1, gives an empty list rather than a list holding -1.
            AllSelectedIndex = index >= 0 ? new List<int> { index } : new List<int>();
        }

        public SelectionEventArgs(IEnumerable<int> allSelectedIndex, int valueToServer = -1)
        {
            // A null sequence gives an empty list; otherwise it is copied, so later changes to the
            // source do not show here.
            AllSelectedIndex = allSelectedIndex != null ? allSelectedIndex.ToList() : new List<int>();
            Index = -1;
            ValueToServer = valueToServer;
        }

        public int Index { get; private set; }

        public int ValueToServer { get; private set; }

        public SendType SendType { get; set; }

        public List<int> AllSelectedIndex { get; private set; }

        public List<int> RestoredIndex { get; } = new List<int>();

        public bool RestoreDefaults { get; set; }

        public string AdditionalInfo { get; set; }
    }
}
