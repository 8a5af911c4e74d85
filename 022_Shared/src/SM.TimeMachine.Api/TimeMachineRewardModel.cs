/*
 * Mutable holder of a single reward value, which is 0 until set.
 */
namespace SM.TimeMachine.Api
{
    public class TimeMachineRewardModel
    {
        public double RewardValue { get; set; }
    }
}
