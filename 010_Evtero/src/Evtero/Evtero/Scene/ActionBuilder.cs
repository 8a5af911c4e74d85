/*
 * Turns a scene animation resource into one runnable interval action that drives properties of a
 * scene object over time. Each property name in the resource is looked up in a table of
 * per-property builders. Each builder wraps the property's setter in closures and passes them to
 * the generic keyframe builder, which produces a sequence of discrete or interpolated steps. The
 * per-name results are run in parallel and wrapped for looping or repetition. The colour and
 * image-adjust builders also record model interface types in a shared set, which is cleared at the
 * start of each build and returned with the action.
 */
namespace Evtero.Scene
{
	using System;
	using System.Collections.Generic;
	using Evtero.Resource;
	using Evtero.Actions;
	using Evtero.Scene.Resource;

	public class ActionBuilder : IActionBuilder
	{
		/// <summary>
		/// Maps an animation property name to the builder for that property; names missing from
		/// this table are skipped silently by the name-based BuildAction.
		/// </summary>
		readonly Dictionary<string, Func<object, SceneObject, AbstractIntervalAction>> _dictionary;
		/// <summary>
		/// Types gathered during the current BuildActionAndEffectTypes call; only the Color,
		/// Brightness, Contrast, Saturation and Hue builders add to it, so it lists the model types
		/// those animations affect.
		/// </summary>
		readonly HashSet<System.Type> _hashSetTypes;

		public ActionBuilder ()
		{
			// Each key below is added once; Dictionary.Add throws on a repeated key, so a new
			// builder needs a name not already in the table.
			_dictionary = new Dictionary<string,Func<object,SceneObject,AbstractIntervalAction>> ();
			_hashSetTypes = new HashSet<Type> ();

			_dictionary.Add ("Position", BuildPosition);
			_dictionary.Add ("Scale", BuildScale);
			_dictionary.Add ("Origin", BuildOrigin);
			_dictionary.Add ("Angle", BuildAngle);
			_dictionary.Add ("Size", BuildSize);
			_dictionary.Add ("Color", BuildColor);
			_dictionary.Add ("Frame", BuildFrame);
			_dictionary.Add ("Brightness", BuildBrightness);
			_dictionary.Add ("Contrast", BuildContrast);
			_dictionary.Add ("Saturation", BuildSaturation);
			_dictionary.Add ("Hue", BuildHue);
			_dictionary.Add ("Particle", BuildParticle);
			_dictionary.Add ("EmitterPosition", BuildEmitterPosition);
			_dictionary.Add ("EmitterAngle", BuildEmitterAngle);
			_dictionary.Add ("Visible", BuildVisible);
			_dictionary.Add ("Skew", BuildSkew);

			_dictionary.Add ("MaskPosition", BuildMaskPosition);
			_dictionary.Add ("MaskAngle", BuildMaskAngle);
			_dictionary.Add ("MaskOrigin", BuildMaskOrigin);
			_dictionary.Add ("MaskSkew", BuildMaskSkew);
			_dictionary.Add ("MaskScale", BuildMaskScale);

			_dictionary.Add ("Video", BuildVideo);
		}

		public Evtero.Actions.AbstractIntervalAction BuildAction(object destObject, Evtero.Scene.Resource.Animation resource)
		{
			// The collected effect types are dropped here; callers that need them use
			// BuildActionAndEffectTypes.
			var item = BuildActionAndEffectTypes (destObject, resource);
			return item.Item1;
		}

