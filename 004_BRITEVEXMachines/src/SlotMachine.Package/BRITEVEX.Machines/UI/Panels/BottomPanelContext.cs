/*
 * Holds references to the bottom panel's win label and value nodes, their text nodes and the total
 * bet text.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.UI.Panels
{
    sealed class BottomPanelContext
    {
        public ControlNode WinLabel;
        public ControlNode WinValue;
        public BitmapTextNode WinLabelWinLabelTxt;
        public BitmapTextNode WinValueWinValueTxt;
        public BitmapTextNode TotalBetValueTxt;
    }
}
