/*
 * Describes a free spin indicator bound to a scene node, with a panel click event, a settable
 * count and format, show and hide calls, orientation and static flags, and checks for equality by
 * scene object.
 */
using Evtero.Scene.V3;
using System;

namespace BRITEVEX.Contracts.Slots
{
    public interface IFreeSpinIndicator
    {
        event Action PanelClick;
        AbstractNode Node { get; }
        int Count { get; set; }
        void Show(int value);
        void Hide();
        /// <summary>
        /// Specifies the format to show in Label
        /// </summary>
        string CountFormat { get; set; }
        bool IsOrientationIndicator { get; set; }
        bool Static { get; set; }
        /// <summary>
        /// One overload compares against a ControlNode, the other against another indicator.
        /// </summary>
        bool EqualsBySceneObject(ControlNode sceneObject);
        bool EqualsBySceneObject(IFreeSpinIndicator freeSpinIndicator);
    }
}
