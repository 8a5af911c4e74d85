namespace BRITEVEX.Machines.Slots.Games.Game306
{
	using Machines.UI;
	using Machines.UI.Popups;
	using Evtero.Scene;

	[MachinesSceneResource("popups/freespins1/scene.object")]
	public class RichesOfAsgardEndScatterPopup : EndFreeSpinPopup
	{
		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RichesOfAsgardEndScatterPopup"/> class.
		/// </summary>
		/// <param name="rootSceneObject">
		/// The root scene object.
		/// </param>
		public RichesOfAsgardEndScatterPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
		}

		#endregion
	}
}