		public Tuple< AbstractIntervalAction, Type[]> BuildActionAndEffectTypes(object destObject, Evtero.Scene.Resource.Animation resource)
		{
			// The set is an instance field, so it is reset here and afterwards holds only the
			// types from this one resource.
			_hashSetTypes.Clear ();
			AbstractIntervalAction action = null;

			var ls = new List<AbstractIntervalAction> ();
			// Each entry is built independently against the same target; a null result means the
			// name is unknown or the target is the wrong kind of scene object.
			foreach (var item in resource.Animations.Keys)
			{
				AbstractIntervalAction tempAction = this.BuildAction(item, resource.Animations [item], destObject);
				if (tempAction != null)
					ls.Add (tempAction);
			}

			// Two or more property tracks run side by side in a ParallelAction; a single track is
			// used directly so no wrapper is added.
			if (ls.Count > 1)
				action = new ParallelAction (ls);
			else if (ls.Count > 0)
				action = ls [0];

			// A positive LoopTime takes precedence over Iterations, and an Iterations value of
			// exactly 1 adds no wrapper. For example, LoopTime 2.5 gives a TimedAction of 2500,
			// whatever Iterations holds.
			if (resource.LoopTime > 0f)
				action = new TimedAction (action, resource.LoopTime * 1000f);
			else if (resource.Iterations != 1)
				action = new RepeatAction (action, resource.Iterations);

			// CopyTo fills the array in the set's enumeration order, so callers should not depend
			// on the order of the returned types.
			Type[] ts = new Type[_hashSetTypes.Count];
			_hashSetTypes.CopyTo (ts);

			return new Tuple<Evtero.Actions.AbstractIntervalAction, Type[]> (action, ts);
		}

		/// <summary>
		/// Builds one property track from keyframes: an optional leading delay, then one step per
		/// gap between frames. beginFunc runs when the whole track starts and valueChangeFunc
		/// receives every value. interpolationFunc holds a two-point function and a four-point
		/// cubic function, and either may be null.
		/// </summary>
		protected static Evtero.Actions.AbstractIntervalAction BuildAction<T> (
			Interpolation<T> interpolationDesc, Action beginFunc, Action<T> valueChangeFunc,
			Tuple<Func<T,T,float,T>, Func<T,T,T,T,float,T>> interpolationFunc) where T:IEquatable<T>
		{
			AbstractIntervalAction action = null;

			var ls = new List<AbstractIntervalAction> ();

			// Frames must hold at least one entry because frames[0] is read before any length
			// check; an empty array throws IndexOutOfRangeException here.
			var frames = interpolationDesc.Frames;
			var transformation = frames [0];

			// A first keyframe later than zero is reached by idling first. A first frame at 0.5
			// adds an EmptyAction lasting 500 before any value is set.
			if (transformation.Time > 0) {
				var act = new EmptyAction ();
				act.WithDuration (transformation.Time * 1000);
				ls.Add (act);
			}

			// With no interpolation, each frame's value is applied once and held until the next
			// frame. Here interpolationFunc is never read, so a null tuple is acceptable.
			if (interpolationDesc.InterpolationType == InterpolationType.None) {
				for (int i = 0; i < frames.Length - 1; i++) {
					var t = frames [i];
					var next = frames [i + 1];
					var discretAction = new DiscreteAction<T> ();
					discretAction.StartValue = t.value;
					// Frames at 0.5, 1.5 and 3.0 give steps of 1000 and 1500, preceded by the 500
					// delay above; frames should be in ascending time or durations turn negative.
					discretAction.Duration = (next.Time - t.Time) * 1000;

					discretAction.ValueChange += valueChangeFunc;
					ls.Add (discretAction);
				}

				// The last frame gets its own step with zero duration, so its value is applied
				// when the sequence reaches the end; the loop above stops one frame short.
				if (frames.Length > 0) {
					transformation = frames [frames.Length - 1];
					var discretAction = new DiscreteAction<T> ();
					discretAction.StartValue = transformation.value;
					discretAction.Duration = 0;
					discretAction.ValueChange += valueChangeFunc;
					ls.Add (discretAction);
				}
			} else {
				// Each pair of neighbouring frames becomes an InterpolateAction from the earlier
				// value to the later one over their time difference; a single frame produces no
				// step here.
				for (int i = 0; i < frames.Length - 1; i++) {
					// first is declared inside the loop body, so each cubic closure below captures
					// its own frame's control points and not the last one of the loop.
					var first = frames [i];
					var next = frames [i + 1];
					var interpolateAction = new InterpolateAction<T> ();
					interpolateAction.StartValue = first.value;
					interpolateAction.EndValue = next.value;
					interpolateAction.Duration = (next.Time - first.Time) * 1000;
					interpolateAction.ValueChange += valueChangeFunc;

					switch (interpolationDesc.InterpolationType) {
						case Evtero.Scene.Resource.InterpolationType.Cubic:
							var f = interpolationFunc.Item2;
							// When no cubic function is supplied, Cubic falls back to the
							// two-point function; for Color, Size and int that is linear, because
							// their tuples leave the cubic slot null.
							if (f == null)
								interpolateAction.InterpolateFunction = interpolationFunc.Item1;
							else
								interpolateAction.InterpolateFunction = (v1, v2, amount) => f (first.PreviousControlPoint, v1, v2, first.NextControlPoint, amount);
						break;

						case Evtero.Scene.Resource.InterpolationType.Linear:
						// Linear and any unlisted type use the two-point function.
						default:
							interpolateAction.InterpolateFunction = interpolationFunc.Item1;
						break;
					}

					ls.Add (interpolateAction);
				}
			}

			// beginFunc is attached to the outer action so it fires once when the track starts,
			// not on every step; under Basic transformation it captures the starting value that
			// later updates add to.
			if (ls.Count > 1) {
				action = new SequenceAction (ls);
				action.Beginning += beginFunc;
			} else if (ls.Count == 1) {
				action = ls [0];
				action.Beginning += beginFunc;
			}

			// The per-track LoopTime and Iterations follow the same precedence as the
			// whole-resource wrap in BuildActionAndEffectTypes.
			if (interpolationDesc.LoopTime > 0)
				action = new TimedAction (action, interpolationDesc.LoopTime * 1000f);
			else if (interpolationDesc.Iterations != 1)
				action = new RepeatAction (action, interpolationDesc.Iterations);

			return action;
		}

