/*
 * Tracks which entries of an index list and a parallel id list have been selected. Select records
 * the current pair and moves it from the not-selected lists to the selected ones. UpdateAll swaps
 * in a new id list and rebuilds both id lists by treating each stored index as a position in it.
 * RestoreDefaults(true) returns everything to the freshly built state.
 */
using System.Collections.Generic;
using System.Linq;

namespace MinigameEngine.Infrastructure.Messaging
{
    public class SelectionInfo
    {
        public SelectionInfo()
            : this(new List<int>(), new List<string>())
        {
        }

        public SelectionInfo(List<int> allIndex, List<string> allIds)
        {
            // AllIndex and AllId keep the caller's lists, while the not-selected lists start as
            // copies, so removals never touch AllIndex or AllId.
            AllIndex = allIndex;
            AllId = allIds;
            AllSelectedIndex = new List<int>();
            AllSelectedId = new List<string>();
            NotSelectedIndex = new List<int>(allIndex);
            NotSelectedId = new List<string>(allIds);
            CurrentSelectedIndex = -1;
        }

        public List<int> AllIndex { get; private set; }

        public List<string> AllId { get; private set; }

        public List<int> AllSelectedIndex { get; private set; }

        public List<string> AllSelectedId { get; private set; }

        public List<int> NotSelectedIndex { get; private set; }

        public List<string> NotSelectedId { get; private set; }

        public int CurrentSelectedIndex { get; private set; }

        public string CurrentSelectedId { get; private set; }

        public void Select(int index, string id)
        {
            CurrentSelectedIndex = index;
            CurrentSelectedId = id;
            // A repeated Select only updates the current pair, so no index is listed twice.
            if (!AllSelectedIndex.Contains(index))
            {
                AllSelectedIndex.Add(index);
                AllSelectedId.Add(id);
            }
            // Both removals are by value and do nothing once the entry is gone; with duplicate ids
            // the first equal one is removed.
            NotSelectedIndex.Remove(index);
            NotSelectedId.Remove(id);
        }

        public void UpdateAll(List<string> allIds)
        {
            AllId = allIds;
            // Indices past the new list's end are dropped; e.g. selected indices {0, 3} with two
            // ids give an AllSelectedId of just allIds[0].
            AllSelectedId = AllSelectedIndex.Where(i => i < allIds.Count).Select(i => allIds[i]).ToList();
            NotSelectedId = NotSelectedIndex.Where(i => i < allIds.Count).Select(i => allIds[i]).ToList();
        }

        public void RestoreDefaults(bool restore)
        {
            // A false argument leaves all state unchanged.
            if (!restore)
            {
                return;
            }

            AllSelectedIndex.Clear();
            AllSelectedId.Clear();
            NotSelectedIndex = new List<int>(AllIndex);
            NotSelectedId = new List<string>(AllId);
            CurrentSelectedIndex = -1;
            CurrentSelectedId = null;
        }
    }
}
