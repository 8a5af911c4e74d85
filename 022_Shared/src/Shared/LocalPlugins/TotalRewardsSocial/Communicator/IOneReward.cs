/*
 * Rewards-status client contract: Initialize takes a URL, app key, user id, session id, currency
 * and cancellation token; Update and ShowPopup are cancellable tasks, ClosePopup is synchronous,
 * and it exposes a status id, status points and level-up points plus a two-int StatusChanged
 * event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.TotalRewardsSocial.Communicator
{
    public interface IOneReward
    {
        event Action<int, int> StatusChanged;

        Task Initialize(
            string oneRewardUrl, 
            string appKey, 
            string userId,
            string sessionId,
            string currency,
            CancellationToken token);

        Task Update(CancellationToken token);

        Task ShowPopup(CancellationToken token);

        void ClosePopup();

        Int32 StatusId { get; }

        Double StatusPoints { get; }

        Double LevelUpStatusPoints { get; }
    }
}
