/*
 * Registers the third-party dialog render parts with Autofac: a composite lifecycle event
 * provider, and a sequenced provider that wraps it. Both are named and created once per lifetime
 * scope. The dialog controller and the fade and pause controllers are registered too, and the fade
 * and pause controllers receive the sequenced provider. Everything is ExternallyOwned, so the
 * container does not dispose any of it.
 */
using Autofac;
using Autofac.Core;
using SYDENOR.Common.ThridParty;
using BRITEVEX.Arena.ThirdParty.Render.Controller;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.AutofacExtensions.Controllers;

namespace BRITEVEX.Arena.ThirdParty.Render.Bootstrap
{
    public class RenderingThirdPartyDialogModule : IModuleBootstrapper
    {
        private const string CompositeEventProvider = "CompositeEventProvider";
        private const string SequencedEventProvider = "SequencedEventProvider";

        public virtual void Register(ContainerBuilder builder)
        {
            builder.RegisterType<CompositeThirdPartyDialogLifecycleEventProvider>()
                .Named<IThirdPartyDialogLifecycleEventProvider>(CompositeEventProvider)
                .InstancePerLifetimeScope()
                .ExternallyOwned();
            builder.RegisterType<SequencedThirdPartyDialogLifecycleEventProvider>()
                .WithParameter(ResolvedParameter.ForNamed<IThirdPartyDialogLifecycleEventProvider>(CompositeEventProvider))
                .Named<IThirdPartyDialogLifecycleEventProvider>(SequencedEventProvider)
                .InstancePerLifetimeScope()
                .ExternallyOwned();
            
            builder.RegisterType<RenderingThirdPartyDialogController>()
                .ExternallyOwned();
            builder.RegisterType<FadeGameController>()
                .WithParameter(ResolvedParameter.ForNamed<IThirdPartyDialogLifecycleEventProvider>(SequencedEventProvider))
                .ExternallyOwned();
            builder.RegisterType<PauseGameController>()
                .WithParameter(ResolvedParameter.ForNamed<IThirdPartyDialogLifecycleEventProvider>(SequencedEventProvider))
                .ExternallyOwned();
        }
    }
}
