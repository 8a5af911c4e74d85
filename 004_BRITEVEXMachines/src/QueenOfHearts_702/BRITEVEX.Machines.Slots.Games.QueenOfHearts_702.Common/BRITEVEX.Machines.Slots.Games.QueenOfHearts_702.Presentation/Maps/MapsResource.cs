/*
 * Loads and unloads the map popup scenes into two holder nodes of the root scene. These are a
 * common foreground scene, with optional tips inside it, and a background scene chosen by map
 * index. LoadMap works out the map state from the spin response with its own MapsDataBuilder, then
 * creates and attaches the scenes. The _isMapLoaded flag makes repeated loads do nothing until
 * UnloadMap detaches everything and clears it.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Tools;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Widgets;
using BRITEVEX.Machines.Utils;
using FeatureContext = BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.FeatureContext;

namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    public class MapsResource : IMapLoader
    {
        private readonly int[] _allMapIndexes;
        private readonly int _coinsCollectionProgressiveIndex;
        private readonly SceneFactory _sceneFactory;
        private readonly bool _mapWithTips;
        private readonly ContainerNode _foregroundHolder;
        private readonly ContainerNode _backgroundHolder;

        private ControlNode _mapForeground;
        private ControlNode _mapTips;
        private ControlNode _mapBackground;
        private bool _isMapLoaded;

        /// <summary>
        /// Wraps the scene object as a node and defers to the other constructor.
        /// </summary>
        public MapsResource(int[] allMapIndexes, int coinsCollectionProgressiveIndex, Evtero.Scene.SceneObject rootScene, SceneFactory sceneFactory, bool mapWithTips)
            : this(allMapIndexes, coinsCollectionProgressiveIndex, SceneObjectNode.AsNode(rootScene), sceneFactory, mapWithTips)
        {
        }

        public MapsResource(int[] allMapIndexes, int coinsCollectionProgressiveIndex, AbstractNode rootScene, SceneFactory sceneFactory, bool mapWithTips)
        {
            // The holders are found once here, so they must already exist in the root scene when
            // the resource is built.
            _foregroundHolder = rootScene.BfSearch<ContainerNode>(MapsConstants.MapsHolderContentId);
            _backgroundHolder = rootScene.BfSearch<ContainerNode>(MapsConstants.MapsHolderBgId);

            _allMapIndexes = allMapIndexes;
            _coinsCollectionProgressiveIndex = coinsCollectionProgressiveIndex;
            _sceneFactory = sceneFactory;
            _mapWithTips = mapWithTips;
        }

        public void LoadMap(bool old, SpinResponseEx response)
        {
            var builder = new MapsDataBuilder(_allMapIndexes, new MapActivity(_coinsCollectionProgressiveIndex));
            var context = new FeatureContext(response);
            var data = (MapsDto)builder.CustomCalculateModelDto(context);

            // A current map (old = false) loads whenever none is loaded; an old map loads only
            // when AutoShowMap is set.
            if (!_isMapLoaded && (data.AutoShowMap || !old))
            {
                // old picks the map from before the move, otherwise the current one. The chosen
                // index fills MapResourcePathTemplate.
                var mapIndex = old ? data.PreviousMapIndex : data.NewMapIndex;
                var mapPopupPath = string.Format(MapsConstants.MapResourcePathTemplate, mapIndex);

                _mapForeground = _sceneFactory.CreateAndInitializeExt<ControlNode>(MapsConstants.MapResourcePath);
                _mapBackground = _sceneFactory.CreateAndInitializeExt<ControlNode>(mapPopupPath);

                // Tips go into the foreground's holder before the foreground is attached.
                AddTips();

                _foregroundHolder.AddChild(_mapForeground);
                _backgroundHolder.AddChild(_mapBackground);
                _isMapLoaded = true;
            }
        }

        private void AddTips()
        {
            if (_mapWithTips)
            {
                _mapTips = _sceneFactory.CreateAndInitializeExt<ControlNode>(MapsConstants.MapTipsResourcePath);
                _mapForeground.BfSearch<ContainerNode>(MapsConstants.HolderId).AddChild(_mapTips);
            }
        }

        /// <summary>
        /// Expects a loaded map, since it dereferences _mapForeground. It clears the tips holder
        /// and both holders, detaches both scenes if still parented, and resets the flag so the
        /// next LoadMap loads again.
        /// </summary>
        public void UnloadMap()
        {
            _mapForeground.BfSearch<ContainerNode>(MapsConstants.HolderId).RemoveAllChildren();
            _foregroundHolder.RemoveAllChildren();
            _backgroundHolder.RemoveAllChildren();

            _mapForeground.Parent?.RemoveChild(_mapForeground);
            _mapBackground.Parent?.RemoveChild(_mapBackground);

            _mapForeground = null;
            _mapTips = null;
            _mapBackground = null;

            _isMapLoaded = false;
        }
    }
}
