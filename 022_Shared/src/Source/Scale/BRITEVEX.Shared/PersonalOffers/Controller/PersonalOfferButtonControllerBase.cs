/*
 * Base controller that, while started, listens on the event bus for the "PersonalOffer" /
 * "ShowPersonalOffer" message and routes it to the subclass's OnBuyPersonalOfferClick. The
 * subscription is opened in OnStartAsync and disposed in OnStopAsync, so the handler is reached
 * only between a start and the following stop.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using Evtero.Ext;
using EventBus;
using EventBus.Extensions;

namespace BRITEVEX.Shared.PersonalOffers.Controller
{
    public abstract class PersonalOfferButtonControllerBase : ControllerWithNotifierBase
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private IDisposable _openOfferSubscription;

        protected abstract void OnBuyPersonalOfferClick();

        protected PersonalOfferButtonControllerBase(IEventBusSubscriber eventBusSubscriber)
        {
            _eventBusSubscriber = eventBusSubscriber;
        }

        protected override Task OnStartAsync()
        {
            _openOfferSubscription = _eventBusSubscriber.SubscribeSimple("PersonalOffer", "ShowPersonalOffer", OnBuyPersonalOfferClick);
            return TaskUtils.CompletedTask;
        }

        protected override Task OnStopAsync()
        {
            _openOfferSubscription.DisposeIfNotNull();
            return TaskUtils.CompletedTask;
        }

    }
}
