/*
 * Places the flying sword next to the free-spin indicator and makes it show the free-spin
 * multiplier. OnInitialize adds an empty "FreeSpinIndicatorPlaceholder" object next to the
 * indicator and hooks a texture reload to the bonus state's exit. On its first run only, OnStart
 * moves "fly_item" under the indicator's parent, draws it above the indicator, and builds
 * SwordAnimator with the placeholder as its target. Blink, UpdateIndicator and HideIndicator use
 * the sword, so they need OnStart to have run first.
 */
using Autofac;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelItems;
using BRITEVEX.Machines.Slots.Games.Game43;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
	public class CamelotSwordIndicatorComponent : SlotComponentBase
	{
		public CamelotSwordAnimator SwordAnimator { get; private set; }

		private Vector2D _swordPosition;
		private SceneObject _sword, _indicatorPlaceholder;

		protected override void OnInitialize()
		{
			base.OnInitialize();

			var freeSpinIndicator = GameEnvironment.FreeSpinIndicator.SceneObject;
			var placeholder = GameEnvironment.RootScene.FindById<SceneObject>("multiplier_placeholder");

			_indicatorPlaceholder = new SceneObject(GameEnvironment.RootScene.Game, null);
			// X is the indicator's X plus 0.8 of its scaled width (X 100, width 200, scale 1 gives
			// 260). Y adds the indicator's full scaled height plus 0.3 of the multiplier
			// placeholder's height.
			_indicatorPlaceholder.Model.Position = new Vector2D(
				freeSpinIndicator.Model.Position.X + freeSpinIndicator.Model.Size.Width * freeSpinIndicator.Model.Scale.X * 0.8f,
				freeSpinIndicator.Model.Position.Y + freeSpinIndicator.Model.Size.Height * freeSpinIndicator.Model.Scale.Y + placeholder.Model.Size.Height * 0.3f);

			_indicatorPlaceholder.Id = "FreeSpinIndicatorPlaceholder";

			// Added under the indicator's parent, so its position is in the same local space that
			// the sword uses once it is reparented in OnStart.
			GameEnvironment.FreeSpinIndicator.SceneObject.SceneParent.AddChild(_indicatorPlaceholder);
			StateMachine.Bonus.Exited += RefreshTexture;
		}


		protected override void OnStart()
		{
			base.OnStart();

			// Skips setup if the sword was already moved, so repeated starts do not reparent it
			// again.
			if (_sword != null) return;

			var freeSpinIndicator = GameEnvironment.FreeSpinIndicator.SceneObject;
			_swordPosition = freeSpinIndicator.SceneParent.BFSearch<SceneObject>("FreeSpinIndicatorPlaceholder").Model.Position;
			_sword = GameEnvironment.RootScene.BFSearch<SceneObject>("fly_item");

			// The sword is reparented next to the indicator so its saved local position and draw
			// order are relative to the indicator.
			_sword.SceneParent.RemoveChild(_sword);
			freeSpinIndicator.SceneParent.AddChild(_sword);
			_sword.DrawOrder = freeSpinIndicator.DrawOrder + 1;
            SwordAnimator = new CamelotSwordAnimator(_sword, _indicatorPlaceholder);
        }

		public void Blink(SpinResponseEx current)
		{
			// Blinks only when the spin won something and the multiplier is above 1.
			if (current.WinLines.Sum(p => p.WinAmount) > 0 && current.FreeSpinsMultiplier > 1)
			{
				_sword.PostStateMachineEvent("blink");
			}
		}

		public void UpdateIndicator(SpinResponseEx response)
		{
			SwordAnimator.SetText(GetMultiplier(response));
			// Snaps the sword back to the saved placeholder position, whatever position an earlier
			// move left it at.
			_sword.Model.Position = _swordPosition;
            _sword.PostStateMachineEvent("static");
		}

		public void HideIndicator()
		{
			_sword.PostStateMachineEvent("default");
		}

		int GetMultiplier(SpinResponseEx response)
		{
			var value = response.FreeSpinsMultiplier;
			// A zero multiplier is shown as 1; any other value passes through unchanged.
			if (value == 0) value = 1;
			return value;
		}

		void RefreshTexture()
		{
			_sword.LoadGfxContent();
		}
	}
}
