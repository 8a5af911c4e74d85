/*
 * Extends a selection item with a stored numeric value and a win flag derived from that value.
 */
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame255.Rounds
{
    internal class CaveManSelectionItem : SelectionItem
    {
        private long _value;

        public CaveManSelectionItem(SceneObject item)
            : base(item)
        {
        }

        public bool IsWin { get; private set; }

        public long Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Only a positive value marks a win; 0 or a negative value leaves IsWin false but is still
        /// stored.
        /// </summary>
        public void SetValue(long value)
        {
            IsWin = value > 0;
            _value = value;
        }
    }
}
