/*
 * Turns scene resource descriptions into a tree of live SceneObject instances, plus render states
 * and widget styles those objects refer to. The constructor fills three dictionaries keyed by the
 * exact runtime type of a resource: scene-object builders, plain-object builders and field
 * copiers. Each scene-object builder creates the concrete object, runs the matching copier, then
 * loads its effect and animations; BuildSceneObject afterwards applies any GPU states named by the
 * resource. BuildScene walks the scene's object list and caches built objects by id in
 * _dictionary, which it clears on every call, so an object built early as someone's parent is
 * reused rather than rebuilt when its own entry comes up.
 */
using Evtero.Actions;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene.Resource;
using Evtero.Scene.Widgets;
using Evtero.Scene.Widgets.Styles;
using Evtero.Video;

using System.Collections.Generic;

namespace Evtero.Scene
{
	public class SceneBuilder
	{
		#region Constructors

		/// <summary>
		/// Registers every supported resource type with its builder or copier. Lookups use
		/// GetType() equality, so a resource subclass that is not registered here gets no builder
		/// or copier even if its base type has one.
		/// </summary>
		public SceneBuilder(IActionBuilder actionBuilder)
		{
			_actionBuilder = actionBuilder;

			// Dictionary.Add throws if the same type is registered twice, so subclasses adding
			// entries through the protected properties must use new types or overwrite by indexer.
			_sceneObjectBuildFunctions.Add(typeof(PlaceHolderResource), BuildPlaceHolderObject);
			_sceneObjectBuildFunctions.Add(typeof(SpriteSceneObjectResource), BuildSpriteSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(NinePatchResource), BuildNinePatchSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(TileResource), BuildTileSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(TextSceneObjectResource), BuildTextSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(ButtonResource), BuildButtonSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(CheckBoxResource), BuildCheckBoxSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(VideoSceneObjectResource), BuildVideoSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(ParticlesSceneObjectResource), BuildParticlesSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(StackedButtonResource), BuildStackedButtonSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(StackedCheckBoxResource), BuildStackedCheckBoxSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(ProgressBarResource), BuildProgressBarSceneObject);
			_sceneObjectBuildFunctions.Add(typeof(MaskSceneObjectResource), BuildMaskSceneObject);

			_objectBuildFunctions.Add(typeof(BlendEffect), BuildBlendState);
			_objectBuildFunctions.Add(typeof(StencilEffect), BuildStencilState);
			_objectBuildFunctions.Add(typeof(ProgressBarStyleResource), BuildProgressBarStyle);

			// Copiers are only consulted by CopyResourceToObject; the builders below call their
			// copier directly. TileResource and NinePatchResource have builders but no entry here,
			// so CopyResourceToObject leaves their objects unchanged.
			_resourceCopyFunctions.Add(typeof(PlaceHolderResource), CopyPlaceHolderResource);
			_resourceCopyFunctions.Add(typeof(SpriteSceneObjectResource), CopySpriteResource);
			_resourceCopyFunctions.Add(typeof(ParticlesSceneObjectResource), CopyParticlesResource);
			_resourceCopyFunctions.Add(typeof(VideoSceneObjectResource), CopyVideoResource);
			_resourceCopyFunctions.Add(typeof(TextSceneObjectResource), CopyTextResource);
			_resourceCopyFunctions.Add(typeof(ButtonResource), CopyButtonResource);
			// CheckBoxResource shares the button copier, which casts to AbstractButtonResource and
			// AbstractButton and copies the common button fields.
			_resourceCopyFunctions.Add(typeof(CheckBoxResource), CopyButtonResource);
			_resourceCopyFunctions.Add(typeof(ProgressBarResource), CopyProgressResource);
			_resourceCopyFunctions.Add(typeof(StackedCheckBoxResource), CopyStackedResource);
			_resourceCopyFunctions.Add(typeof(StackedButtonResource), CopyStackedResource);
			_resourceCopyFunctions.Add(typeof(MaskSceneObjectResource), CopyMaskResource);
		}

