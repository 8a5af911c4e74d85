/*
 * Shows a pay table built from downloaded image pages, and falls back to the inherited popup when
 * no pages exist. During initialization the component derives an asset id from ResourceId,
 * refreshes the dynamic assets cache for it and starts requesting the remote "GenericPayTable"
 * holder resource. When the pay table is shown, it loads pages named page0, page1 and so on until
 * one is missing, waits for the holder resource, then creates a GenericPayTablePopup with those
 * pages. After each await it checks that the controller is alive and not disposed, and stops
 * quietly if it is not.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core;
using EventBus;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.PayTable.PayTableAssistant;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.TextResources;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.PayTable.GenericPayTable
{
    public class GenericPayTableComponent : DefaultPayTableComponent
    {
        private static readonly XLog.Logger Logger = XLog.LogManager.Default.GetLogger("GenericPayTableComponent");

        private const string PayTableHolderResourceTag = "GenericPayTable";

        private const string PageNamePattern = "page{0}";
        private const string AssetIdPattern = "payTablePages_{0}";
        private const string NoRemoteResourceErrorTextPattern = "Can't download paytable holder remote asset by tag '{0}'";
        
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;
        private readonly IUIFactory _uiFactory;
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly Game _game;
        /// <summary>
        /// Set in OnInitialize; for ResourceId 42 it is "payTablePages_42".
        /// </summary>
        private string _assetId;

        public GenericPayTableComponent(IOverlayFactory loadingOverlayFactory, IEventBusSubscriber eventBusSubscriber,
            IRemoteAssetsHandler remoteAssetsHandler, IUIFactory uiFactory, IDynamicAssetsService dynamicAssetsService,
            Game game, IPayTableAssistant payTableAssistant = null) 
            : base(loadingOverlayFactory, eventBusSubscriber, payTableAssistant)
        {
            _remoteAssetsHandler = remoteAssetsHandler;
            _uiFactory = uiFactory;
            _dynamicAssetsService = dynamicAssetsService;
            _game = game;
        }

        protected override async Task ShowPayTable(AbstractNode sound)
        {
            var pages = await GetPages(_assetId);
            // The controller may have been stopped or disposed while the pages loaded; in that
            // case nothing more is shown.
            if (!IsControllerAlive || DisposeToken.IsCancellationRequested)
            {
                return;
            }

            // When no page0 asset exists there is no generic pay table, so the inherited default
            // popup path is used.
            if (pages.Count == 0)
            {
                await base.ShowPayTable(sound);
                return;
            }

            // Waits for the holder resource requested in OnInitialize; a false result means it
            // could not be downloaded, and only an error is logged.
            var downloadResult = await _remoteAssetsHandler.RequestAndWait(PayTableHolderResourceTag, StopToken);
            if (!IsControllerAlive || DisposeToken.IsCancellationRequested)
            {
                return;
            }

            if (downloadResult)
            {
                // The popup is created before CreateAndShowPopup, so the factory delegate only
                // attaches the sound and the pages.
                var popup = await _uiFactory.CreateAndInitializeAsync<GenericPayTablePopup>(StopToken);
                if (!IsControllerAlive || DisposeToken.IsCancellationRequested)
                {
                    return;
                }
                await this.CreateAndShowPopup(LoadingOverlayFactory, () =>
                {
                    return popup.WithSoundsScene(sound).WithPages(pages.ToArray());
                });
            }
            else
            {
                Logger.Error(LogCategory.Machine, string.Format(NoRemoteResourceErrorTextPattern, PayTableHolderResourceTag));
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The cache update and the holder request both start here, ahead of any ShowPayTable
            // call, which later awaits the same tag.
            _assetId = string.Format(AssetIdPattern, ResourceId);
            _dynamicAssetsService.UpdateAssetsCache(_assetId);
            _remoteAssetsHandler.RequestResources(PayTableHolderResourceTag);
        }


        private async Task<List<ImageStreamNode>> GetPages(string assetId)
        {
            var pages = new List<ImageStreamNode>();
            // The loading overlay stays up for the whole page loop and is removed when the using
            // block exits, including on the early return.
            using (LoadingOverlayFactory.Show(ViewContext))
            {
                // There is no upper bound: pages are read in the order page0, page1, and so on,
                // and the first null stream ends the loop, so three pages take four requests, the
                // last one returning null.
                for (var pageIndex = 0; ; pageIndex++)
                {
                    var pageName = string.Format(PageNamePattern, pageIndex);
                    var stream = await _dynamicAssetsService.GetMediaAssetWithCache(assetId, pageName);
                    if (stream == null)
                    {
                        break;
                    }
                    // On disposal the pages gathered so far are returned, and the stream just
                    // fetched is not wrapped in a node.
                    if (!IsControllerAlive || DisposeToken.IsCancellationRequested)
                    {
                        return pages;
                    }

                    var streamNode = new ImageStreamNode(_game);
                    streamNode.SetStream(stream);
                    pages.Add(streamNode);
                }
            }
            return pages;
        }

        private Task<OperationResult<GenericPopupResult>> ShowErrorPopup(string errorText)
        {
            return this.CreateAndShowPopup(LoadingOverlayFactory, () =>
            {
                return this._uiFactory.CreateAndInitialize<GenericPopup>().WithOneButton(AppResources.Popups_btnName_Ok,
                       AppResources.Popups_title_OopsEMark, errorText);
            });
        }
    }
}
