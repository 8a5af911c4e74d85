/*
 * Adds decorative side panels around the game on screens wider than 16:9; narrower screens get
 * nothing. With the MachineSidePanels feature enabled, a background task fetches panel images from
 * the dynamic assets service. The packaged GameWrapper view is added instead only if that attempt
 * reports failure and the component has not been disposed. With the feature disabled, the packaged
 * view is used directly. The remote config picks panels by machine id, falls back to a default
 * group, and a disabled group suppresses panels altogether.
 */
using Core.Controllers.Infra;
using Core.Controllers.Infra.Events;
using Core.Utils;
using Evtero.Scene.V3;
using Evtero.Threading;
using Evtero.Utils.Extensions.FuncAction;
using Evtero.Utils.Param;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.View;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.Machines.UI.Panels;
using SM.Segmentation.API;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Renderers;
using SYDENOR.Common.Cancellation;
using SYDENOR.Common.Convenient.Injections.Params;
using SYDENOR.Common.DynamicConfig;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.Threading;
using SYDENOR.Common.Utils;
using Evtero.Graphics;
using SYDENOR.Common.GameExceptions;
using SYDENOR.Common.GameServices.Routing;
using SYDENOR.Common.Tasking;
using Evtero.Actions.Interval;
using SYDENOR.Common.Logging;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.EventBusExtensions.Events;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Components
{
    public class MachineSidePanelsComponent : SlotComponentBase
    {
        private const string AssetId = "MachineSidePanels";
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly ScreenSettings _screenSettings;
        private readonly UIFactory _uiFactory;
        private readonly IFeatureProvider _featureProvider;

        public MachineSidePanelsComponent(IDynamicAssetsService dynamicAssetsService, ScreenSettings screenSettings, UIFactory uiFactory, IFeatureProvider featureProvider)
        {
            _dynamicAssetsService = dynamicAssetsService;
            _screenSettings = screenSettings;
            _uiFactory = uiFactory;
            _featureProvider = featureProvider;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Only ratios strictly greater than the 16:9 ratio qualify, so an exact 16:9 screen
            // gets no panels.
            if ( _screenSettings.ScreenRatio.Ratio > SYDENOR.Common.Screen.AspectRatio.Aspect16X9.Ratio )
            {
                if(_featureProvider.IsFeatureIdEnabled(GameFeatureString.MachineSidePanels))
                {
                    TaskUtils.Run(async () => {
                        if ( !await SetPanelsFromAssetsService() )
                        {
                            // The fallback is skipped once disposal has been requested, so no view
                            // is added after teardown.
                            if ( !DisposeToken.IsCancellationRequested )
                            {
                                AddPanelsFromResource();
                            }
                        }
                    }, DisposeToken );
                }
                else
                {
                    AddPanelsFromResource();
                }
            }
        }

        private void AddPanelsFromResource()
        {
            Scenes.GameWrapperScene.AddChild( _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Panels.GameWrapper>() );
        }

        /// <summary>
        /// This is the shape read from the "config" object asset: a list of groups, each naming
        /// left and right panel media assets and the machine ids they apply to.
        /// </summary>
        class SidePanelsConfigDto
        {
            public GroupConfigDto[] groups;
        }

        class GroupConfigDto
        {
            public string leftPanel;
            public string rightPanel;
            public int[] machineIds;
            public bool isDisabled;
            public bool isDefault;
        }

        private async Task<bool> SetPanelsFromAssetsService()
        {
            SidePanelsConfigDto config = await _dynamicAssetsService.GetObjectAssetWithCache<SidePanelsConfigDto>(AssetId, "config", DisposeToken );
            // A group that lists this GameId wins; otherwise the first group flagged isDefault is
            // used. A missing config, a missing groups array, or no match at all yields null.
            GroupConfigDto machineConf = config?.groups?.FirstOrDefault( conf => conf.machineIds?.Contains( GameId ) == true ) ??
                                         config?.groups?.FirstOrDefault( conf => conf.isDefault );

            if ( machineConf == null ) return false;

            // Returning true here means handled. A disabled group shows no panels and also blocks
            // the packaged fallback.
            if ( machineConf.isDisabled ) return true;

            bool left = await SetPanel( Scenes.GameWrapperScene, HAlignment.Left, machineConf.leftPanel, DisposeToken );
            bool right = await SetPanel( Scenes.GameWrapperScene, HAlignment.Right, machineConf.rightPanel, DisposeToken );
            // The non-short-circuit OR reports success if either side was added. Example: a
            // missing left stream and a present right stream give false | true = true, so only the
            // right panel shows and no fallback is added.
            return left  | right;
        }

        private async Task<bool> SetPanel(ContainerNode gameWrapper, HAlignment hAlignment, string wrapperId, CancellationToken cancellationToken )
        {
            var wrapperImageStream = await _dynamicAssetsService.GetMediaAssetWithCache( AssetId, wrapperId, cancellationToken );

            // Cancellation or a missing media stream counts as failure for this side only.
            if ( cancellationToken.IsCancellationRequested || wrapperImageStream == null )
                return false;

            var wrapperImage = new ImageStreamNode( gameWrapper.Game );
            wrapperImage.SetStream( wrapperImageStream );
            // The image covers the landscape coordinate area and is fitted inside it in both
            // directions. It is pinned to the top and to the left or right edge given by
            // hAlignment.
            wrapperImage.TransformModel.Position = _screenSettings.LandscapeCoordinateSystem.Position();
            wrapperImage.SetRenderSettings( _screenSettings.LandscapeCoordinateSystem.Size,
                                            StretchMode.Fit,
                                            StretchDirection.Both,
                                            hAlignment,
                                            VAlignment.Top, true );
            gameWrapper.AddChild( wrapperImage );
            return true;
        }
    }
}
