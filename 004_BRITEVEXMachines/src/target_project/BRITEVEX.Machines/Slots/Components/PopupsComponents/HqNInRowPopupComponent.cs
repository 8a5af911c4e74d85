/*
 * Shows the N-in-a-row popup using icon artwork taken from a separate icon scene instead of the
 * base icon source. Before each show it builds that scene, indexes its "icon_N" nodes and sizes
 * icons from the scene's placeholder. After the shared show-and-share flow finishes, it disposes
 * the scene. GetIconSprite then wraps the indexed nodes for the base popup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Utils;
using SM.ReelsEngine;
using SM.Segmentation.API;
using SM.SoundManager.Core;
using SM.SoundManager.Core.Projects;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class HqNInRowPopupComponent : LobbyPopups.NInRowPopupComponent
    {
        private const string IconsSceneObject = "slot/slot_addition/scene.object";
        /// <summary>
        /// Rebuilt for every popup, so it is valid only between BuildScene and the dispose in
        /// ShowAndShareCommon.
        /// </summary>
        private AbstractNode _iconScene;
        /// <summary>
        /// Maps an icon id to its node in the current icon scene; ids with no node are absent.
        /// </summary>
        private readonly Dictionary<int, AbstractNode> _icons = new Dictionary<int, AbstractNode>();

        public HqNInRowPopupComponent(UIFactory uiFactory,
                                       IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory,
                                       IFeatureProvider featureProvider,
                                       IInGameNotificationsRepositoryProducer inGameNotificationsRepository,
                                       GenericCommandProxy commandProxy)
            : base(uiFactory, loadingOverlayFactory, commandFactory, featureProvider, inGameNotificationsRepository, commandProxy)
        {
        }

        protected override async Task<bool> ShowViewAndShare(SpinResponseEx spinResponce, PopupIconInfo info)
        {
            // The scene must exist before the base call, because both the size below and
            // GetIconSprite read from it.
            BuildScene();

            // Every icon is drawn at the size of the scene's "placeholder" node.
            info.Size = _iconScene.FindById("placeholder").BoundingRect.Size;
            
            return await base.ShowViewAndShare(spinResponce, info);
        }

        protected override async Task ShowAndShareCommon(Func<PopupIconInfo, Task<bool>> showViewAction, SpinResponseEx spinResponce, PopupIconInfo iconInfo)
        {
            await base.ShowAndShareCommon(showViewAction, spinResponce, iconInfo);
            // The null-conditional covers the case where no scene was ever built.
            _iconScene?.Dispose();
        }

        private void BuildScene()
        {
            _iconScene = ResourceUtils.CreateAndInitializeExt(SceneFactory, IconsSceneObject);
            
            // Nodes from an earlier, already disposed scene are dropped before this scene is
            // indexed.
            _icons.Clear();

            // Ids icon_0 through icon_29 are probed; any that are missing are skipped, so the map
            // can have gaps.
            for (int i = 0; i < 30; i++)
            {
                var icon = _iconScene.FindById("icon_" + i);
                if (icon !=null)
                    _icons[i] = icon;
            }
        }

        protected override IconsSceneObject GetIconSprite(int iconId, Size size)
        {
            // An id with no node gives null instead of an icon.
            if (!_icons.ContainsKey(iconId))
                return null;

            var icon = _icons[iconId];
            
            // Wraps the scene node in a single-icon object whose bounds match the requested size.
            return new IconsSceneObject(icon.Game) 
            {
                BoundingRect = new Rectangle(size),
                DrawableIcons = {
                    new IconsInfo
                    {
                        Icon = icon
                    }
                }
            };            
        }

        
    }
}
