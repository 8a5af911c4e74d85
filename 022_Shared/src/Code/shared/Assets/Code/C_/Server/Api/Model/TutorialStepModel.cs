/*
 * Immutable tutorial step holding its position, step data and rewards. Empty uses AnyStepPosition
 * (-1), and IsEmpty compares references, so a step built with identical values is still not empty.
 */
namespace BRITEVEX.Tutorial.Api.Model
{
    public class TutorialStepModel
    {
        public const int AnyStepPosition = -1;

        public static readonly TutorialStepModel Empty = new TutorialStepModel(AnyStepPosition, StepDataModel.Empty, new RewardModel[0]);

        public bool IsEmpty => ReferenceEquals(this, Empty);

        public readonly int Position;

        public readonly StepDataModel StepData;

        public readonly RewardModel[] Rewards;

        public TutorialStepModel(int position, StepDataModel stepData, RewardModel[] rewards)
        {
            Position = position;
            StepData = stepData;
            Rewards = rewards;
        }
    }
}
