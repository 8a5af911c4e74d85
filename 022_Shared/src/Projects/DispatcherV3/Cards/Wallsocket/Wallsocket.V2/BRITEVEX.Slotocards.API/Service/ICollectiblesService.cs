/*
 * Contract of the collectibles service. Events report received cards, finished sets and albums,
 * and ace challenge progress and completion. Async calls fetch banners, packages and ace machine
 * ids. Subscribe and Unsubscribe come as a pair, the feature flags are read-only, and
 * ProcessEventsCache handles the event cache on request.
 */
using System;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using BRITEVEX.SlotoCards.API.Events;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.SlotoCards.API.Service
{
    /// <summary>
    /// Extends IDisposable, so whoever holds an instance can dispose it, for example with a using
    /// statement.
    /// </summary>
    public interface ICollectiblesService : IDisposable
    {           
        event Action<CardsReceivedEventArgs> CardsReceived;
        event Action<SetFinishedEventArgs> CardSetFinished;
        event Action<AlbumFinishedEventArgs> AlbumFinished;
        event Action<AlbumModel> AceChallengeProgressed;
        event Action<AceChallengeCompletedEventArgs> AceChalengeFinished;

        Task<PaymentBannerModel> GetPaymentBanner(long[] ids);
        Task<PersonalOfferBannerModel> GetPersonalOfferBanner(long[] ids);
        Task<PersonalOfferBannerModel> GetPersonalOfferV2Banner(long[] ids);

        Task Subscribe();
        void Unsubscribe();
        bool IsFeatureOn { get; }
        bool IsTellMeIndicationOn { get; }
        bool IsFeatureOnAndReady { get; }
        bool IsGiftingEnabled { get; }

        /// <summary>
        /// Returns the card models inside an OperationResult, so callers unwrap the result instead
        /// of getting the array directly.
        /// </summary>
        Task<OperationResult<CardModel[]>> WaitForCardsFromGiftNotification();

        Task<AllPackagesInfoModel> GetPackagesInfo(string[] ids);
        
        Task<long[]> GetAceCardMachinesInfo();

        /// <summary>
        /// Set-only flag that nothing in this interface reads back.
        /// </summary>
        bool IsShowMessageImmediatly { set; }

        Task ProcessEventsCache();
    }
}
