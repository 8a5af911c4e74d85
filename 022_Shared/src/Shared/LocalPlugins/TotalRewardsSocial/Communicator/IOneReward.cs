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

        /// <summary>The status points the program gave for the player's last level-up (LevelUpModelBuilder shows them).</summary>
        Double LevelUpStatusPoints { get; }
    }
}
