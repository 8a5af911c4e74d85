using System.Collections.Generic;

namespace ReelsEngine.BaseGame
{
    /// <summary>The batches of a win animation, played one after the other (ActionPlans.Line.StartLineAnimations).</summary>
    public class AnimationLinesData : List<AnimationLinesDataItem>
    {
    }
}