		/// <summary>
		/// destObject is cast with as, so a target that is not a SceneObject reaches the builder as
		/// null; builders that do not test for null then throw when they touch the model.
		/// </summary>
		protected virtual AbstractIntervalAction BuildAction (string Name, object value, object destObject)
		{
			AbstractIntervalAction action = null;
			Func<object, SceneObject, AbstractIntervalAction> af;
			if (_dictionary.TryGetValue (Name, out af))
				action = af (value, destObject as SceneObject);

			return action;
		}

		/// <summary>
		/// Plays the object's video player for the animation's duration, preceded by an idle
		/// EmptyAction when the animation starts after time zero. A non-video object or a value
		/// that is not a VideoAnimation gives null, and the track is dropped.
		/// </summary>
		protected AbstractIntervalAction BuildVideo(object value, SceneObject sceneObject)
		{
			var vso = sceneObject as VideoSceneObject;
			AbstractIntervalAction action = null;
			if (vso != null) {
				var va = value as VideoAnimation;
				if (va != null) {
					action = new VideoAction (vso.VideoPlayer);
					action.Duration = va.Duration * 1000;

					if (va.Time > 0) {
						var bias = new EmptyAction ();
						bias.Duration = va.Time * 1000;

						action = new SequenceAction (new AbstractIntervalAction[] { bias, action });
					}
				}
			}
			return action;
		}

		/// <summary>
		/// Switches the particle object's Active flag to true at the start of a discrete step
		/// lasting the animation's duration, optionally delayed the same way as video. Targets that
		/// are not particle objects yield null.
		/// </summary>
		protected AbstractIntervalAction BuildParticle(object value, SceneObject sceneObject)
		{
			ParticleSceneObject pso = sceneObject as ParticleSceneObject;
			AbstractIntervalAction action = null;
			if (pso != null) {
				var pa = value as ParticleAnimation;
				if (pa != null) {
					var discretAction = new DiscreteAction<bool> ();
					discretAction.Duration = pa.Duration * 1000;
					discretAction.StartValue = true;
					discretAction.ValueChange += (v) => pso.Active = v;

					action = discretAction;

					if (pa.Time > 0) {
						var bias = new EmptyAction ();
						bias.Duration = pa.Time * 1000;

						action = new SequenceAction (new AbstractIntervalAction[] { bias, action });
					}
				}
			}
			return action;
		}

