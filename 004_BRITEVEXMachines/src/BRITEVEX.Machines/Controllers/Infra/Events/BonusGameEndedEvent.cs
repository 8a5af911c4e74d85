using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Controllers.Events
{
    public class WinAmountEvent : IEvent
    {
        public double WinAmount;

        /// <summary>The amount is added to the total win shown (false: it is the total win).</summary>
        public bool IsAdditional;

        public WinAmountEvent(double winAmount)
        {
            WinAmount = winAmount;
        }

        public WinAmountEvent(double winAmount, bool isAdditional) : this(winAmount)
        {
            IsAdditional = isAdditional;
        }
    }

    public class BonusGameEndedEvent : WinAmountEvent
    {
        public readonly WinType WinType;

        public readonly int FreeSpinsCount;

        public BonusGameEndedEvent(double winAmount, WinType winType, int freeSpinsCount = 0) : base(winAmount)
        {
            WinType = winType;
            FreeSpinsCount = freeSpinsCount;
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
    }
}
