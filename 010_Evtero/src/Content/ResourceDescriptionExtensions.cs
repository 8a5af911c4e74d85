/*
 * Converts parsed description objects into engine values and resources. The ToX extensions turn
 * value descriptions into vectors, sizes, colors, rectangles and points, each with a fixed result
 * for null. Each GetFromDescription overload copies a description's fields onto an existing
 * instance and returns that instance, so calls chain; a null description throws
 * NullReferenceException on the first field read. Scene-object overloads build on FillPlaceHolder,
 * with FillSprite and FillButton adding their own fields, and interpolation frames convert through
 * ToValue<T>.
 */
using Evtero.Graphics;
using Evtero.Scene.Resource;

namespace Evtero.Content
{
	public static class ResourceDescriptionExtensions
	{
		public static Vector2D ToVector2D(this Vector2DDescription d)
		{
			// A null description becomes Vector2D.Zero, and so does every nested vector below that
			// is absent.
			return d != null ? new Vector2D(d.X, d.Y) : Vector2D.Zero;
		}

		public static Size ToSize(this SizeDescription d)
		{
			// A null description becomes Size.Empty.
			return d != null ? new Size(d.Width, d.Height) : Size.Empty;
		}

		public static Color ToColor(this ColorDescription d)
		{
			// A null color becomes opaque white, every channel 255, rather than transparent black.
			return d != null ? new Color(d.R, d.G, d.B, d.A) : new Color(255, 255, 255, 255);
		}

		public static Rectangle ToRectangle(this RectangleDescription d)
		{
			// A null rectangle becomes zero-sized at the origin.
			return d != null ? new Rectangle(d.X, d.Y, d.Width, d.Height) : new Rectangle(0, 0, 0, 0);
		}

		public static Point ToPoint(this PointDescription d)
		{
			return d != null ? new Point(d.X, d.Y) : new Point(0, 0);
		}

		/// <summary>
		/// Turns a known description type into its engine value by successive type tests; any other
		/// object, including null, numbers and strings, comes back unchanged for ToValue&lt;T&gt;
		/// to convert.
		/// </summary>
		private static object ToValue(object description)
		{
			if (description is Vector2DDescription)
				return ((Vector2DDescription)description).ToVector2D();
			if (description is SizeDescription)
				return ((SizeDescription)description).ToSize();
			if (description is ColorDescription)
				return ((ColorDescription)description).ToColor();
			if (description is RectangleDescription)
				return ((RectangleDescription)description).ToRectangle();
			if (description is PointDescription)
				return ((PointDescription)description).ToPoint();
			return description;
		}