		/// <summary>
		/// Animates the particle system's emitter position; a non-particle target yields null.
		/// </summary>
		protected AbstractIntervalAction BuildEmitterPosition(object value, SceneObject sceneObject)
		{
			var parSO = sceneObject as ParticleSceneObject;
			AbstractIntervalAction action = null;

			if (parSO != null) {
				var tempValue = value as Interpolation<Vector2D>;
				
				Action begin = null;
				Action<Vector2D> updated = null;

				// Basic transformation treats keyframes as offsets from the position read at
				// start: if the emitter sits at (10,0) and a frame holds (5,5), the emitter is set
				// to (15,5).
				if (tempValue.TransformationType == TransformationType.Basic) {
					Vector2D initialV = Vector2D.Zero;
					begin = () => initialV = parSO.ParticleSystem.EmitterPosition;
					updated = (v) => parSO.ParticleSystem.EmitterPosition = v + initialV;
				} else {
					updated = (v) => parSO.ParticleSystem.EmitterPosition = v;
				}

				action = BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
			}
			return action;
		}

		/// <summary>
		/// Same pattern as the emitter position, applied to the particle system's angle as a float.
		/// </summary>
		protected AbstractIntervalAction BuildEmitterAngle(object value, SceneObject sceneObject)
		{
			var parSO = sceneObject as ParticleSceneObject;
			AbstractIntervalAction action = null;
			if (parSO != null) {
				var tempValue = value as Interpolation<float>;
				
				Action begin = null;
				Action<float> updated = null;

				if (tempValue.TransformationType == TransformationType.Basic) {
					float initialV = 0;
					begin = () => initialV = parSO.ParticleSystem.Angle;
					updated = (v) => parSO.ParticleSystem.Angle = v + initialV;
				} else {
					updated = (v) => parSO.ParticleSystem.Angle = v;
				}
				action = BuildAction<float> (tempValue, begin, updated, FloatInterpolationFunc (tempValue.InterpolationType));
			}
			return action;
		}

