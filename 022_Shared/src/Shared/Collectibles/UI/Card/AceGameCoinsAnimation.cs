/*
 * Scene control for the ace-game coin effect, with one node for the coins and one for their sound.
 * PlayCoinsAnimation posts play to the sound node and returns the task from the coins node's
 * asynchronous on event. Callers therefore await only the coins event, and the sound is posted
 * without waiting.
 */
using ContentSystem.Scenes;

using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;

using SYDENOR.Common.UI;


namespace BRITEVEX.Shared.Collectibles.UI.Card
{
	[SceneResource("Coins/Indication/sceneCoinsIndicationForAceGame@.object", ScreenConstructor.SharedCM, SceneVersion.Hd)]
	public class AceGameCoinsAnimation : UIControlV3
	{
		#region Runtime dependencies

		public ControlNode _money;
		public ControlNode _sound_money;
		#endregion

		#region CTOR section

		public AceGameCoinsAnimation(ContainerNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
			
		}
		#endregion

		public System.Threading.Tasks.Task PlayCoinsAnimation()
		{
			Sound_money_Play();
			return _money
				.PostStateMachineEventAsync("on");
		}

		#region Components
		public void Money_Off()
		{
			_money.PostStateMachineEvent("off");
		}

		public void Money_On()
		{
			_money.PostStateMachineEvent("on");
		}

		public void Sound_money_Off()
		{
			_sound_money.PostStateMachineEvent("off");
		}

		public void Sound_money_Play()
		{
			_sound_money.PostStateMachineEvent("play");
		}

		/// <summary>
		/// Finds both nodes by id before base initialization runs.
		/// </summary>
		protected override void InitializeComponents()
		{
			_money = _sceneObject.FindById<ControlNode>("money");
			_sound_money = _sceneObject.FindById<ControlNode>("sound_money");
			base.InitializeComponents();
		}
		#endregion
	}
}
