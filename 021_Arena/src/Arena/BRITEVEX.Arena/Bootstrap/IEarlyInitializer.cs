/*
 * Runs platform-specific early setup against the early bootstrapper, exposing the platform and the
 * crash handler initializer.
 */
namespace BRITEVEX.Arena.Bootstrap
{
    using SYDENOR.Common.Env;

    public interface IEarlyInitializer
    {
        PlatformType Platform { get; }

        CrashHandlerInitializer CrashHandlerInitializer { get; }

        void Initialize(EarlyBootstrapper earlyBootstrapper);
    }
}
