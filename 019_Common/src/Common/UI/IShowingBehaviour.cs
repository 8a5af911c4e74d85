using System;
using Evtero.Scene;

namespace SYDENOR.Common.UI
{
    public interface IShowingBehaviour
    {
        /// <summary>
        /// Called when before popup is added to view controller.
        /// </summary>
        /// <param name="view">View controller's view.</param>
        /// <param name="child">Popup's view.</param>
        IDisposable Show(SceneObject view, SceneObject child);
    }
}
