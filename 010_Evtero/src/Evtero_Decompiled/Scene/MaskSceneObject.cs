/*
 * A scene object that carries a MaskModel and hands it to its children as an effect model, so
 * effects drawn beneath it receive mask parameters. Its property map exposes the mask's placement
 * and texture name by string key, and the texture is loaded from TextureName when graphics content
 * loads. Each Update recomputes the object's own world models from the parent's when either side
 * is dirty. It then recomputes the mask's world values from the freshly computed scene model and
 * builds a child model collection from the parent's models plus this mask. Finally it updates the
 * children and clears all three dirty flags.
 */
using Evtero;
using Evtero.Collections;
using Evtero.Content;
using Evtero.Core;
using Evtero.Graphics;
using Evtero.Flash.Core;
using Evtero.Scene;
using Evtero.Serialization;

namespace Evtero.Scene
{
	public class MaskSceneObject : SceneObject
	{
		/// <summary>
		/// Shared by every instance. It is built once in the static constructor and returned by
		/// GetPropertyMap.
		/// </summary>
		private static PropertyMap propertyMap;

		private readonly MaskModel _maskModel;

		/// <summary>
		/// Refilled on every Update rather than allocated per frame, and handed to the children
		/// through processedCustomModels.
		/// </summary>
		private readonly ModelCollection _customModels;

		public MaskModel MaskModel
		{
			get
			{
				return _maskModel;
			}
		}

		public string TextureName
		{
			get;
			set;
		}

		protected override PropertyMap GetPropertyMap()
		{
			return propertyMap;
		}

		protected override void RegisterProperties(PropertyMap map)
		{
			// Each setter goes through a MaskModel property so every write marks the mask dirty,
			// while the getters read the fields directly. The last argument is the key's default;
			// MaskScale's is one, matching the MaskModel constructor.
			map.Register<MaskSceneObject, float>(
                "MaskAngle",
                (MaskSceneObject o, float v) => {
                    o._maskModel.Angle = v;
                },
                (MaskSceneObject o) => {
                    return o._maskModel.Angle;
                },
                0f);
			map.Register<MaskSceneObject, Vector2D>(
                "MaskOrigin",
                (MaskSceneObject o, Vector2D v) => {
                    o._maskModel.Origin = v;
                },
                (MaskSceneObject o) => {
                    return o._maskModel.origin;
                },
                default(Vector2D));
			map.Register<MaskSceneObject, Vector2D>(
                "MaskPosition",
                (MaskSceneObject o, Vector2D v) => {
                    o._maskModel.Position = v;
                },
                (MaskSceneObject o) => {
                    return o._maskModel.position;
                },
                default(Vector2D));
			map.Register<MaskSceneObject, Vector2D>(
                "MaskSkew",
                (MaskSceneObject o, Vector2D v) => {
                    o._maskModel.Skew = v;
                },
                (MaskSceneObject o) => {
                    return o._maskModel.skew;
                },
                default(Vector2D));
			map.Register<MaskSceneObject, Size>(
                "MaskSize",
                (MaskSceneObject o, Size v) => {
                    o._maskModel.Size = v;
                },
                (MaskSceneObject o) => {
                    return o._maskModel.size;
                },
                default(Size));
			map.Register<MaskSceneObject, Vector2D>(
                "MaskScale",
                (MaskSceneObject o, Vector2D v) => {
                    o._maskModel.Scale = v;
                },
                (MaskSceneObject o) => {
                    return o._maskModel.scale;
                },
                Vector2D.One);
			map.Register<MaskSceneObject, Rectangle>(
                "MaskSourceFrame",
                (MaskSceneObject o, Rectangle v) => {
                    o._maskModel.SourceFrame = v;
                },
                (MaskSceneObject o) => {
                    return o._maskModel.sourceFrame;
                },
                default(Rectangle));
			// Only stores the name. The texture is loaded in LoadComponentGfxContent, so a new
			// name takes effect at the next content load.
			map.Register<MaskSceneObject, string>(
                "TextureName",
                (MaskSceneObject o, string v) => {
                    o.TextureName = v;
                },
                (MaskSceneObject o) => {
                    return o.TextureName;
                },
                null);
			// Inherited properties are registered after this class's own keys.
			base.RegisterProperties(map);
		}

		static MaskSceneObject()
		{
			propertyMap = ReflectComponent.CreatePropertyMap<MaskSceneObject>();
		}

		/// <summary>
		/// Builds the models without passing a game or content manager to the base. TextureName
		/// stays null, so no mask texture is loaded.
		/// </summary>
		public MaskSceneObject()
		{
			_customModels = new ModelCollection();
			_maskModel = new MaskModel();
		}
		public MaskSceneObject(Game game, IContentManager manager)
			: this(game, manager, null)
		{
			
		}
		public MaskSceneObject(Game game, IContentManager manager, string textureName)
			: base(game, manager)
		{
			_customModels = new ModelCollection();
			_maskModel = new MaskModel();
			TextureName = textureName;
		}

		public override void Initialize()
		{
			if (!IsInitialized)
			{
				// Forces the mask's world values to be computed on the first Update after
				// initialization.
				_maskModel.Dirty = true;
				base.Initialize();
			}
		}

		protected override void OnActiveChanged(IUpdateable component)
		{
			base.OnActiveChanged(component);
			// A change of active state marks the mask for recomputation on the next Update.
			_maskModel.Dirty = true;
		}

		protected override void LoadComponentGfxContent()
		{
			// A null or empty name leaves the current mask texture in place.
			if (!string.IsNullOrEmpty(TextureName))
			{
				_maskModel.MaskTexture = ContentManager.Load<Texture2D>(TextureName);
			}
			base.LoadComponentGfxContent();
		}

		public override void Update(GameTime time, SceneObjectModel pSceneModel, ImageAdjustModel pImageModel, ModelCollection pCustomModels)
		{
			// Any set bit in either scene model's flags triggers a recompute. The scene model goes
			// first because the mask step below reads its world transform and position.
			if ((pSceneModel.Dirty | Model.Dirty) != 0)
			{
				Model.CalculateWorldParams(pSceneModel);
			}
			if (pImageModel.Dirty | ImageModel.Dirty)
			{
				ImageModel.CalculateWorldParams(pImageModel);
			}
			// Model.Dirty is still set here after the recompute above, so any change to the
			// object's placement also moves its mask.
			if (_maskModel.Dirty | (Model.Dirty != 0))
			{
				_maskModel.CalculateWorldParams(Model);
			}
			// Clearing and then copying gives the children the parent's models, with the mask slot
			// replaced by this object's mask.
			_customModels.Clear();
			_customModels.CopyFrom(pCustomModels);
			_customModels.SetEffectModel(ModelCollection.EffectModel.MaskModel, _maskModel);
			processedCustomModels = _customModels;
			UpdateInOrder(time);
			// The flags are reset only after UpdateInOrder, so they stay set while the children
			// update.
			Model.Dirty = SceneObjectModel.DirtyFlags.None;
			ImageModel.Dirty = false;
			_maskModel.Dirty = false;
		}
	}
}
