/*
 * Sets a scene node's transform model color to the color captured at construction; running it
 * again reapplies the same color.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class ChangeSceneObjectColorCommand : ICommand
	{
		private readonly ControlNode _sceneObject;
		private readonly Evtero.Color _color;

		public ChangeSceneObjectColorCommand(ControlNode sceneObject, Evtero.Color color)
		{
			_sceneObject = sceneObject;
			_color = color;
		}
		
		public void Execute()
		{
			_sceneObject.TransformModel.Color = _color;
		}
    }
}
