/*
 * Defines events that report winnings when a bonus or scatter minigame finishes. WinAmountEvent
 * holds the amount and two flags. BonusGameEndedEvent extends it with the win type, the free-spin
 * count and the last server responses. ScatterMinigameEndedEvent is a separate event that does not
 * share that base.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Controllers.Events
{
    public class WinAmountEvent : IEvent
    {
        public double WinAmount;

        public bool IsAdditional;

        public WinAmountEvent(double winAmount)
        {
            WinAmount = winAmount;
        }

        public WinAmountEvent(double winAmount, bool isAdditional) : this(winAmount)
        {
            IsAdditional = isAdditional;
        }

        /// <summary>
        /// The field initializer sets this to true on every instance, and only the three-argument
        /// constructor can change it.
        /// </summary>
        public bool Animate = true;

        /// <summary>
        /// A call with one or two arguments binds to the shorter overloads, because C# prefers an
        /// overload that needs no default values.
        /// </summary>
        public WinAmountEvent(double winAmount, bool isAdditional = false, bool animate = true) : this(winAmount, isAdditional)
        {
            Animate = animate;
        }
    }

    public class BonusGameEndedEvent : WinAmountEvent
    {
        public readonly WinType WinType;

        public readonly int FreeSpinsCount;

        /// <summary>
        /// Chains to the one-argument base constructor, so every bonus end event has IsAdditional
        /// false and Animate true.
        /// </summary>
        public BonusGameEndedEvent(double winAmount, WinType winType, int freeSpinsCount = 0) : base(winAmount)
        {
            WinType = winType;
            FreeSpinsCount = freeSpinsCount;
        }

        public readonly int BonusId;

        public readonly global::BRITEVEX.GameNRE.Model.CommonResponse LastBonusResponse;

        public readonly SpinMiniGameWinResponse LastScatterResponse;

        public readonly System.Threading.CancellationToken StopToken;

        public readonly bool IsMiniGame;

        /// <summary>
        /// The free-spin count is taken from the scatter response, or is 0 when that response is
        /// null; a response reporting 10 free spins gives FreeSpinsCount 10.
        /// </summary>
        public BonusGameEndedEvent(int bonusId, double winAmount, WinType winType, global::BRITEVEX.GameNRE.Model.CommonResponse lastBonusResponse,
            SpinMiniGameWinResponse lastScatterResponse, System.Threading.CancellationToken stopToken, bool isMiniGame)
            : this(winAmount, winType, lastScatterResponse != null ? lastScatterResponse.WinFreeSpinsCount : 0)
        {
            BonusId = bonusId;
            LastBonusResponse = lastBonusResponse;
            LastScatterResponse = lastScatterResponse;
            StopToken = stopToken;
            IsMiniGame = isMiniGame;
        }
    }

    public class ScatterMinigameEndedEvent : IEvent
    {
        public readonly double WinAmount;

        public readonly WinType WinType;

        public ScatterMinigameEndedEvent(double winAmount, WinType winType)
        {
            WinAmount = winAmount;
            WinType = winType;
        }

        public readonly int MinigameId;

        /// <summary>
        /// MinigameId stays 0 when the two-argument constructor is used.
        /// </summary>
        public ScatterMinigameEndedEvent(int minigameId, double winAmount, WinType winType) : this(winAmount, winType)
        {
            MinigameId = minigameId;
        }
    }
}
