namespace SYDENOR.Common.View
{
    // The overlay factory for screens shown before anyone is logged in (login, maintenance, age check):
    // RegularOverlayFactory, which the bootstrapper registers as this.
    public interface IAnonimusOverlayFactory : IOverlayFactory
    {
    }
}
