using BRITEVEX.SlotoCardsV2.Common.Model.Config;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Interactor
{
	internal interface IUnlockShinySetsScreenInteractor
	{
		SetConfig[] FetchUnlockedShinySets();
	}
}
