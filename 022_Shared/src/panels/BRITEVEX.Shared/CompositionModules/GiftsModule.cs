/*
 * Registers the gift types. The two managers get one instance per Authenticated lifetime scope,
 * and the trigger command gets a new instance on each resolve. The controller and the share
 * command are also created on each resolve, but the container never disposes them.
 */
using Autofac;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Controller;
using BRITEVEX.Shared.Gifts.Facade;

namespace BRITEVEX.Shared.CompositionModules
{
    public class GiftsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<GiftManager>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            builder.RegisterType<GiftSharingManager>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            builder.RegisterType<SendGiftsTriggerCommand>();

            builder.RegisterType<SendGiftController>()
                .ExternallyOwned();

            builder.RegisterType<ShareGiftCommand>()
                .ExternallyOwned();
        }
    }
}