		/// <summary>
		/// value must be an Interpolation of Vector2D; any other type makes tempValue null and the
		/// TransformationType read throws.
		/// </summary>
		protected AbstractIntervalAction BuildPosition(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<Vector2D>;
						
			Action begin = null;
			Action<Vector2D> updated = null;

			// The start value is read in the begin callback, not here, so the offset is taken from
			// the position when the action runs, not when it is built.
			if (tempValue.TransformationType == TransformationType.Basic) {
				Vector2D initialV = Vector2D.Zero;
				begin = () => initialV = sceneObject.Model.Position;
				updated = (v) => sceneObject.Model.Position = v + initialV;
			} else {
				updated = (v) => sceneObject.Model.Position = v;
			}
			return BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Size works like position, but Size has only a linear function, so Cubic frames are
		/// interpolated linearly.
		/// </summary>
		protected AbstractIntervalAction BuildSize(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<Size>;
						
			Action begin = null;
			Action<Size> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Size initialV = Size.Empty;
				// The start value is read through the lower-case size member of the model, while
				// updates are written through Size.
				begin = () => initialV = sceneObject.Model.size;
				updated = (v) => sceneObject.Model.Size = v + initialV;
			} else {
				updated = (v) => sceneObject.Model.Size = v;
			}
			return BuildAction<Size> (tempValue, begin, updated, SizeInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Mask builders act on the mask's own model and return null, skipping the track, when the
		/// target is not a MaskSceneObject.
		/// </summary>
		protected AbstractIntervalAction BuildMaskPosition(object value, SceneObject sceneObject)
		{
			MaskSceneObject mso = sceneObject as MaskSceneObject;
			if (mso == null)
				return null;

			var tempValue = value as Interpolation<Vector2D>;
						
			Action begin = null;
			Action<Vector2D> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Vector2D initialV = Vector2D.Zero;
				begin = () => initialV = mso.MaskModel.position;
				updated = (v) => mso.MaskModel.Position = v + initialV;
			} else {
				updated = (v) => mso.MaskModel.Position = v;
			}
			return BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Visibility is boolean, so only stepped keyframes are accepted; any other interpolation
		/// type throws NotImplementedException before an action is built.
		/// </summary>
		protected AbstractIntervalAction BuildVisible(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<bool>;

			if(tempValue.InterpolationType != InterpolationType.None)
				throw new NotImplementedException ("Unsupported interpolation type " + tempValue.InterpolationType);
						
			Action begin = null;
			Action<bool> updated = null;

			// Under Basic transformation each keyframe is combined with the starting visibility by
			// XOR: a true frame inverts it and a false frame keeps it. A visible object with a
			// true frame becomes hidden.
			if (tempValue.TransformationType == TransformationType.Basic) {
				bool initialV = false;
				begin = () => initialV = sceneObject.Visible;
				updated = (v) => sceneObject.Visible = v ^ initialV;
			} else {
				updated = (v) => sceneObject.Visible = v;
			}
			// No interpolation tuple is passed, which works only because the None branch of the
			// keyframe builder never reads it.
			return BuildAction<bool> (tempValue, begin, updated, null);
		}

		/// <summary>
		/// Origin follows the position pattern, with the start value read through the lower-case
		/// origin member.
		/// </summary>
		protected AbstractIntervalAction BuildOrigin(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<Vector2D>;
						
			Action begin = null;
			Action<Vector2D> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Vector2D initialV = Vector2D.Zero;
				begin = () => initialV = sceneObject.Model.origin;
				updated = (v) => sceneObject.Model.Origin = v + initialV;
			} else {
				updated = (v) => sceneObject.Model.Origin = v;
			}
			return BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
		}

		protected AbstractIntervalAction BuildMaskOrigin(object value, SceneObject sceneObject)
		{
			MaskSceneObject mso = sceneObject as MaskSceneObject;
			if (mso == null)
				return null;

			var tempValue = value as Interpolation<Vector2D>;
						
			Action begin = null;
			Action<Vector2D> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Vector2D initialV = Vector2D.Zero;
				begin = () => initialV = mso.MaskModel.origin;
				updated = (v) => mso.MaskModel.Origin = v + initialV;
			} else {
				updated = (v) => mso.MaskModel.Origin = v;
			}
			return BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// For Basic scale the keyframe is added to the starting scale, so a frame of (0,0) leaves
		/// the scale unchanged and (1,1) adds one to each axis.
		/// </summary>
		protected AbstractIntervalAction BuildScale(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<Vector2D>;
						
			Action begin = null;
			Action<Vector2D> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Vector2D initialV = Vector2D.Zero;
				begin = () => initialV = sceneObject.Model.scale;
				updated = (v) => sceneObject.Model.Scale = v + initialV;
			} else {
				updated = (v) => sceneObject.Model.Scale = v;
			}
			return BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
		}
		
