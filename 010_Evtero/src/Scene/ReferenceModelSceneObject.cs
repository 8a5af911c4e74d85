/*
 * Scene object that publishes its own scene model to its children as the ReferenceModel entry of
 * the custom model collection. Update recomputes world parameters when this object or its parent
 * is dirty, and rebuilds the collection from the parent's models. It then updates the children in
 * order and clears its dirty flags.
 */
using Evtero.Content;

namespace Evtero.Scene
{
    public class ReferenceModelSceneObject : SceneObject
    {
        readonly ModelCollection _customModels;

        public ReferenceModelSceneObject()
        {

        }

        public ReferenceModelSceneObject(Game game) : this(game, null)
        {
        }

        public ReferenceModelSceneObject(Game game, IContentManager contentManager) : base(game, contentManager)
        {
            _customModels = new ModelCollection();
        }

        public override void Update(GameTime time, SceneObjectModel pSceneModel, ImageAdjustModel pImageModel, ModelCollection pCustomModels)
        {
            // Either this object's or the parent's dirty flags trigger the recomputation.
            if ((pSceneModel.Dirty | Model.Dirty) != SceneObjectModel.DirtyFlags.None)
            {
                Model.CalculateWorldParams(pSceneModel);
            }
            if (pImageModel.Dirty | ImageModel.Dirty)
            {
                ImageModel.CalculateWorldParams(pImageModel);
            }
            // Rebuilt every frame, so entries the parent drops do not linger.
            _customModels.Clear();
            _customModels.CopyFrom(pCustomModels);
            _customModels.SetModel(ModelCollection.Model.ReferenceModel, Model);
            processedCustomModels = _customModels;
            UpdateInOrder(time);
            // Flags are cleared only after the children have updated, so they still see this
            // frame's dirtiness.
            Model.Dirty = SceneObjectModel.DirtyFlags.None;
            ImageModel.Dirty = false;
        }
    }
}
