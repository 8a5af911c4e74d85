/*
 * Lets an object receive an AcceleratingSystem through a write-only property.
 */
namespace ReelsEngine.Systems
{
    public interface IAcceleratingSystemAware
    {
        AcceleratingSystem AcceleratingSystem { set; }
    }
}
