/*
 * Declares static asset loading with a boolean result, loading of set info, and a check on whether
 * loading is complete.
 */
using System.Threading.Tasks;
using Evtero;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Loading.Interactor
{
    internal interface IUnlockShinySetsLoadingInteractor
    {
		Task<bool> LoadUnlockShinySetsStaticAssets();
		Task<Unit> LoadSetsInfo();

	    bool IsUnlockShinySetsLoaded();
	}
}
