/*
 * Builds list models for the available promo codes. It refreshes the codes first, converts the
 * available ones into list items, and then downloads each item's background image in parallel. A
 * node is attached to an item only when its download succeeds. If cancellation is requested after
 * the downloads, the loaded backgrounds are disposed, but the array is still returned.
 */
using BRITEVEX.Shared.Gifts.Model.ListItems;
using BRITEVEX.Shared.PromoCode;
using BRITEVEX.PromoCodes.API.Model;
using Core.Utils;
using DynamicConfig;
using Evtero;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Commands
{
    using Game = Evtero.Game;
    using PromoCodeModel = BRITEVEX.Shared.PromoCode.PromoCodeModel;
    public class CreatePromocodeGiftModelsCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("CreatePromocodeGiftModelsCommand");

        private readonly IPromoCodeService _promoCodeService;
        private readonly Game _game;
        private readonly WebImageLoader _webImageLoader;
        private readonly IDynamicConfig _dynamicConfig;

        public CreatePromocodeGiftModelsCommand(
          IPromoCodeService promoCodeService,
          Game game,
          WebImageLoader webImageLoader,
          IDynamicConfig dynamicConfig)
        {
            this._promoCodeService = promoCodeService;
            this._game = game;
            this._webImageLoader = webImageLoader;
            this._dynamicConfig = dynamicConfig;
        }

        public async Task<PromoCodeListItemModel[]> Execute(CancellationToken cancellationToken)
        {
            // Cancellation is checked only after the refresh completes; if it was requested, an
            // empty array comes back and the model building below is skipped.
            await this._promoCodeService.RefreshPromoCodes(null);
            if (cancellationToken.IsCancellationRequested)
                return Array<PromoCodeListItemModel>.Empty;
            List<PromoCodeModel> availablePromoCodes = this._promoCodeService.GetAvailablePromoCodes();
            PromoCodeListItemModel[] promoCodesModel = PromoCodeListItemModelBuilder.CreateListItemModel(availablePromoCodes);
            await this.LoadAll(promoCodesModel, cancellationToken);
            // If cancellation was requested during LoadAll, these models still come back, but any
            // background nodes they hold have been disposed.
            return promoCodesModel;
        }

        private async Task LoadAll(
          PromoCodeListItemModel[] promoCodes,
          CancellationToken token)
        {
            CreatePromocodeGiftModelsCommand.Log.Debug(LogCategory.Feature, "Started loading of promocode gift backgrounds");
            List<Task> taskList = new List<Task>();
            foreach (PromoCodeListItemModel promoCode in promoCodes)
            {
                // Items with a null or empty background URL get no download, and their
                // BackgroundImageNode stays as it is.
                if (!string.IsNullOrEmpty(promoCode.Data.BackgroundUrl))
                    taskList.Add(this.LoadBackground(promoCode));
            }
            // Waits for every download; if any load throws, the awaited task faults and the
            // exception leaves Execute.
            await Task.WhenAll(taskList);
            CreatePromocodeGiftModelsCommand.Log.Debug(LogCategory.Feature, "Ended loading of promocode gift backgrounds");
            if (token.IsCancellationRequested)
                CreatePromocodeGiftModelsCommand.DisposeBackgrounds(promoCodes);
        }

        private async Task LoadBackground(PromoCodeListItemModel promoCode)
        {
            // The config value is read on each call and used in seconds; for example, 10 gives a
            // 10-second timeout for both the HTTP request and the load wait.
            int secondsProperty = this._dynamicConfig.Get<int>("promocode:gift_background_download_timeout_sec");
            TimeSpan downloadTimeout = TimeSpan.FromSeconds(secondsProperty);
            WebImageNode webImageNode = new WebImageNode(this._game, this._webImageLoader, true);
            webImageNode.SetHttpTimeout(downloadTimeout);
            // A failed load disposes the node at once, so only loaded nodes are attached to the
            // model.
            if (await webImageNode.LoadImageAsync(promoCode.Data.BackgroundUrl, downloadTimeout))
            {
                promoCode.BackgroundImageNode = webImageNode;
            }
            else
            {
                webImageNode.Dispose();
            }
        }

        private static void DisposeBackgrounds(PromoCodeListItemModel[] promoCodes)
        {
            foreach (PromoCodeListItemModel promoCode in promoCodes)
            {
                // Skips nodes that are missing or already disposed, so no node is disposed twice.
                if (promoCode.BackgroundImageNode != null && !promoCode.BackgroundImageNode.IsDisposed)
                {
                    promoCode.BackgroundImageNode.Dispose();
                }
            }
        }
    }
}
