/*
 * Sets up the bottom-line snapshot for a slot game. OnInitialize creates a calculate system with
 * update order 710 and a render system with update order 910, which reads drawable ids from the
 * calculate system, and registers both. OnStart and OnStop activate and deactivate them together
 * with the reel-direction subscription. When a reel changes direction and hide rules are set, the
 * component clears that reel's bottom id to -1 if the bottom symbol conflicts with a symbol in the
 * current view reel.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot
{
	/// <summary>
	/// Pairs a bottom-line symbol id with the view symbol ids that conflict with it.
	/// </summary>
	public class HideSymbolInfo
	{
		public readonly int SymbolId;
		public readonly int[] ConflictSymbolsIds;

		public HideSymbolInfo(int symbolId, int[] conflictSymbolsIds)
		{
			SymbolId = symbolId;
			ConflictSymbolsIds = conflictSymbolsIds;
		}
	}

	public class DefaultBottomLineComponent : SlotComponentBase
	{
		/// <summary>
		/// Read only when CreateSystems runs, so OffsetRatio must be set before OnInitialize; the
		/// render system rejects values outside [0.3, 0.8].
		/// </summary>
		protected double _offsetRatio  = 0.6;
        protected BottomLineCalculateSystem _calculateSystem;
        protected BottomLineRenderSystem _renderSystem;
        protected HideSymbolInfo[] _hideSymbolsInfo;

		public double OffsetRatio 
		{ 
			set { _offsetRatio = value; }
		}

		/// <summary>
		/// Read at each direction change, so it can be set at any time. Null disables hiding.
		/// </summary>
		public HideSymbolInfo[] HideSymbolsInfo
		{
			set
			{
				_hideSymbolsInfo = value;
			}
		}

		protected override void OnInitialize()
		{
			CreateSystems();
			RegisterSystems();
		}

		protected virtual void CreateSystems()
		{
			var reelEngine = GameEnvironment.ReelEngine;

			_calculateSystem = BottomLineCalculateSystemBuilder.Build(reelEngine);
			_renderSystem = BottomLineRenderSystemBuilder.Build(reelEngine, _calculateSystem, _offsetRatio);
		}

		protected virtual void RegisterSystems()
		{
			_calculateSystem.Register();
			_renderSystem.Register();
		}

		protected override void OnStart()
		{
			GameEnvironment.ReelEngine.ReelDirectionChange += OnReelDirectionChange;

			_calculateSystem.Activate();
			_renderSystem.Activate();
		}

		protected override void OnStop()
		{
			GameEnvironment.ReelEngine.ReelDirectionChange -= OnReelDirectionChange;

			_calculateSystem.Deactivate();
			_renderSystem.Deactivate();
		}

		protected void SetBottomLineDrawId(int reel, int id)
		{
			_calculateSystem.SetDrawableId(reel, id);
		}

		protected virtual void OnReelDirectionChange(int reel)
		{
		    // Takes the view reel for this reel from the current response of the MakeRequest
		    // state.
		    if (_hideSymbolsInfo != null)
				HideBottomSymbolIfConflictsWithViewReel(_calculateSystem, _hideSymbolsInfo, ((ResponseState<SpinResponseEx>)GameEnvironment.GameStateMachine.MakeRequest).CurrentResponse.ViewReels[reel], reel);
		}

		/// <summary>
		/// Stops at the first match. Example: rule {SymbolId 7, conflicts [3]}, view reel [1, 3, 5]
		/// and bottom id 7 set the bottom id to -1; with bottom id 8 nothing changes.
		/// </summary>
		protected void HideBottomSymbolIfConflictsWithViewReel(IDrawableSnapshot bottomLine, HideSymbolInfo[] hideSymbolsInfo, IReadOnlyList<int> viewReel, int reel)
		{
			foreach (var symbol in viewReel)
			{
				foreach (var pair in hideSymbolsInfo)
				{
					if (!pair.ConflictSymbolsIds.Contains(symbol) || bottomLine.GetDrawableId(reel) != pair.SymbolId)
						continue;

					bottomLine.SetDrawableId(reel, -1);
					return;
				}
			}
		}
	}
}
