/*
 * Lets a controller share a gift by running the ShareGiftCommand that it gets from the command
 * factory.
 */
using System;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Gifts.API.Sharing;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Model.Sharings;

namespace BRITEVEX.Shared
{
    public static class ControllerShareExtension
    {
        [Obsolete("Use EventBusTopics.Gifts, EventBusEvents.ShareGift")]
        public static async void Share(this ControllerBase @this, SharingBase sharing, ICommandFactory commandFactory)
        {
            await commandFactory.Get<ShareGiftCommand>().Execute(@this, sharing);
        }
    }
}
