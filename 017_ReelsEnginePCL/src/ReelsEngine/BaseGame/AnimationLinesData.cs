/*
 * Ordered list of animation line items; it adds no members of its own.
 */
using System.Collections.Generic;

namespace ReelsEngine.BaseGame
{
    public class AnimationLinesData : List<AnimationLinesDataItem>
    {
    }
}
