/*
 * Lets an object receive a BrakingSystem through a write-only property.
 */
namespace ReelsEngine.Systems
{
    public interface IBrakingSystemAware
    {
        BrakingSystem BrakingSystem { set; }
    }
}
