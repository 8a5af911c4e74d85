/*
 * Gives features one view of a spin: the current and previous server responses, plus the view
 * reels and win lines passed in for the current spin. Reel and win-line queries return only
 * current data; the two previous-data getters always return new empty lists. Feature-trigger
 * queries read straight from the two stored responses.
 */
using System.Collections.Generic;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine
{
	public class MultiEngineResponseFeatureContext : IResponseFeatureContext, IWinLineData, IViewReelsData, IFeatureTriggerData
	{
		private readonly IReadOnlyList<IReadOnlyList<int>> _currentViewReels;
		private readonly IReadOnlyList<Line> _currentWinLines;

		public SpinResponseEx CurrentResponse { get; }
		public SpinResponseEx PreviousResponse { get; }

		public MultiEngineResponseFeatureContext(SpinResponseEx currentResponse, SpinResponseEx previousResponse, IReadOnlyList<IReadOnlyList<int>> currentViewReels, IReadOnlyList<Line> currentWinLines)
		{
			CurrentResponse = currentResponse;
			PreviousResponse = previousResponse;
			_currentViewReels = currentViewReels;
			_currentWinLines = currentWinLines;
		}
		
		public IReadOnlyList<Line> GetCurrentWinLines()
		{
			return _currentWinLines;
		}

		/// <summary>
		/// A new zero-capacity list is returned on every call, so callers always get an empty
		/// result and never share an instance.
		/// </summary>
		public IReadOnlyList<Line> GetPreviousWinLines()
		{
			return new List<Line>(0);
		}

		public IReadOnlyList<IReadOnlyList<int>> GetCurrentViewReels()
		{
			return _currentViewReels;
		}

		/// <summary>
		/// Like the previous win lines, this always yields a fresh empty list.
		/// </summary>
		public IReadOnlyList<IReadOnlyList<int>> GetPreviousViewReels()
		{
			return new List<IReadOnlyList<int>>(0);
		}

		public NreFeaturesTrigger[] GetCurrentFeaturesTriggers()
		{
			return CurrentResponse.FeaturesTrigger;
		}

		/// <summary>
		/// Dereferences PreviousResponse directly, so a previous response must be supplied before
		/// this is called.
		/// </summary>
		public NreFeaturesTrigger[] GetPreviousFeaturesTriggers()
		{
			return PreviousResponse.FeaturesTrigger;
		}
	}
}
