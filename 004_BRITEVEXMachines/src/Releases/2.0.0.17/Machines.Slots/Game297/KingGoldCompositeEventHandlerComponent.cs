/*
 * Defers the end-of-spin composite handling when the last reel shows the wild icon. In that case
 * Handle resumes the state machine at once. The real handling then runs when the wild scene
 * object's show state finishes its enter action. Without the wild, Handle passes straight to the
 * base, and the show callback only resumes the machine.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero;
	using Evtero.Scene;

	using ReelsEngine.BaseGame.StateMachine.States;

	using BRITEVEX.Machines.Networking.Model;
	using BRITEVEX.Machines.Slots.Components.Composite;

	internal class KingGoldCompositeEventHandlerComponent : EndSpinCompositeEventHandlerComponent
	{
		private SceneObject _wildFeatureObject;

		public KingGoldCompositeEventHandlerComponent(
			ComponentFactory componentContext, MachinesEventAggregator eventAggregator, Evtero.Game game)
			: base(componentContext, eventAggregator, game)
		{
			
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// An object with id wild must exist in the root scene, since OnStart and OnStop
			// dereference it without a check.
			_wildFeatureObject = GameEnvironment.RootScene.FindById<SceneObject>("wild");
		}

		protected override void OnStart()
		{
			base.OnStart();
			_wildFeatureObject.StateMachine.FindStateById("show").EnterAction.Done += OnSlotStopped;
		}

		protected override void OnStop()
		{
			base.OnStop();
			_wildFeatureObject.StateMachine.FindStateById("show").EnterAction.Done -= OnSlotStopped;
		}

		private void OnSlotStopped()
		{
			if (KingGoldHelper.GetWildFeatureIndex(
					GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse.ViewReels, 
					Params.WildIcons)
				>= 0)
			{
				// This callback gets no arguments, so it reads the current and previous responses
				// from the request state.
				base.Handle(
					GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse, 
					GameEnvironment.GameStateMachine.MakeRequest.PreviousResponse);
			}
			else
			{
				StateMachine.Resume();
			}
		}

		protected override void Handle(SpinResponseEx current, SpinResponseEx previous)
		{
			if (KingGoldHelper.GetWildFeatureIndex(current.ViewReels, Params.WildIcons) >= 0)
			{
				StateMachine.Resume();
			}
			else
			{
				base.Handle(current, previous);
			}
		}
	}
}
