/*
 * Keeps icon overlays drawn on top of a game field. One ReferenceRenderObject in the holder draws
 * a list of reference sources, and each icon location gets one cached ReferenceSource that points
 * at a resource node and sits at that reel cell's position. Show and Hide add cached sources to,
 * and remove them from, the drawn list; ShowReset rebuilds a location's source. Init must run
 * before anything is visible, and Dispose detaches and releases the render object.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Common.ReferenceSource;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.ReferenceObject;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter
{
    public class GameFieldModel : IDisposable
    {
        readonly Dictionary<IIconLocation, ReferenceSource> _iconsReferenceSource;
        readonly ContainerNode _holder;
        readonly PositionOnReelsDto _positionOnReelsDto;
        readonly ReferenceRenderObject _referenceObj;
        readonly IReferenceResourceProvider _resourceProvider;

        public GameFieldModel(PositionOnReelsDto positionOnReelsDto, ContainerNode holder, IReferenceResourceProvider resourceProvider)
        {
            _positionOnReelsDto= positionOnReelsDto;
            _holder = holder;
            _resourceProvider = resourceProvider;
            // Locations are matched with IconLocationEqualityComparer, so location objects that
            // the comparer treats as equal share one cache entry.
            _iconsReferenceSource = new Dictionary<IIconLocation, ReferenceSource>(IconLocationEqualityComparer.Instance);
            _referenceObj = new ReferenceRenderObject(_holder.Game);
        }

        public void Show(string key, IIconLocation iconLocation)
        {
            var referenceSource = GetIconReferenceSource(key, iconLocation);
            // Prevents the same source from being drawn twice when Show is repeated.
            if(_referenceObj.ReferenceSources.Contains(referenceSource))
                return;
            _referenceObj.ReferenceSources.Add(referenceSource);
        }

        public void ShowReset(string key, IIconLocation iconLocation)
        {
            // Drops the cached source so the next Show builds a new one from the given key; plain
            // Show would reuse the old source and ignore the key.
            Hide(iconLocation);
            if (_iconsReferenceSource.ContainsKey(iconLocation))
                _iconsReferenceSource.Remove(iconLocation);
            Show(key, iconLocation);
        }     
     
        public void PlayAll(string key, string stateName)
        {
            var sceneObjects = GetAllResourceSources(key);

            foreach (var sceneObject in sceneObjects)
                sceneObject.FindByControl().StateMachine.SendEvent(new ParamEvent<string>(stateName));
        }

        public void Hide(IIconLocation iconLocation)
        {
            // The cached source is kept, so a later Show of this location reuses it.
            if (_iconsReferenceSource.ContainsKey(iconLocation))
            {
                var referenceSource = _iconsReferenceSource[iconLocation];
                _referenceObj.ReferenceSources.Remove(referenceSource);
            }
        }

        public void HideAll()
        {
            // Only the drawn list is cleared; the cache survives for later Shows.
            _referenceObj.ReferenceSources.Clear();
        }

        public void Init()
        {
            _holder.AddChild(_referenceObj);
        }

        public ReferenceSource GetIconReferenceSource(string key, IIconLocation iconLocation)
        {
            ReferenceSource referenceSource;
            // The key only matters on first use: after Show("a", loc), a call to Show("b", loc)
            // still gets the source built from "a".
            if (!_iconsReferenceSource.ContainsKey(iconLocation))
            {
                referenceSource = CreateReferenceSource(key,iconLocation);
                _iconsReferenceSource.Add(iconLocation, referenceSource);
            }
            else
                referenceSource = _iconsReferenceSource[iconLocation];
           
            return referenceSource;
        }

        public AbstractNode[] GetAllResourceSources(string name)
        {
            // Null is turned into an empty string before it reaches the provider.
            if (string.IsNullOrEmpty(name))
            {
                return _resourceProvider.GetAllResources(string.Empty);
            }

            return _resourceProvider.GetAllResources(name);
        }

        ReferenceSource CreateReferenceSource(string key, IIconLocation iconLocation)
        {
            return new ReferenceSource
            {
                SourceSceneObject = _resourceProvider.GetResource(key, iconLocation),
                Position = CalculateReferencePosition(iconLocation)
            };
        }

        Vector2D CalculateReferencePosition(IIconLocation iconLocation)
        {
            // The cell's world position from the reels layout is converted into the holder's local
            // space, so the overlay lands on the cell whatever the holder's transform.
            var fieldPosition = _positionOnReelsDto.GetPositionOnReelsEngineDto(iconLocation.GameFieldIndex).GetWorldPositionOnReels(iconLocation.ReelIndex, iconLocation.LineIndex);
            return _holder.TransformModel.InvertTransformVector(fieldPosition);
        }

        public void Dispose()
        {
            _referenceObj.Parent?.RemoveChild(_referenceObj);
            _referenceObj.Dispose();
            _iconsReferenceSource.Clear();
        }
    }
}
