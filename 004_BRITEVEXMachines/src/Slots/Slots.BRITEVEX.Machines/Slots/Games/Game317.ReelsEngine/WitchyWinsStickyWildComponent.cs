/*
 * Manages Game317 sticky wilds during free spins. Initialization creates the activator that the
 * free-spin animation component also uses. Start registers the recovery animation for resuming a
 * free-spin session. When free spins end, every stuck cell is rewritten to a wild before the base
 * end handler runs.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using Evtero.Actions;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.Components;
using System.Linq;
using System.Runtime.CompilerServices;
namespace BRITEVEX.Machines.Slots.Games.Game317
{
	internal class WitchyWinsStickyWildComponent : StickyWildComponent
	{
		private readonly MachinesEventAggregator _aggregator;

		public WitchyWinsFreespinStickyWildActivator StickyWildActivator { get; private set; }

		public WitchyWinsStickyWildComponent(MachinesEventAggregator aggregator)
		{
			_aggregator = aggregator;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			StickyWildActivator = new WitchyWinsFreespinStickyWildActivator(GameEnvironment, _aggregator);
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Runs lazily on the transition that recovers free spins at start-up, so the stuck
			// wilds are rebuilt from the recovered response.
			GameEnvironment.GameStateMachine.InitToFreeSpinRecovery.SetLazyAnimation(RecoverStickyWilds);
		}

		protected override void OnEndFreeSpins(SpinResponseEx spinResponseEx)
		{
			// Called before base.OnEndFreeSpins, so the sticky markers are read while the base
			// handler has not yet run.
			ApplyStickyWilds(GameEnvironment.ReelEngine.EntitiesEngine);
			base.OnEndFreeSpins(spinResponseEx);
		}

		/// <summary>
		/// Resolves the component indices, then gets every entity carrying the sticky marker and
		/// reads its reel and line. The stopped icon at that cell has its drawable set to the first
		/// wild id.
		/// </summary>
		private void ApplyStickyWilds(Engine engine)
		{
			var lineIndex = engine.GetComponentIndex(ComponentNames.LineIndex);
			var reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
			var drawableIndex = engine.GetComponentIndex(ComponentNames.DrawableIndex);
			var stickyIconMarker = engine.GetComponentIndex(StickyIconSystem.StickyIconMarker);
			var filter = engine.GetFilterByIndex(stickyIconMarker);
			var stickyIcons = engine.GetEntities(filter);
			foreach (var stickyIcon in stickyIcons.Array)
			{
				int reel = stickyIcon.Get<int>(reelIndex);
				int line = stickyIcon.Get<int>(lineIndex);
				var icon = GameEnvironment.ReelEngine.GetStopedEntity(reel, line);
				icon.Set(drawableIndex, Params.WildIcons.First());
			}
		}

		/// <summary>
		/// For each reel in the response that contains the last wild id, a static wild is stuck at
		/// the first row where that id appears; a later row on the same reel is not stuck. Example:
		/// with wild id 9 and reels [3,9,1] and [9,2,9], cells (0,1) and (1,0) are stuck.
		/// </summary>
		private AbstractIntervalAction RecoverStickyWilds(SpinResponseEx response)
		{
			var animations = new System.Collections.Generic.List<AbstractIntervalAction>();
			int wildIcon = Params.WildIcons.Last();
			for (int i = 0; i < response.ViewReels.Count; i++)
			{
				var spinProps = response.ViewReels[i];

				if (spinProps.Contains(wildIcon))
				{
					animations.Add(StickyWildActivator.StickOnStatic(i, spinProps.IndexOf(wildIcon), wildIcon));
				}
			}

			// ParallelAction is given an EmptyAction when no reel has a wild, so the transition
			// still receives a valid action.
			if (!animations.Any())
			{
				animations.Add(new EmptyAction());
			}

			return new ParallelAction(animations);
		}
	}
}
