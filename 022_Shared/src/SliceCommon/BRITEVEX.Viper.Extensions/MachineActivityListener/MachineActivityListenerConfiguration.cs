/*
 * Registers the interactor under its interface and the presenter as itself with Autofac, which by
 * default creates a new instance on each resolve.
 */
using Autofac;
using BRITEVEX.Viper.Extensions.MachineActivityListener.Interactor;
using BRITEVEX.Viper.Extensions.MachineActivityListener.Presenter;

namespace BRITEVEX.Viper.Extensions.MachineActivityListener.Bootstrap
{
    public static class MachineActivityListenerConfiguration
    {
        public static void ConfigureBuilder(ContainerBuilder builder)
        {
            builder.RegisterType<MachineActivityListenerInteractor>().As<IMachineActivityListenerInteractor>();
            builder.RegisterType<MachineActivityListenerPresenter>();
        }
    }
}
