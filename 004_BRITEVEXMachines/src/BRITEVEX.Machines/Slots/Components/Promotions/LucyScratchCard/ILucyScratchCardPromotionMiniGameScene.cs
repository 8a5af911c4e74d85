/*
 * Scene contract for the scratch card promotion mini-game. It exposes its Selection, restores
 * earlier picks from sequences of indexes and results, and shows a single result and the overall
 * win, each as an awaitable Task. It closes with a final LucyScratchCardPromotionMiniGameResult.
 */
using NewMinigameEngine.Selections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyScratchCard
{
	public interface ILucyScratchCardPromotionMiniGameScene
	{
        Selection Selection { get; }

        Task ShowRestore(IEnumerable<int> indexes, IEnumerable<int> results);
		Task ShowResult(int index, int result, bool isBigWin);
		Task ShowWin(IEnumerable<long> results, long winResult, bool isBigWin, bool fromScratchAll);

		void Clouse(LucyScratchCardPromotionMiniGameResult result);
	}
}
