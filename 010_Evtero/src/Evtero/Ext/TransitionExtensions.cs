/*
 * Creates a TransitionSceneObject that covers the given rectangle, adds it as a child of the
 * target and returns it. Its draw order is int.MaxValue, the highest value the field can hold.
 */
using Evtero.Ext.Scene.Transition;
using Evtero.Scene;

namespace Evtero.Ext
{
	public static class TransitionExtensions
	{
		public static TransitionSceneObject PrepareCircleTransition(this SceneObject target, Vector2D position, Size size,
			float radius = 0f, Vector2D? center = null)
		{
			// This is the default circle center. Position (10, 20) with size 100x50 gives (60,
			// 45).
			var middle = position + new Vector2D(size.Width / 2f, size.Height / 2f);
			var transition = new TransitionSceneObject(target.Game, position, size, radius, center ?? middle)
			{
				DrawOrder = int.MaxValue
			};
			target.AddChild(transition);
			return transition;
		}
	}
}
