/*
 * Implements ICollectiblesService with inert behavior. Every query returns an already completed
 * task holding an Empty model, an empty array or a default OperationResult. Every flag reads
 * false, and subscribe, unsubscribe, event processing and dispose do nothing. The five events are
 * declared to satisfy the interface, but nothing in this class raises them.
 */
namespace BRITEVEX.Shared.Collectibles.Service
{
    using System;
    using System.Threading.Tasks;

    using Core;

    using Core.Utils;

    using SYDENOR.Common.UI;

    using BRITEVEX.InApp.API.Model;
    using BRITEVEX.SlotoCards.API.Events;
    using BRITEVEX.SlotoCards.API.Model;
    using BRITEVEX.SlotoCards.API.Service;

    public class CollectiblesServiceStub : ICollectiblesService
    {
        public event Action<CardsReceivedEventArgs> CardsReceived;

        public event Action<SetFinishedEventArgs> CardSetFinished;

        public event Action<AlbumFinishedEventArgs> AlbumFinished;

        public event Action<AlbumModel> AceChallengeProgressed;

        public event Action<AceChallengeCompletedEventArgs> AceChalengeFinished;

        public Task<PaymentBannerModel> GetPaymentBanner(long[] ids)
        {
            // The result is the shared Empty instance, never null, so callers receive a usable
            // model without any request being made.
            return Task.FromResult(PaymentBannerModel.Empty);
        }

        public Task<PersonalOfferBannerModel> GetPersonalOfferBanner(long[] ids)
        {
            return Task.FromResult(PersonalOfferBannerModel.Empty);
        }

        public Task<PersonalOfferBannerModel> GetPersonalOfferV2Banner(long[] ids)
        {
            return Task.FromResult(PersonalOfferBannerModel.Empty);
        }

        public Task Subscribe()
        {
            // An already completed task, so awaiting Subscribe continues at once.
            return TaskUtils.CompletedTask;
        }

        public void Unsubscribe()
        {
        }

        public bool IsFeatureOn
        {
            get
            {
                // With the feature reported as off, IsFeatureOnAndReady is also false.
                return false;
            }
        }

        public bool IsTellMeIndicationOn
        {
            get
            {
                return false;
            }
        }

        public bool IsFeatureOnAndReady 
        { 
            get { return false; } 
        }

        public bool IsGiftingEnabled
        {
            get
            {
                return false;
            }
        }

        public Task<OperationResult<CardModel[]>> WaitForCardsFromGiftNotification()
        {
            // The OperationResult is default-constructed, with none of its members set.
            return Task.FromResult(new OperationResult<CardModel[]>());
        }

        public void Dispose()
        {
        }

        public Task<AllPackagesInfoModel> GetPackagesInfo(string[] ids)
        {
            return Task.FromResult(AllPackagesInfoModel.Empty);
        }

        public Task<long[]> GetAceCardMachinesInfo()
        {
            // No machine ids, returned as an empty array rather than null.
            return Task.FromResult(Array<long>.Empty);
        }

        /// <summary>
        /// The getter is private, and nothing here reads the value, so setting it has no effect on
        /// this class.
        /// </summary>
        public bool IsShowMessageImmediatly { private get; set; }

        public Task ProcessEventsCache()
        {
            return TaskUtils.CompletedTask;
        }
    }
}
