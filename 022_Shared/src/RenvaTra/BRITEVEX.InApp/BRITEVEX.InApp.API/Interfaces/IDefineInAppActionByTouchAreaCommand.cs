using Evtero;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Interfaces
{
    public interface IDefineInAppActionByTouchAreaCommand
    {
        /// <summary>
        /// Checks if a touch point is within the boundaries of an in-app element for action
        /// </summary>
        /// <returns>-1 if outside the boundaries, otherwise an index of clickable element index</returns>
        int Execute(UserMessageModel messageModel, Rectangle targetRectangle, Point touchPoint, bool isVertical = false);
    }
}
