/*
 * Registers TrackFunnelService with Autofac as the single ITrackFunnelService instance, so every
 * resolver shares one set of funnel statistics.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.FunnelService.Implementation;

namespace BRITEVEX.FunnelService.Bootstrap
{
    // ReSharper disable once UnusedMember.Global
    public class FunnelServiceModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<TrackFunnelService>().As<Contracts.ITrackFunnelService>().SingleInstance();
        }
    }
}
