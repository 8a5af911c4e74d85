/*
 * Registers the dynamic splash settings as singletons, plus one cache manager that serves only the
 * dynamic splash.
 */
using Autofac;
using Autofac.Core;
using Core.Cache;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Arena.Splash.Dynamic;
using BRITEVEX.CommonViews.Splash;

namespace BRITEVEX.Arena.CompositionModules
{
    public class DynamicSplashModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<DynamicSpashConfigSettings>().SingleInstance();
            builder.RegisterType<DynamicSplashLocalSettings>().SingleInstance();
            // Because of Named, this CacheManager is reachable only as
            // "DynamicSplashCacheManager", not as plain CacheManager. Its IDirectory constructor
            // argument comes from the registration named "DynamicSplashDirectory", so resolution
            // fails unless such a named directory exists.
            builder.RegisterType<CacheManager>().WithParameter(ResolvedParameter.ForNamed<Core.Storage.IDirectory>("DynamicSplashDirectory")).
                Named<CacheManager>("DynamicSplashCacheManager").
                SingleInstance();

        }
    }
}
