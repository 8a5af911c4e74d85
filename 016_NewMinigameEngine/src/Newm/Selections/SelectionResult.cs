/*
 * Extends Choice with the picked scene object; Selection sets both SelectedIndex and
 * SelectedObject.
 */
using Evtero.Scene;
using NewMinigameEngine.Core;

namespace NewMinigameEngine.Selections
{
	public class SelectionResult : Choice
	{
		public SceneObject SelectedObject;
	}

}
