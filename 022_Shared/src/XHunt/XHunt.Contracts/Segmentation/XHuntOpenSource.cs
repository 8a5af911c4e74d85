/*
 * Fixed string values for the open source of an XHunt view, one being "unknown".
 */
namespace BRITEVEX.XHunt.API.Context
{
    public class XHuntOpenSource
    {
        public const string Unknown = "unknown";
        public const string Recovery = "x-hunt-recovery";
        public const string Widget = "x-hunt-widget";
		public const string MilestoneReward = "x-hunt-milestone-reward";
		public const string StepNotification = "x-hunt-step-notification";
    }
}
