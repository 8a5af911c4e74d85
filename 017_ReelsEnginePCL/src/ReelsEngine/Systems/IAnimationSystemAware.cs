/*
 * Lets an object receive an AnimationSystem through a write-only property.
 */
namespace ReelsEngine.Systems
{
    public interface IAnimationSystemAware
    {
        AnimationSystem AnimationSystem { set; }
    }
}
