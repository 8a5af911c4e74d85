/*
 * Base for controls built around a loaded root scene object: the constructor attaches that object
 * as a child, copies its model size, then calls the virtual InitializeComponents. Ownership calls
 * through IDisposableOwner are forwarded to the base scene object's methods.
 */
using System.Diagnostics;
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using IDisposableOwner = ContentSystem.Scenes.IDisposableOwner;

namespace SYDENOR.Common.UI
{
    public class UIControl : SceneObject, IDisposableOwner
    {
		protected readonly SceneObject _sceneObject;

        protected UIControl(SceneObject rootSceneObject) :
			base(rootSceneObject.Game, rootSceneObject.ContentManager)
		{
			_sceneObject = rootSceneObject;
			AddChild(_sceneObject);
			Model.Size = _sceneObject.Model.Size;
            // Runs from the base constructor, so an override executes before the derived
            // constructor's body.
            InitializeComponents();
		}

		protected override void Dispose(bool disposing)
		{
			// Breaks into an attached debugger when disposal is requested on a control that is
			// already disposed.
			if (IsDisposed && Debugger.IsAttached)
			{
				Debugger.Break();
			}
			base.Dispose(disposing);
		}

        T IDisposableOwner.AddOwnership<T>(T a)
        {
            return base.AddOwnerhip(a);
        }

        T IDisposableOwner.RemoveOwnership<T>(T a)
        {
            return base.RemoveOwnership(a);
        }

        /// <summary>
        /// Load extra UIControls via AddChild.
        /// </summary>
	    protected virtual void InitializeComponents()
        {
            
        }
    }
}
