/*
 * Declares a screen animation set up for a show mode. The open animation returns void and cannot
 * be awaited, while the close animation returns Task<Unit>, so callers can wait for it to finish.
 */
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Model;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.Common;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.ScreenAnimation
{
	internal interface IUnlockShinySetsScreenAnimation : IUnlockShinySetsComponent
	{
		void Initialize(UnlockShinySetsShowMode showMode);
	    void ShowOpenAnimation();
	    Task<Unit> ShowCloseAnimation();
	}
}
