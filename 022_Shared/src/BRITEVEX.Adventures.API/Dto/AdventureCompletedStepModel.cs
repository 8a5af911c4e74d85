/*
 * Pairs a completed step's id with its step type. Empty is one shared instance with id 0 and type
 * Unknown, and its fields stay publicly writable.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    public class AdventureCompletedStepModel
    {
        public static readonly AdventureCompletedStepModel Empty =
            new AdventureCompletedStepModel(0, AdventuresStepType.Unknown);

        public long StepId;
        public AdventuresStepType StepType;

        public AdventureCompletedStepModel(long stepId, AdventuresStepType stepType)
        {
            StepId = stepId;
            StepType = stepType;
        }
    }
}
