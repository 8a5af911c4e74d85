/*
 * Distinguishes the two device form factors, mobile and tablet.
 */
namespace SYDENOR.Common.Env
{
    public enum DeviceType
    {
        Mobile,
        Tablet
    }
}
