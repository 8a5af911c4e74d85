/*
 * Builds an ExternalPerReelIconModel from the per-reel icon settings and manages a separately
 * loaded scene object of external icons. CreateIconModel must run before AddExternalIcons, because
 * AddExternalIcons uses IconModel. AddExternalIcons loads the scene object at ExternalIconsPath
 * and passes it, together with ExternalIconsIds, to the model. The simple event
 * RemoveExternalIconsEvent deletes those icons from the model and disposes the loaded resource.
 * Disposing the component also disposes the resource.
 */
using Evtero.Scene.V3;
using Evtero.Ext;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.IconModels;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using Core.Controllers.Infra.Events;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModelComponents {
  internal class ExternalPerReelIconModelComponent : DividedIconModelComponent {
    public PerReelIconParam[] PerReelIcons;
    public int[] ExternalIconsIds;
    public string ExternalIconsPath;
    public ExternalIcons ExternalIcons;

    protected ExternalPerReelIconModel IconModel;
    protected ResourceReference ExternalIconsResourceReference;
    private AbstractNode _externalIconsSceneObject;

    protected override IIconModel CreateIconModel(AbstractNode icons, AbstractNode sounds) {
      if (PerReelIcons == null) {
        throw new InvalidOperationException("PerReelIcons array is null.");
      }

      IconModel = new ExternalPerReelIconModel(icons, sounds, CreateIconNameConvention(), new[] { String.Empty }, PerReelIcons, ExternalIcons);
      return IconModel;
    }

    protected override bool HandleEvent(IEvent e) {
      if (global::BRITEVEX.SlotEventDispatcher.SimpleEventWithId.IsSimpleEvent(e, "RemoveExternalIconsEvent")) {
        RemoveExternalIcons();
      }
      // The event is still passed to the base handler after removal.
      return base.HandleEvent(e);
    }

    public virtual void AddExternalIcons() {
      _externalIconsSceneObject = GetExternalIconsSceneObject();
      if (_externalIconsSceneObject != null && ExternalIconsIds != null) {
        IconModel.UpdateExternalIcons(_externalIconsSceneObject, ExternalIconsIds);
      }
    }

    protected virtual void RemoveExternalIcons() {
      // Does nothing unless AddExternalIcons obtained a scene object and ExternalIconsIds is set.
      if (_externalIconsSceneObject != null && ExternalIconsIds != null) {
        IconModel.DeleteExternalIcons(ExternalIconsIds);
        RemoveExternalIconsIndexesObject();
      }
    }

    protected virtual AbstractNode GetExternalIconsSceneObject() {
      if (ExternalIconsPath != null) {
        // The reference is created once and reused until RemoveExternalIconsIndexesObject clears
        // it.
        if (ExternalIconsResourceReference == null) {
          ExternalIconsResourceReference = new ResourceReference(new SceneObjectResourceSource(SceneFactory, ExternalIconsPath));
        }
        ExternalIconsResourceReference.Create();
        return ExternalIconsResourceReference.Instance;
      }
      return null;
    }

    protected virtual void RemoveExternalIconsIndexesObject() {
      ExternalIconsResourceReference.DisposeIfNotNull();
      ExternalIconsResourceReference = null;
    }

    protected override void OnDispose() {
      RemoveExternalIconsIndexesObject();
    }
  }
}