		/// <summary>
		/// Returns default(T) for null, casts when the converted value already is T, and otherwise
		/// uses Convert.ChangeType with the invariant culture; e.g. a double 0.5 for T float
		/// becomes 0.5f, and a numeric string is parsed with a dot as the decimal separator
		/// whatever the current culture. A value that is neither T nor IConvertible makes
		/// ChangeType throw InvalidCastException.
		/// </summary>
		private static T ToValue<T>(object description)
		{
			var value = ToValue(description);
			if (value == null)
				return default(T);
			if (value is T)
				return (T)value;
			return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Overwrites the timing settings and replaces Frames with a new array holding one
		/// Transformation per description frame, in the same order; a null Frames array gives an
		/// empty one.
		/// </summary>
		public static Interpolation<T> GetFromDescription<T, TDescription>(this Interpolation<T> interpolation, InterpolationDescription<TDescription> d)
		{
			interpolation.TransformationType = d.TransformationType;
			interpolation.InterpolationType = d.InterpolationType;
			interpolation.Iterations = d.Iterations;
			interpolation.LoopTime = d.LoopTime;
			var frames = d.Frames ?? new TransformationDescription<TDescription>[0];
			interpolation.Frames = new Transformation<T>[frames.Length];
			for (int i = 0; i < frames.Length; i++)
			{
				var frame = frames[i];
				// The converted value also stands in for each missing control point; e.g. a frame
				// with value 10 and no prevCP or nextCP gets both control points 10, while a
				// control point that is present is converted on its own.
				var value = ToValue<T>(frame.Value);
				interpolation.Frames[i] = new Transformation<T>
				{
					Time = frame.Time,
					value = value,
					PreviousControlPoint = frame.PreviousControlPoint != null ? ToValue<T>(frame.PreviousControlPoint) : value,
					NextControlPoint = frame.NextControlPoint != null ? ToValue<T>(frame.NextControlPoint) : value
				};
			}
			return interpolation;
		}

		/// <summary>
		/// A null source rectangle, offset or size takes its zero default; the nine-patch is
		/// assigned only when present, so without one the frame's existing ninePatch value stays.
		/// </summary>
		public static SpriteFrame GetFromDescription(this SpriteFrame frame, SpriteFrameDescription d)
		{
			frame.sourceRectangle = d.SourceRectangle.ToRectangle();
			frame.offset = d.Offset.ToPoint();
			frame.Dimension = d.Dimension.ToSize();
			frame.Name = d.Name;
			if (d.NinePatch != null)
				frame.ninePatch = d.NinePatch.ToRectangle();
			return frame;
		}

		/// <summary>
		/// The effect overloads copy fields one to one and return the same effect.
		/// </summary>
		public static VertexColorEffect GetFromDescription(this VertexColorEffect effect, VertexColorEffectDescription d)
		{
			effect.TextureFunction = d.TextureFunction;
			return effect;
		}

		public static AlphaTestEffect GetFromDescription(this AlphaTestEffect effect, AlphaTestEffectDescription d)
		{
			effect.Enable = d.Enable;
			effect.Function = d.Function;
			effect.Alpha = d.Alpha;
			return effect;
		}

		public static BlendEffect GetFromDescription(this BlendEffect effect, BlendEffectDescription d)
		{
			effect.Id = d.Id;
			effect.Enable = d.Enable;
			effect.BlendFunction = d.BlendFunction;
			effect.SourceColorBlendFactor = d.SourceColorBlendFactor;
			effect.DestinationColorBlendFactor = d.DestinationColorBlendFactor;
			return effect;
		}

		public static StencilEffect GetFromDescription(this StencilEffect effect, StencilEffectDescription d)
		{
			effect.Id = d.Id;
			effect.Enable = d.Enable;
			effect.ReferenceValue = d.ReferenceValue;
			effect.Mask = d.Mask;
			effect.WriteMask = d.WriteMask;
			effect.Fail = d.Fail;
			effect.ZFail = d.ZFail;
			effect.ZPass = d.ZPass;
			effect.Function = d.Function;
			return effect;
		}

		/// <summary>
		/// Each of the three colors falls back to opaque white when its description is null.
		/// </summary>
		public static ProgressBarStyleResource GetFromDescription(this ProgressBarStyleResource style, ProgressBarStyleDescription d)
		{
			style.Id = d.Id;
			style.MinColor = d.MinColor.ToColor();
			style.MiddleColor = d.MiddleColor.ToColor();
			style.MaxColor = d.MaxColor.ToColor();
			return style;
		}

		public static PlaceHolderResource GetFromDescription(this PlaceHolderResource resource, PlaceHolderDescription d)
		{
			FillPlaceHolder(resource, d);
			return resource;
		}

		public static SpriteSceneObjectResource GetFromDescription(this SpriteSceneObjectResource resource, SpriteSceneObjectDescription d)
		{
			FillSprite(resource, d);
			return resource;
		}

		/// <summary>
		/// Nine-patch resources fill exactly like sprites, since NinePatchDescription adds no
		/// fields.
		/// </summary>
		public static NinePatchResource GetFromDescription(this NinePatchResource resource, NinePatchDescription d)
		{
			FillSprite(resource, d);
			return resource;
		}

		public static TileResource GetFromDescription(this TileResource resource, TileDescription d)
		{
			FillSprite(resource, d);
			resource.HorizontalAlignment = d.HorizontalAlignment;
			resource.VerticalAlignment = d.VerticalAlignment;
			return resource;
		}

		/// <summary>
		/// Text, video, particle, progress bar and mask overloads fill the placeholder fields first
		/// and then their own.
		/// </summary>
		public static TextSceneObjectResource GetFromDescription(this TextSceneObjectResource resource, TextSceneObjectDescription d)
		{
			FillPlaceHolder(resource, d);
			resource.FontName = d.FontName;
			resource.Text = d.Text;
			resource.Clip = d.Clip;
			resource.DimensionSource = d.DimensionSource;
			resource.HorizontalAlignment = d.HorizontalAlignment;
			resource.VerticalAlignment = d.VerticalAlignment;
			return resource;
		}

		public static VideoSceneObjectResource GetFromDescription(this VideoSceneObjectResource resource, VideoSceneObjectDescription d)
		{
			FillPlaceHolder(resource, d);
			resource.VideoName = d.VideoName;
			resource.Loop = d.Loop;
			return resource;
		}

		public static ParticlesSceneObjectResource GetFromDescription(this ParticlesSceneObjectResource resource, ParticleSceneObjectDescription d)
		{
			FillPlaceHolder(resource, d);
			resource.ParticlesName = d.ParticlesName;
			return resource;
		}

		public static ButtonResource GetFromDescription(this ButtonResource resource, ButtonSceneObjectDescription d)
		{
			FillButton(resource, d);
			return resource;
		}

		public static CheckBoxResource GetFromDescription(this CheckBoxResource resource, CheckboxSceneObjectDescription d)
		{
			FillButton(resource, d);
			return resource;
		}

		/// <summary>
		/// Beyond the shared button fields, the description's Normal and Pressed ids go to the
		/// resource's Enabled and PressedEnabled ids, while the disabled pairs are copied name to
		/// name.
		/// </summary>
		public static ComplicatedButtonResource GetFromDescription(this ComplicatedButtonResource resource, ComplicatedButtonDescription d)
		{
			FillButton(resource, d);
			resource.EnabledId = d.NormalId;
			resource.EnabledActionId = d.NormalActionId;
			resource.PressedEnabledId = d.PressedId;
			resource.PressedEnabledActionId = d.PressedActionId;
			resource.DisabledId = d.DisabledId;
			resource.DisabledActionId = d.DisabledActionId;
			resource.PressedDisabledId = d.PressedDisabledId;
			resource.PressedDisabledActionId = d.PressedDisabledActionId;
			return resource;
		}

		public static ProgressBarResource GetFromDescription(this ProgressBarResource resource, ProgressBarDescription d)
		{
			FillPlaceHolder(resource, d);
			resource.Style = d.Style;
			resource.SpriteName = d.SpriteName;
			resource.FontName = d.FontName;
			resource.Format = d.Format;
			resource.Min = d.Min;
			resource.Max = d.Max;
			resource.Value = d.Value;
			return resource;
		}

		/// <summary>
		/// Nested mask values default the same way; e.g. a null MaskScale becomes (0, 0) and a null
		/// MaskSourceFrame an empty rectangle.
		/// </summary>
		public static MaskSceneObjectResource GetFromDescription(this MaskSceneObjectResource resource, MaskSceneObjectDescription d)
		{
			FillPlaceHolder(resource, d);
			resource.MaskSize = d.MaskSize.ToSize();
			resource.MaskPosition = d.MaskPosition.ToVector2D();
			resource.MaskScale = d.MaskScale.ToVector2D();
			resource.MaskOrigin = d.MaskOrigin.ToVector2D();
			resource.MaskAngle = d.MaskAngle;
			resource.MaskSkew = d.MaskSkew.ToVector2D();
			resource.TextureName = d.TextureName;
			resource.MaskSourceFrame = d.MaskSourceFrame.ToRectangle();
			return resource;
		}

		/// <summary>
		/// Common step for the sprite, nine-patch and tile overloads: placeholder fields first,
		/// then sprite name and frame index.
		/// </summary>
		private static void FillSprite(SpriteSceneObjectResource resource, SpriteSceneObjectDescription d)
		{
			FillPlaceHolder(resource, d);
			resource.SpriteName = d.SpriteName;
			resource.Frame = d.Frame;
		}

		/// <summary>
		/// Common step for the button, checkbox and complicated-button overloads: placeholder
		/// fields, then Style, Down, SpriteName, FontName and Text.
		/// </summary>
		private static void FillButton(AbstractButtonResource resource, AbstractButtonSceneObjectDescription d)
		{
			FillPlaceHolder(resource, d);
			resource.Style = d.Style;
			resource.Down = d.Down;
			resource.SpriteName = d.SpriteName;
			resource.FontName = d.FontName;
			resource.Text = d.Text;
		}

		/// <summary>
		/// Base step for every overload taking a placeholder-derived resource, so a field added
		/// here reaches all of them. Nested descriptions go through the ToX methods, so null ones
		/// take those defaults; e.g. a null Scale becomes (0, 0) and a null Color opaque white.
		/// </summary>
		private static void FillPlaceHolder(PlaceHolderResource resource, PlaceHolderDescription d)
		{
			resource.Id = d.Id;
			resource.Size = d.Size.ToSize();
			resource.Parent = d.Parent;
			resource.Visible = d.Visible;
			resource.DrawingOrder = d.DrawingOrder;
			resource.Position = d.Position.ToVector2D();
			resource.HorizontalPositionAlignment = d.HorizontalPositionAlignment;
			resource.VerticalPositionAlignment = d.VerticalPositionAlignment;
			resource.Scale = d.Scale.ToVector2D();
			resource.Origin = d.Origin.ToVector2D();
			resource.Angle = d.Angle;
			resource.Skew = d.Skew.ToVector2D();
			resource.Color = d.Color.ToColor();
			resource.Brightness = d.Brightness;
			resource.Contrast = d.Contrast;
			resource.Saturation = d.Saturation;
			resource.Hue = d.Hue;
			resource.TouchArea = d.TouchArea.ToRectangle();
			resource.Effect = d.Effect;
			// A null GpuStates list becomes an empty array.
			resource.GpuStates = d.GpuStates ?? new string[0];
			resource.Animation = d.Animation;
		}
	}
}
