/*
 * Shows popups one at a time through the service popup controller for manual checking, awaiting
 * each call before starting the next; DEBUG is defined for this file only.
 */
#define DEBUG
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Lobby;
using BRITEVEX.Shared.Statistics;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Arena.Dev
{
	internal partial class AllPopupsTest
	{
	    /// <summary>
	    /// Six popups in fixed order; each lambda hands construction to the controller rather than
	    /// building the popup here.
	    /// </summary>
	    private async Task AllPopupsWithAssertTest()
        {
            await servicePopupController.CreateAndShowPopup(_overlayFactory, ()=> new ResultsPopup(), viewContext);
		    await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new YouWonPopup(), viewContext);
		    await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new PopupError(), viewContext);
		    await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new ErrorPopup(), viewContext);
		    await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new SharingPopup(), viewContext);
		    await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new PostGamePopup(), viewContext);
        }

	    /// <summary>
	    /// Shows the sharing popup alone, the same call the full sequence makes fifth.
	    /// </summary>
	    private async Task SharingPopupTest()
        {
            await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new SharingPopup(), viewContext);
        }
	}
}