		protected AbstractIntervalAction BuildMaskScale(object value, SceneObject sceneObject)
		{
			MaskSceneObject mso = sceneObject as MaskSceneObject;
			if (mso == null)
				return null;

			var tempValue = value as Interpolation<Vector2D>;
						
			Action begin = null;
			Action<Vector2D> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Vector2D initialV = Vector2D.Zero;
				begin = () => initialV = mso.MaskModel.scale;
				updated = (v) => mso.MaskModel.Scale = v + initialV;
			} else {
				updated = (v) => mso.MaskModel.Scale = v;
			}
			return BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Angle uses the float interpolation functions, so Cubic angle frames use the cubic helper
		/// with control points.
		/// </summary>
		protected AbstractIntervalAction BuildAngle(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<float>;

			Action begin = null;
			Action<float> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				float initialV = 0f;
				begin = () => initialV = sceneObject.Model.Angle;
				updated = (v) => sceneObject.Model.Angle = v + initialV;
			} else {
				updated = (v) => sceneObject.Model.Angle = v;
			}
			return BuildAction<float> (tempValue, begin, updated, FloatInterpolationFunc (tempValue.InterpolationType));
		}

		protected AbstractIntervalAction BuildMaskAngle(object value, SceneObject sceneObject)
		{
			MaskSceneObject mso = sceneObject as MaskSceneObject;
			if (mso == null)
				return null;

			var tempValue = value as Interpolation<float>;
						
			Action begin = null;
			Action<float> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				float initialV = 0f;
				begin = () => initialV = mso.MaskModel.Angle;
				updated = (v) => mso.MaskModel.Angle = v + initialV;
			} else {
				updated = (v) => mso.MaskModel.Angle = v;
			}
			return BuildAction<float> (tempValue, begin, updated, FloatInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Colour frames are combined with the starting colour through Color's addition operator
		/// under Basic transformation; Cubic colour frames are interpolated linearly.
		/// </summary>
		protected AbstractIntervalAction BuildColor(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<Color>;

			Action begin = null;
			Action<Color> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Color initialV = Color.Transparent;
				begin = () => initialV = sceneObject.Model.color;
				updated = (v) => sceneObject.Model.Color = v + initialV;
			} else {
				updated = (v) => sceneObject.Model.Color = v;
			}

			//Collect type info.
			_hashSetTypes.UnionWith (ModelExtension.GetInterfaceTypes<SceneObjectModel> ("Color"));

			return BuildAction<Color> (tempValue, begin, updated, ColorInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Frame is set through the object's property map and not a model member, so it applies
		/// only to objects whose map has an int holder named Frame; otherwise, or with a null
		/// object, the result is null.
		/// </summary>
		protected AbstractIntervalAction BuildFrame(object value, SceneObject sceneObject)
		{
			AbstractIntervalAction action = null;
			if (sceneObject != null) {
				var property = sceneObject.PropertyMap.GetPropertyHolder<int> ("Frame");
				if (property != null) {
					var tempValue = value as Interpolation<int>;

					Action begin = null;
					Action<int> updated = null;

					if (tempValue.TransformationType == TransformationType.Basic) {
						int initialV = 0;
						// The holder is given the scene object on every get and set, so one holder
						// can serve any object of that kind.
						begin = () => initialV = property.Get (sceneObject);
						updated = (v) => property.Set (sceneObject, v + initialV);
					} else {
						updated = (v) => property.Set (sceneObject, v);
					}

					// Integer frames use linear interpolation for both Linear and Cubic types.
					action = BuildAction<int> (tempValue, begin, updated, IntInterpolationFunc (tempValue.InterpolationType));
				}

			}
			return action;
		}

		/// <summary>
		/// Brightness acts on the image-adjust model; the start value is read from and written to
		/// the lower-case brightness member.
		/// </summary>
		protected AbstractIntervalAction BuildBrightness(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<float>;
						
			Action begin = null;
			Action<float> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				float initialV = 0f;
				begin = () => initialV = sceneObject.ImageModel.brightness;
				updated = (v) => sceneObject.ImageModel.brightness = v + initialV;
			} else {
				updated = (v) => sceneObject.ImageModel.brightness = v;
			}

			//Collect type info.
			_hashSetTypes.UnionWith (ModelExtension.GetInterfaceTypes<ImageAdjustModel> ("Brightness"));

			return BuildAction<float> (tempValue, begin, updated, FloatInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Contrast reads the lower-case member at start and writes through the Contrast property.
		/// </summary>
		protected AbstractIntervalAction BuildContrast(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<float>;
						
			Action begin = null;
			Action<float> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				float initialV = 0f;
				begin = () => initialV = sceneObject.ImageModel.contrast;
				updated = (v) => sceneObject.ImageModel.Contrast = v + initialV;
			} else {
				updated = (v) => sceneObject.ImageModel.Contrast = v;
			}

			//Collect type info.
			_hashSetTypes.UnionWith (ModelExtension.GetInterfaceTypes<ImageAdjustModel> ("Contrast"));

			return BuildAction<float> (tempValue, begin, updated, FloatInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Saturation follows the same image-adjust pattern, adding the collected types under the
		/// Saturation name.
		/// </summary>
		protected AbstractIntervalAction BuildSaturation(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<float>;
						
			Action begin = null;
			Action<float> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				float initialV = 0f;
				begin = () => initialV = sceneObject.ImageModel.saturation;
				updated = (v) => sceneObject.ImageModel.Saturation = v + initialV;
			} else {
				updated = (v) => sceneObject.ImageModel.Saturation = v;
			}

			//Collect type info.
			_hashSetTypes.UnionWith (ModelExtension.GetInterfaceTypes<ImageAdjustModel> ("Saturation"));

			return BuildAction<float> (tempValue, begin, updated, FloatInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Hue follows the same pattern, with Basic frames added to the hue read when the action
		/// begins.
		/// </summary>
		protected AbstractIntervalAction BuildHue(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<float>;
						
			Action begin = null;
			Action<float> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				float initialV = 0f;
				begin = () => initialV = sceneObject.ImageModel.hue;
				updated = (v) => sceneObject.ImageModel.Hue = v + initialV;
			} else {
				updated = (v) => sceneObject.ImageModel.Hue = v;
			}

			//Collect type info.
			_hashSetTypes.UnionWith (ModelExtension.GetInterfaceTypes<ImageAdjustModel> ("Hue"));

			return BuildAction<float> (tempValue, begin, updated, FloatInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Skew animates the model's two-axis skew with the vector functions, so Cubic skew uses
		/// control points.
		/// </summary>
		protected AbstractIntervalAction BuildSkew(object value, SceneObject sceneObject)
		{
			var tempValue = value as Interpolation<Vector2D>;
						
			Action begin = null;
			Action<Vector2D> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Vector2D initialV = Vector2D.Zero;
				begin = () => initialV = sceneObject.Model.skew;
				updated = (v) => sceneObject.Model.Skew = v + initialV;
			} else {
				updated = (v) => sceneObject.Model.Skew = v;
			}
			return BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Mask skew is the mask-model counterpart of BuildSkew and returns null for a target that
		/// is not a mask object.
		/// </summary>
		protected AbstractIntervalAction BuildMaskSkew(object value, SceneObject sceneObject)
		{
			MaskSceneObject mso = sceneObject as MaskSceneObject;
			if (mso == null)
				return null;

			var tempValue = value as Interpolation<Vector2D>;
			
			Action begin = null;
			Action<Vector2D> updated = null;

			if (tempValue.TransformationType == TransformationType.Basic) {
				Vector2D initialV = Vector2D.Zero;
				begin = () => initialV = mso.MaskModel.skew;
				updated = (v) => mso.MaskModel.Skew = v + initialV;
			} else {
				updated = (v) => mso.MaskModel.Skew = v;
			}
			return BuildAction<Vector2D> (tempValue, begin, updated, VectorInterpolationFunc (tempValue.InterpolationType));
		}

		/// <summary>
		/// Gives the linear function in the first slot for Linear and the cubic function in the
		/// second for Cubic; None and unlisted types give a null tuple, which is only read outside
		/// the None branch.
		/// </summary>
		protected static Tuple<Func<Vector2D, Vector2D, float,Vector2D>, Func<Vector2D, Vector2D, Vector2D, Vector2D, float, Vector2D>> VectorInterpolationFunc (InterpolationType interType)
		{
			Tuple<Func<Vector2D, Vector2D, float, Vector2D>, Func<Vector2D, Vector2D, Vector2D, Vector2D, float, Vector2D>> tuple = null;
			switch (interType) {
			case InterpolationType.Cubic:
				tuple = new Tuple<Func<Vector2D, Vector2D, float, Vector2D>, Func<Vector2D, Vector2D, Vector2D, Vector2D, float, Vector2D>> (null, Vector2D.CubicInterpolation);
				break;
			
			case InterpolationType.Linear:
				tuple = new Tuple<Func<Vector2D, Vector2D, float, Vector2D>, Func<Vector2D, Vector2D, Vector2D, Vector2D, float, Vector2D>> (Vector2D.LinearInterpolation, null);
				break;
			}

			return tuple;
		}

		/// <summary>
		/// Colour has no cubic variant, so Linear and Cubic both return the linear function with an
		/// empty cubic slot, and the keyframe builder falls back to it.
		/// </summary>
		protected static Tuple<Func<Color, Color, float, Color>, Func<Color, Color, Color, Color, float, Color>> ColorInterpolationFunc (InterpolationType interType)
		{
			Tuple<Func<Color, Color, float, Color>, Func<Color, Color, Color, Color, float, Color>> tuple = null;
			switch (interType) {
				case InterpolationType.Linear:
				case InterpolationType.Cubic:
					tuple = new Tuple<Func<Color, Color, float, Color>, Func<Color, Color, Color, Color, float, Color>> (Color.LinearInterpolation, null);
				break;
			}
			return tuple;
		}

		/// <summary>
		/// Floats get a real cubic function, filling exactly one slot per type as the vector
		/// variant does.
		/// </summary>
		protected static Tuple<Func<float, float, float, float>, Func<float, float, float, float, float, float>> FloatInterpolationFunc (InterpolationType interType)
		{
			Tuple<Func<float, float, float, float>, Func<float, float, float, float, float, float>> tuple = null;
			switch (interType) {
			case InterpolationType.Cubic:
				tuple = new Tuple<Func<float, float, float, float>, Func<float, float, float, float, float, float>> (null, MathHelper.CubicInterpolation);
				break;

			case InterpolationType.Linear:
				tuple = new Tuple<Func<float, float, float, float>, Func<float, float, float, float, float, float>> (MathHelper.LinearInterpolation, null);
				break;
			}
			return tuple;
		}


		/// <summary>
		/// Integers always use linear interpolation, and None yields null.
		/// </summary>
		protected static Tuple<Func<int, int, float, int>, Func<int, int, int, int, float, int>> IntInterpolationFunc (InterpolationType interType)
		{
			Tuple<Func<int, int, float, int>, Func<int, int, int, int, float, int>> tuple = null;
			switch (interType) {
				case InterpolationType.Linear:
				case InterpolationType.Cubic:
					tuple = new Tuple<Func<int, int, float, int>, Func<int, int, int, int, float, int>> (MathHelper.LinearInterpolation, null);
				break;
			}
			return tuple;
		}

		/// <summary>
		/// Sizes share the colour and integer scheme: linear for both interpolating types, and null
		/// otherwise.
		/// </summary>
		protected static Tuple<Func<Size, Size, float, Size>, Func<Size, Size, Size, Size, float, Size>> SizeInterpolationFunc (InterpolationType interType)
		{
			Tuple<Func<Size, Size, float, Size>, Func<Size, Size, Size, Size, float, Size>> tuple = null;
			switch (interType) {
			case InterpolationType.Linear:
			case InterpolationType.Cubic:
				tuple = new Tuple<Func<Size, Size, float, Size>, Func<Size, Size, Size, Size, float, Size>> (Size.LinearInterpolation, null);
				break;
			}
			return tuple;
		}
	}
}
