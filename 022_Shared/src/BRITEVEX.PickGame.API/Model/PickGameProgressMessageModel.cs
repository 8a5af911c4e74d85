/*
 * Holds a progress message: current progress, target and guid.
 */
namespace BRITEVEX.PickGame.API.Model
{
    public class PickGameProgressMessageModel
    {
        public readonly double Progress;
        public readonly double Target;
        public readonly string Guid;

        /// <summary>
        /// Sentinel that uses double.MinValue for both progress and target.
        /// </summary>
        public static readonly PickGameProgressMessageModel Empty = new PickGameProgressMessageModel(double.MinValue, double.MinValue, string.Empty);

        public PickGameProgressMessageModel(double progress, double target, string guid)
        {
            Progress = progress;
            Target = target;
            Guid = guid;
        }
    }
}
