/*
 * Maps platforms to codes; Appland shares 2 with Google, and Mac shares 0 with Web.
 */
namespace SYDENOR.Common.Model
{
    public enum PoPlatformType
    {
        Web = 0,
        Apple = 1,
        Google = 2,
        Amazon = 6,
        Appland = 2,
        Mac = 0,
    }
}
