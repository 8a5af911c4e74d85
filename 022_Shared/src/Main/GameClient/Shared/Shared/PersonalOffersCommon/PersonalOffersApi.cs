/*
 * Declares CrossoutPo, in which None is -1 and Both is 0, so FirstDynamicArea and
 * SecondDynamicArea follow as 1 and 2. Also declares IPersonalOffersApi, whose async calls fetch,
 * cancel, buy and trigger offers and subscribe to active-offer change messages.
 */
using SYDENOR.Common.Dal;
using SYDENOR.Common.Dal.Model.UniformRequest;
using EventBus;

using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.PersonalOffersCommon
{
    public enum CrossoutPo
    {
        None = -1,
        Both = 0,
        FirstDynamicArea,
        SecondDynamicArea
    }

    public interface IPersonalOffersApi
    {
        Task<T> GetPersonalOffer<T>() where T : class;
        Task<string> CancelTakeOrLeaveOffer();
        Task<long> Purchase(long attributeId);
        Task<T> Trigger<T>(int triggerId) where T : class;
        Task<IDisposable> SubscribeActiveOfferChangedMessage<T>(Func<T, Task> handler);
    }
}
