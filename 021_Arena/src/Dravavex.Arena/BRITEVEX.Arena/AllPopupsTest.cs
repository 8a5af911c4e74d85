/*
 * Private async helpers each show one or more popups through
 * servicePopupController.CreateAndShowPopup. Every call passes the same _overlayFactory and
 * viewContext fields, a different popup field, and null as its last argument. Where a helper shows
 * several popups, each call is awaited before the next starts, so the popups come strictly in the
 * order written.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.Services;
using SM.Common.Infrastructure;
using BRITEVEX.Gifts.Concept;
using BRITEVEX.Shared;
using BRITEVEX.Shared.DynamicConfig;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Gifts.View;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.RegistrationReminders;
using SM.Tutorials;
using SM.Tutorials.Concept;

namespace BRITEVEX.Arena.Dev
{
    partial class AllPopupsTest
    {
        /// <summary>
        /// The second call is not made until the task from the first call completes; if that task
        /// faults, the exception propagates and the second popup is not shown.
        /// </summary>
        private async Task ShowFirstPopupPairAsync()
        {
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbc, viewContext, null);
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbd, viewContext, null);
        }

        private async Task ShowSinglePopupAsync()
        {
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbe, viewContext, null);
        }

        private async Task ShowRegistrationInfoPopupAsync()
        {
            // The type argument is RegistrationInfoPopupResult instead of Evtero.Unit, but the
            // result is awaited and discarded.
            await servicePopupController.CreateAndShowPopup<RegistrationInfoPopupResult>(_overlayFactory, bbf, viewContext, null);
        }

        /// <summary>
        /// Four awaited calls in fixed order: bbg, bbh, bbi, then bbj. A fault in any of them stops
        /// the rest of the series.
        /// </summary>
        private async Task ShowFirstPopupSeriesAsync()
        {
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbg, viewContext, null);
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbh, viewContext, null);
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbi, viewContext, null);
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbj, viewContext, null);
        }

        private async Task ShowSecondPopupSeriesAsync()
        {
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbk, viewContext, null);
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbl, viewContext, null);
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbm, viewContext, null);
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbn, viewContext, null);
        }

        private async Task ShowLucyGiftIntroPopupAsync()
        {
            // Like the registration helper, this supplies its own result type and discards the
            // awaited result.
            await servicePopupController.CreateAndShowPopup<LucyGiftIntroPopupResult>(_overlayFactory, bbo, viewContext, null);
        }

        private async Task ShowSecondSinglePopupAsync()
        {
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbp, viewContext, null);
        }

        /// <summary>
        /// Same pattern as the other single helpers, differing only in the popup field passed.
        /// </summary>
        private async Task ShowThirdSinglePopupAsync()
        {
            await servicePopupController.CreateAndShowPopup<Evtero.Unit>(_overlayFactory, bbq, viewContext, null);
        }
    }
}
