/*
 * Declares asynchronous static asset loading with a boolean result, and a check on whether those
 * assets are available.
 */
using System.Threading.Tasks;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Loader
{
	internal interface IUnlockShinySetsStaticAssetsLoader
	{
		Task<bool> LoadUnlockShinySetsStaticAssets();
		bool IsUnlockShinySetsStaticAssetsAvailable();
	}
}
