/*
 * Per-app configuration: HockeyApp crash reporting identifiers and extra module bootstrappers to
 * add at startup.
 */
namespace BRITEVEX.Arena.Bootstrap
{
    using System.Collections.Generic;

    using BRITEVEX.AutofacExtensions;

    public interface IAppConfig
    {
        string HockeyAppId { get; }

        string ExtraHockeyAppId { get; }

        IEnumerable<IModuleBootstrapper> AdditionalModules { get; }
    }
}
