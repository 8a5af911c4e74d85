using Evtero.Ext.Scene.Transition;
using Evtero.Scene;

namespace Evtero.Ext
{
	public static class TransitionExtensions
	{
		/// <summary>
		/// Hangs a circle transition over the area (<paramref name="position"/>, <paramref name="size"/>, in the object's
		/// coordinates) on top of the object's children: its circle of <paramref name="radius"/> (0: closed) stands around
		/// <paramref name="center"/>, the area's middle when not given. Run it with CircleTransition.
		/// </summary>
		public static TransitionSceneObject PrepareCircleTransition(this SceneObject target, Vector2D position, Size size,
			float radius = 0f, Vector2D? center = null)
		{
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