		/// <summary>
		/// Uses a fresh ActionBuilder to turn animation descriptions into actions.
		/// </summary>
		public SceneBuilder() : this(new ActionBuilder())
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Builds a new root and attaches every listed object either to it (parent id "root") or to
		/// the object whose id matches its Parent. The list order does not need to put parents
		/// first: a missing parent is built on demand from the scene resource and cached, and is
		/// then reused when its own entry is reached, where it gets attached to its own parent in
		/// turn.
		/// </summary>
		public SceneObject BuildScene(Game game, IContentManager contentManager, SceneResource resource)
		{
			// The id cache is per call; without clearing, objects from an earlier scene would be
			// reused and re-parented into this one.
			_dictionary.Clear();

			SceneObject result = BuildScene(game, contentManager);

			// The foreach casts each entry to PlaceHolderResource, so an entry of another resource
			// type throws InvalidCastException.
			foreach (PlaceHolderResource objectResource in resource.SceneObjects)
			{
				SceneObject child = null;
				// Already built as an earlier object's parent: reuse that instance so the same id
				// never yields two objects.
				if (!_dictionary.ContainsKey(objectResource.Id))
				{
					child = BuildSceneObject<SceneObject>(game, contentManager, objectResource, resource);
					if (child != null)
					{
						// The cache key is the built object's Id, which the placeholder copier
						// sets from the resource's Id.
						_dictionary.Add(child.Id, child);
					}
				}
				else
				{
					child = _dictionary[objectResource.Id];
				}

				if (child != null)
				{
					// Children of "root" go under the returned root; the parent lookup below still
					// runs for them, and finds nothing unless the cache or the scene resource
					// holds an object with id "root".
					if (objectResource.Parent == "root")
					{
						result.AddChild(child);
					}

					SceneObject parent = null;

					if (_dictionary.ContainsKey(objectResource.Parent))
					{
						parent = _dictionary[objectResource.Parent];
					}
					else
					{
						// BuildParent returns null when the scene resource has no entry with that
						// id, or when no builder is registered for its type; the child then stays
						// detached unless it was added to the root above.
						parent = BuildParent(game, contentManager, objectResource, resource);
						if (parent != null)
						{
							_dictionary.Add(parent.Id, parent);
						}
					}

					if (parent != null)
					{
						parent.AddChild(child);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Passes null for the game and the content manager, so the object builder chosen receives
		/// nulls for both.
		/// </summary>
		public T BuildObject<T>(SceneObjectResource sod) where T : class
		{
			return BuildObject(null, null, sod) as T;
		}

		public T BuildObject<T>(Game game, IContentManager cm, SceneObjectResource sod) where T : class
		{
			return BuildObject(game, cm, sod) as T;
		}

		/// <summary>
		/// The cast with "as" returns null when the built object is not a T, as well as when no
		/// builder exists for the resource type.
		/// </summary>
		public T BuildSceneObject<T>(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd) where T : SceneObject
		{
			return BuildSceneObject(game, cm, sod, sd) as T;
		}

		public T BuildSceneObject<T>(Game game, IContentManager cm, SceneObjectResource sod) where T : SceneObject
		{
			return BuildSceneObject(game, cm, sod, null) as T;
		}

		/// <summary>
		/// Resolves the widget's Style id against the scene resource and builds it with the
		/// plain-object builders; yields null when there is no scene resource, no entry with that
		/// id, or a built object that is not a Style.
		/// </summary>
		public Style BuildStyle(Game game, IContentManager cm, WidgetResource widgetResource, SceneResource sd)
		{
			Style result = null;

			if (sd != null)
			{
				SceneObjectResource widgetResource0 = sd[widgetResource.Style];
				if (widgetResource0 != null)
				{
					result = BuildObject<Style>(game, cm, widgetResource0);
				}
			}

			return result;
		}

		/// <summary>
		/// Applies the registered copier for the resource's exact type; resource types with no
		/// copier are ignored.
		/// </summary>
		public void CopyResourceToObject(object so, SceneObjectResource res)
		{
			if (_resourceCopyFunctions.ContainsKey(res.GetType()))
			{
				_resourceCopyFunctions[res.GetType()](so, res);
			}
		}

		/// <summary>
		/// Each id in GpuStates is looked up in the scene resource and built through the
		/// plain-object builders, e.g. a BlendEffect becomes a blend state; ids missing from the
		/// scene are skipped. A state resource with no object builder yields null, and that null is
		/// still assigned.
		/// </summary>
		public void CopyGpuStates(SceneObject so, PlaceHolderResource pod, SceneResource sd)
		{
			string[] gpuStates = pod.GpuStates;
			for (int i = 0, size = gpuStates.Length; i < size; i++)
			{
				string state = gpuStates[i];
				SceneObjectResource scene = sd[state];
				if (scene != null)
				{
					// The object's own Game and ContentManager are used, so this must run after
					// the object has been constructed with them.
					object o = BuildObject<object>(so.Game, so.ContentManager, scene);
					so.SpriteBatchStates = o;
				}
			}
		}

		/// <summary>
		/// A null array loads nothing; an animation the action builder returns null for is skipped,
		/// and the others are stored under their animation's name.
		/// </summary>
		public void LoadActions(SceneObject so, Animation[] animDescArray)
		{
			if (animDescArray != null)
			{
				for (int i = 0, size = animDescArray.Length; i < size; i++)
				{
					Animation animDesc = animDescArray[i];
					AbstractIntervalAction action = _actionBuilder.BuildAction(so, animDesc);
					if (action != null)
					{
						so.Actions[animDesc.Name] = action;
					}
				}
			}
		}

		/// <summary>
		/// A null or empty file name loads nothing; otherwise the file is loaded as an Animation
		/// array and passed to the overload above.
		/// </summary>
		public void LoadActions(SceneObject so, IContentManager cm, string fileName)
		{
			if (!string.IsNullOrEmpty(fileName))
			{
				Animation[] anims = cm.Load<Animation[]>(fileName, null);
				LoadActions(so, anims);
			}
		}

		/// <summary>
		/// When an effect path is given, the loaded effect is used only for its implemented
		/// interfaces, from which the game's effect registrator creates the instance assigned to
		/// the object; animations are loaded afterwards either way.
		/// </summary>
		public void LoadResources(SceneObject so, PlaceHolderResource sod, IContentManager cm, Game game)
		{
			if (!string.IsNullOrEmpty(sod.Effect))
			{
				Graphics.Effect effect = cm.Load<Graphics.Effect>(sod.Effect, null);
				so.Effect = game.EffectRegistrator.CreateEffect(effect.GetImplementedInterfaces());
			}
			LoadActions(so, cm, sod.Animation);
		}

		#endregion

		#region Final methods

		/// <summary>
		/// Creates the root that BuildScene attaches children to; subclasses can override it to
		/// supply another root type.
		/// </summary>
		protected virtual SceneObject BuildScene(Game game, IContentManager manager)
		{
			return new SceneObject(game, manager);
		}

		/// <summary>
		/// Returns null when no object builder is registered for the resource's exact type.
		/// </summary>
		protected virtual object BuildObject(Game game, IContentManager manager, SceneObjectResource sod)
		{
			object result = null;

			if (_objectBuildFunctions.ContainsKey(sod.GetType()))
			{
				result = _objectBuildFunctions[sod.GetType()](game, manager, sod);
			}

			return result;
		}

		/// <summary>
		/// Dispatches on the resource's exact type and returns null for unregistered types.
		/// </summary>
		protected virtual SceneObject BuildSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			SceneObject result = null;

			if (_sceneObjectBuildFunctions.ContainsKey(sod.GetType()))
			{
				result = _sceneObjectBuildFunctions[sod.GetType()](game, cm, sod, sd);

				// GPU states are resolved by id through the scene resource, so they are only
				// applied when one is supplied; the two-argument BuildSceneObject<T> passes null
				// and skips this step.
				if (result != null && sd != null)
				{
					CopyGpuStates(result, sod as PlaceHolderResource, sd);
				}
			}

			return result;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Builds the resource named by sod.Parent from the scene resource; the caller caches the
		/// result.
		/// </summary>
		private SceneObject BuildParent(Game game, IContentManager cm, PlaceHolderResource sod, SceneResource sd)
		{
			SceneObject result = null;
			SceneObjectResource parentD = sd[sod.Parent];

			if (parentD != null)
			{
				result = BuildSceneObject<SceneObject>(game, cm, parentD, sd);
			}

			return result;
		}

		#endregion

		#region Resource copiers

		/// <summary>
		/// Copies the shared transform, colour adjustments, alignment, id, draw order and touch
		/// area. Every other copier calls this first, so these fields are set for all scene object
		/// types. A mismatched object or resource type makes it do nothing.
		/// </summary>
		protected void CopyPlaceHolderResource(object obj, SceneObjectResource res)
		{
			SceneObject so = obj as SceneObject;
			PlaceHolderResource pod = res as PlaceHolderResource;

			if (pod != null && so != null)
			{
				so.Visible = pod.Visible;

				so.Model.Position = pod.Position;
				so.Model.Origin = pod.Origin;
				so.Model.Scale = pod.Scale;
				// Rotation is folded into skew by adding the angle to both axes: Skew (0.1, 0.2)
				// with Angle 0.5 becomes (0.6, 0.7).
				so.Model.Skew = new Vector2D(pod.Skew.X + pod.Angle, pod.Skew.Y + pod.Angle);
				so.Model.Color = pod.Color;
				so.Model.Size = pod.Size;

				so.ImageModel.Brightness = pod.Brightness;
				so.ImageModel.Contrast = pod.Contrast;
				so.ImageModel.Saturation = pod.Saturation;
				so.ImageModel.Hue = pod.Hue;

				so.Model.HPositionAlignment = pod.HorizontalPositionAlignment;
				so.Model.VPositionAlignment = pod.VerticalPositionAlignment;

				so.Id = pod.Id;
				so.DrawOrder = pod.DrawingOrder;

				so.TouchableArea = pod.TouchArea;
				// Only a non-empty area switches touch on; an empty area leaves IsTouchable as it
				// was.
				if (!so.TouchableArea.IsEmpty)
				{
					so.IsTouchable = true;
				}
			}
		}

		/// <summary>
		/// Base fields first, then sprite name and frame. Each copier below follows this pattern,
		/// and its casts make the type-specific part a no-op when the types do not match.
		/// </summary>
		protected void CopySpriteResource(object obj, SceneObjectResource res)
		{
			CopyPlaceHolderResource(obj, res);
			SpriteSceneObjectResource ssod = res as SpriteSceneObjectResource;
			SpriteSceneObject sso = obj as SpriteSceneObject;

			if (ssod != null && sso != null)
			{
				sso.SpriteName = ssod.SpriteName;
				sso.Sprite.Frame = ssod.Frame;
			}
		}

		protected void CopyTileResource(object obj, SceneObjectResource res)
		{
			CopyPlaceHolderResource(obj, res);
			TileResource tod = res as TileResource;
			TileSceneObject tso = obj as TileSceneObject;

			if (tod != null && tso != null)
			{
				tso.SpriteName = tod.SpriteName;
				tso.Sprite.Frame = tod.Frame;
				tso.TileSprite.HorizontalAlignment = tod.HorizontalAlignment;
				tso.TileSprite.VerticalAlignment = tod.VerticalAlignment;
			}
		}

		protected void CopyNinePatchResource(object obj, SceneObjectResource res)
		{
			CopyPlaceHolderResource(obj, res);
			NinePatchResource npod = res as NinePatchResource;
			NinePatchSceneObject npso = obj as NinePatchSceneObject;

			if (npod != null && npso != null)
			{
				npso.SpriteName = npod.SpriteName;
				npso.Sprite.Frame = npod.Frame;
			}
		}

		protected void CopyMaskResource(object obj, SceneObjectResource res)
		{
			CopyPlaceHolderResource(obj, res);
			MaskSceneObjectResource msod = res as MaskSceneObjectResource;
			MaskSceneObject mso = obj as MaskSceneObject;

			if (msod != null && mso != null)
			{
				mso.TextureName = msod.TextureName;
				mso.MaskModel.Position = msod.MaskPosition;
				mso.MaskModel.Origin = msod.MaskOrigin;
				mso.MaskModel.Scale = msod.MaskScale;
				mso.MaskModel.Size = msod.MaskSize;
				// Mask rotation is folded into mask skew the same way as in
				// CopyPlaceHolderResource.
				mso.MaskModel.Skew = new Vector2D(msod.MaskSkew.X + msod.MaskAngle, msod.MaskSkew.Y + msod.MaskAngle);
				mso.MaskModel.SourceFrame = msod.MaskSourceFrame;
			}
		}

		protected void CopyParticlesResource(object obj, SceneObjectResource res)
		{
			CopyPlaceHolderResource(obj, res);
			ParticlesSceneObjectResource magod = res as ParticlesSceneObjectResource;
			ParticleSceneObject mago = obj as ParticleSceneObject;

			if (magod != null && mago != null)
			{
				mago.ParticlesName = magod.ParticlesName;
			}
		}

		protected void CopyVideoResource(object obj, SceneObjectResource res)
		{
			CopyPlaceHolderResource(obj, res);
			VideoSceneObjectResource vsod = res as VideoSceneObjectResource;
			VideoSceneObject vso = obj as VideoSceneObject;

			if (vsod != null && vso != null)
			{
				vso.VideoName = vsod.VideoName;
				vso.VideoPlayer.Loop = vsod.Loop;
			}
		}

		protected void CopyTextResource(object obj, SceneObjectResource res)
		{
			CopyPlaceHolderResource(obj, res);
			TextSceneObjectResource tsod = res as TextSceneObjectResource;
			TextSceneObject tso = obj as TextSceneObject;

			if (tsod != null && tso != null)
			{
				tso.Text = tsod.Text;
				tso.TextLineRenderer.HorizontalAlignment = tsod.HorizontalAlignment;
				tso.TextLineRenderer.VerticalAlignment = tsod.VerticalAlignment;
				tso.TextLineRenderer.DimensionSource = tsod.DimensionSource;
				tso.TextLineRenderer.Clip = tsod.Clip;
				tso.FontName = tsod.FontName;
			}
		}

		protected void CopyWidgetResource(object obj, SceneObjectResource res)
		{
			CopyPlaceHolderResource(obj, res);
		}

		/// <summary>
		/// Runs the widget copier, which only copies the placeholder fields, then copies sprite,
		/// font, text and the Down flag shared by buttons and check boxes.
		/// </summary>
		protected void CopyButtonResource(object obj, SceneObjectResource res)
		{
			CopyWidgetResource(obj, res);
			AbstractButtonResource button = res as AbstractButtonResource;
			AbstractButton self = obj as AbstractButton;
			if (button != null && self != null)
			{
				self.SpriteName = button.SpriteName;
				self.FontName = button.FontName;
				self.Text = button.Text;
				self.Down = button.Down;
			}
		}

		protected void CopyProgressResource(object obj, SceneObjectResource res)
		{
			CopyWidgetResource(obj, res);
			ProgressBarResource button = res as ProgressBarResource;
			ProgressBar self = obj as ProgressBar;

			if (button != null && self != null)
			{
				self.SpriteName = button.SpriteName;
				self.FontName = button.FontName;
				self.Format = button.Format;
				// Minimum, current value and maximum are passed together in one SetValues call.
				self.Numeric.SetValues(button.Min, button.Value, button.Max);
			}
		}

		/// <summary>
		/// Goes through the button copier first, so a stacked widget also receives the placeholder
		/// and button fields before its per-state layout is filled.
		/// </summary>
		protected void CopyStackedResource(object obj, SceneObjectResource res)
		{
			CopyButtonResource(obj, res);
			ComplicatedButtonResource button = res as ComplicatedButtonResource;
			IStacked self = obj as IStacked;
			if (button != null && self != null)
			{
				FillStacked(self, button);
			}
		}

		/// <summary>
		/// Only states with a non-empty component id are set, each with its action id; states left
		/// empty keep whatever the layout already holds.
		/// </summary>
		protected static void FillStacked(IStacked stacked, ComplicatedButtonResource s)
		{
			// Compound button states.
			if (!string.IsNullOrEmpty(s.EnabledId))
			{
				stacked.Layout.SetComponentForState(ButtonState.Enabled, s.EnabledId, s.EnabledActionId);
			}
			if (!string.IsNullOrEmpty(s.PressedEnabledId))
			{
				stacked.Layout.SetComponentForState(ButtonState.PressedEnabled, s.PressedEnabledId, s.PressedEnabledActionId);
			}

			if (!string.IsNullOrEmpty(s.DisabledId))
			{
				stacked.Layout.SetComponentForState(ButtonState.Disabled, s.DisabledId, s.DisabledActionId);
			}

			if (!string.IsNullOrEmpty(s.PressedDisabledId))
			{
				stacked.Layout.SetComponentForState(ButtonState.PressedDisabled, s.PressedDisabledId, s.PressedDisabledActionId);
			}
		}

		#endregion

		#region Final Middle methods

		protected static BlendDescription CreateBlendDescription(BlendEffect res)
		{
			// Starts from the Opaque preset, so a null resource yields Opaque and fields not
			// copied here keep their Opaque values; only the colour blend factors are taken from
			// the resource.
			BlendDescription result = BlendDescription.Opaque;

			if (res != null)
			{
				result.Enable = res.Enable;
				result.BlendFunction = res.BlendFunction;
				result.SourceBlendFactor = res.SourceColorBlendFactor;
				result.DestinationBlendFactor = res.DestinationColorBlendFactor;
			}

			return result;
		}

		protected static StencilDescription CreateStencilDescription(StencilEffect res)
		{
			// A null resource yields a default-constructed description.
			StencilDescription result = new StencilDescription();

			if (res != null)
			{
				result.Enable = res.Enable;
				result.ReferenceValue = res.ReferenceValue;
				result.Function = res.Function;
				result.Fail = res.Fail;
				result.Mask = res.Mask;
				result.WriteMask = res.WriteMask;
				result.ZFail = res.ZFail;
				result.ZPass = res.ZPass;
			}

			return result;
		}

		protected static void CopyProgressBarStyleResource(object obj, SceneObjectResource res)
		{
			ProgressBarStyleResource pbsr = res as ProgressBarStyleResource;
			ProgressBarStyle pbs = obj as ProgressBarStyle;

			if (pbsr != null && pbs != null)
			{
				pbs.MinColor = pbsr.MinColor;
				pbs.MiddleColor = pbsr.MiddleColor;
				pbs.MaxColor = pbsr.MaxColor;
			}
		}

		#endregion

		#region Object builders

		/// <summary>
		/// Converts the effect resource into a description and asks the render support's blend
		/// state manager for the matching state; game must not be null.
		/// </summary>
		protected object BuildBlendState(Game game, IContentManager cm, SceneObjectResource objectDescription)
		{
			BlendDescription bd = CreateBlendDescription(objectDescription as BlendEffect);
			return game.RenderSupport.BlendStatesManager.GetResource(bd);
		}

		protected object BuildStencilState(Game game, IContentManager cm, SceneObjectResource objectDescription)
		{
			StencilDescription bd = CreateStencilDescription(objectDescription as StencilEffect);
			return game.RenderSupport.StencilStatesManager.GetResource(bd);
		}

		/// <summary>
		/// Creates the style with the game's render support and the content manager, then copies
		/// the three colours onto it.
		/// </summary>
		protected object BuildProgressBarStyle(Game game, IContentManager cm, SceneObjectResource objectDescription)
		{
			ProgressBarStyle pbs = new ProgressBarStyle(game.RenderSupport, cm);
			CopyProgressBarStyleResource(pbs, objectDescription);
			return pbs;
		}

		#endregion

		#region Scene Object builders

		/// <summary>
		/// Each scene builder follows one order: construct, copy resource fields, then load effect
		/// and animations, so animations are built against an object whose fields are already set.
		/// </summary>
		protected SceneObject BuildPlaceHolderObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			PlaceHolderResource d = sod as PlaceHolderResource;
			SceneObject so = new SceneObject(game, cm);
			CopyPlaceHolderResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildSpriteSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			SpriteSceneObjectResource d = sod as SpriteSceneObjectResource;
			SpriteSceneObject so = new SpriteSceneObject(game, cm);
			CopySpriteResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildNinePatchSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			NinePatchResource d = sod as NinePatchResource;
			NinePatchSceneObject so = new NinePatchSceneObject(game, cm);
			CopyNinePatchResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildTileSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			TileResource d = sod as TileResource;
			TileSceneObject so = new TileSceneObject(game, cm);
			CopyTileResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildMaskSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			MaskSceneObjectResource d = sod as MaskSceneObjectResource;
			MaskSceneObject so = new MaskSceneObject(game, cm);
			CopyMaskResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildParticlesSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			ParticlesSceneObjectResource d = sod as ParticlesSceneObjectResource;
			// The particles and text builders pass the name to the constructor, and the copier
			// then assigns the same name again.
			ParticleSceneObject so = new ParticleSceneObject(game, cm, d.ParticlesName);
			CopyParticlesResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildTextSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			TextSceneObjectResource d = sod as TextSceneObjectResource;
			TextSceneObject so = new TextSceneObject(game, cm, d.FontName);
			CopyTextResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildButtonSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			ButtonResource d = sod as ButtonResource;
			Button so = new Button(game, cm);
			CopyButtonResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildProgressBarSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			ProgressBarResource d = sod as ProgressBarResource;
			// The style is resolved before the bar is constructed; with no scene resource or no
			// matching style id, the bar receives a null style.
			ProgressBar so = new ProgressBar(game, cm, BuildStyle(game, cm, d, sd));
			CopyProgressResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildStackedButtonSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			ComplicatedButtonResource d = sod as ComplicatedButtonResource;
			StackedButton so = new StackedButton(game, cm);
			CopyStackedResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildStackedCheckBoxSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			ComplicatedButtonResource d = sod as ComplicatedButtonResource;
			StackedCheckBox so = new StackedCheckBox(game, cm);
			CopyStackedResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildCheckBoxSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			CheckBoxResource d = sod as CheckBoxResource;
			CheckBox so = new CheckBox(game, cm);
			CopyButtonResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}

		protected SceneObject BuildVideoSceneObject(Game game, IContentManager cm, SceneObjectResource sod, SceneResource sd)
		{
			VideoSceneObjectResource d = sod as VideoSceneObjectResource;
			VideoSceneObject so = new VideoSceneObject(game, cm, (VideoPlayer)null);
			CopyVideoResource(so, d);
			LoadResources(so, d, cm, game);
			return so;
		}
		#endregion

		#region Private Fields

		/// <summary>
		/// Maps ids to objects built during the current BuildScene call; cleared at its start.
		/// </summary>
		private readonly Dictionary<FastString, SceneObject> _dictionary = new Dictionary<FastString, SceneObject>();
		private readonly IActionBuilder _actionBuilder;

		/// <summary>
		/// The protected properties expose the registration tables so subclasses can add or replace
		/// builders and copiers for their own resource types.
		/// </summary>
		protected Dictionary<System.Type, System.Func<Game, IContentManager, SceneObjectResource, SceneResource, SceneObject>> SceneObjectBuildFunctions
		{
			get
			{
				return _sceneObjectBuildFunctions;
			}
		}

		protected Dictionary<System.Type, System.Func<Game, IContentManager, SceneObjectResource, object>> ObjectBuildFunctions
		{
			get
			{
				return _objectBuildFunctions;
			}
		}

		protected Dictionary<System.Type, System.Action<object, SceneObjectResource>> ResourceCopyFunctions
		{
			get
			{
				return _resourceCopyFunctions;
			}
		}

		private readonly Dictionary<System.Type,
			System.Func<Game, IContentManager, SceneObjectResource, SceneResource, SceneObject>>
			_sceneObjectBuildFunctions =
				new Dictionary<System.Type, System.Func<Game, IContentManager, SceneObjectResource, SceneResource, SceneObject>>();

		private readonly Dictionary<System.Type,
			System.Func<Game, IContentManager, SceneObjectResource, object>>
			_objectBuildFunctions =
				new Dictionary<System.Type, System.Func<Game, IContentManager, SceneObjectResource, object>>();

		private readonly Dictionary<System.Type,
			System.Action<object, SceneObjectResource>>
			_resourceCopyFunctions =
				new Dictionary<System.Type, System.Action<object, SceneObjectResource>>();

		#endregion
	}
}
