/*
 * Plain description types that JSON scene, animation, widget, font, particle and polyline content
 * is read into. Most fields carry a JSONValue attribute whose Name is the JSON key, and that key
 * often differs from the field name: "rotate" fills Angle, "enabledId" fills NormalId. Renaming a
 * field leaves the key unchanged, while changing Name alters which content key is read.
 * Constructors set the starting values, and the widget types build on one another through
 * PlaceHolderDescription.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.Scene.Resource;
using Evtero.JSON;
#pragma warning disable 0649
namespace Evtero.Content
{
	/// <summary>
	/// Not derived from SceneObjectDescription, so it has no Id. It starts disabled, with function
	/// Always and alpha 1.
	/// </summary>
	public class AlphaTestEffectDescription
	{
		[JSONValue(Name = "enabled")]
		public bool Enable;
		[JSONValue(Name = "function")]
		public CompareFunction Function;
		[JSONValue(Name = "alpha")]
		public float Alpha;
		public AlphaTestEffectDescription()
		{
			Enable = false;
			Alpha = 1f;
			Function = CompareFunction.Always;
		}
	}
	/// <summary>
	/// Adds a separate mask transform and source frame on top of the placeholder's own transform.
	/// Scale starts at (1, 1), and the other vectors, the size and the frame start as fresh default
	/// objects rather than null.
	/// </summary>
	public class MaskSceneObjectDescription : PlaceHolderDescription
	{
		[JSONValue(Name = "maskSize")]
		public SizeDescription MaskSize;
		[JSONValue(Name = "maskPosition")]
		public Vector2DDescription MaskPosition;
		[JSONValue(Name = "maskScale")]
		public Vector2DDescription MaskScale;
		[JSONValue(Name = "maskOrigin")]
		public Vector2DDescription MaskOrigin;
		/// <summary>
		/// The key here is "maskRotate", while AnimationDescription reads its MaskAngle track from
		/// "maskAngle".
		/// </summary>
		[JSONValue(Name = "maskRotate")]
		public float MaskAngle;
		[JSONValue(Name = "maskSkew")]
		public Vector2DDescription MaskSkew;
		[JSONValue(Name = "textureName")]
		public string TextureName;
		[JSONValue(Name = "maskSourceFrame")]
		public RectangleDescription MaskSourceFrame;
		public MaskSceneObjectDescription()
		{
			MaskPosition = new Vector2DDescription();
			MaskOrigin = new Vector2DDescription();
			MaskSize = new SizeDescription();
			MaskScale = new Vector2DDescription(1f, 1f);
			MaskSourceFrame = new RectangleDescription();
			MaskSkew = new Vector2DDescription();
		}
	}
	/// <summary>
	/// Each field is an independent animation track for one property. Iterations starts at 1 for
	/// the whole animation, separately from each track's own Iterations.
	/// </summary>
	public class AnimationDescription
	{
		[JSONKey]
		public string Name;
		[JSONValue(Name = "iterations")]
		public uint Iterations;
		[JSONValue(Name = "loopTime")]
		public float LoopTime;
		[JSONValue(Name = "visible")]
		public InterpolationDescription<bool> Visible;
		[JSONValue(Name = "particle")]
		public ParticleAnimationDescription Particle;
		[JSONValue(Name = "emitterPosition")]
		public InterpolationDescription<Vector2DDescription> EmitterPosition;
		[JSONValue(Name = "emitterAngle")]
		public InterpolationDescription<float> EmitterAngle;
		[JSONValue(Name = "position")]
		public InterpolationDescription<Vector2DDescription> Position;
		[JSONValue(Name = "size")]
		public InterpolationDescription<SizeDescription> Size;
		[JSONValue(Name = "origin")]
		public InterpolationDescription<Vector2DDescription> Origin;
		[JSONValue(Name = "angle")]
		public InterpolationDescription<float> Angle;
		[JSONValue(Name = "skew")]
		public InterpolationDescription<Vector2DDescription> Skew;
		[JSONValue(Name = "scale")]
		public InterpolationDescription<Vector2DDescription> Scale;
		[JSONValue(Name = "color")]
		public InterpolationDescription<ColorDescription> Color;
		[JSONValue(Name = "frame")]
		public InterpolationDescription<int> Frame;
		[JSONValue(Name = "saturation")]
		public InterpolationDescription<float> Saturation;
		[JSONValue(Name = "brightness")]
		public InterpolationDescription<float> Brightness;
		[JSONValue(Name = "contrast")]
		public InterpolationDescription<float> Contrast;
		[JSONValue(Name = "hue")]
		public InterpolationDescription<float> Hue;
		[JSONValue(Name = "maskPosition")]
		public InterpolationDescription<Vector2DDescription> MaskPosition;
		[JSONValue(Name = "maskOrigin")]
		public InterpolationDescription<Vector2DDescription> MaskOrigin;
		[JSONValue(Name = "maskAngle")]
		public InterpolationDescription<float> MaskAngle;
		[JSONValue(Name = "maskSkew")]
		public InterpolationDescription<Vector2DDescription> MaskSkew;
		[JSONValue(Name = "maskScale")]
		public InterpolationDescription<Vector2DDescription> MaskScale;
		[JSONValue(Name = "video")]
		public VideoAnimationDescription Video;
		public AnimationDescription()
		{
			Iterations = 1;
		}
	}
	public class SceneObjectDescription
	{
		[JSONKey]
		public string Id;
	}
	/// <summary>
	/// Starts enabled with function Add, source factor One and destination factor Zero.
	/// </summary>
	public class BlendEffectDescription : SceneObjectDescription
	{
		[JSONValue(Name = "enabled")]
		public bool Enable;
		/// <summary>
		/// Unlike its neighbours, this field has no JSONValue attribute.
		/// </summary>
		public BlendFunction BlendFunction;
		[JSONValue(Name = "sourceFactor")]
		public BlendFactor SourceColorBlendFactor;
		[JSONValue(Name = "destinationFactor")]
		public BlendFactor DestinationColorBlendFactor;
		public BlendEffectDescription()
		{
			Enable = true;
			BlendFunction = BlendFunction.Add;
			SourceColorBlendFactor = BlendFactor.One;
			DestinationColorBlendFactor = BlendFactor.Zero;
		}
	}
	/// <summary>
	/// Common base for visible scene objects. Brightness and hue start at 0, contrast and
	/// saturation at 1, scale at (1, 1) and Visible at true. Color starts as opaque white.
	/// </summary>
	public class PlaceHolderDescription : SceneObjectDescription
	{
		[JSONValue(Name = "size")]
		public SizeDescription Size;
		[JSONValue(Name = "parent")]
		public string Parent;
		[JSONValue(Name = "visible")]
		public bool Visible;
		/// <summary>
		/// Drawing order is read from its own "position:z" key, separate from the "position"
		/// vector.
		/// </summary>
		[JSONValue(Name = "position:z")]
		public int DrawingOrder;
		[JSONValue(Name = "position")]
		public Vector2DDescription Position;
		[JSONValue(Name = "position:horizontalAlignment")]
		public HAlignment HorizontalPositionAlignment;
		[JSONValue(Name = "position:verticalAlignment")]
		public VAlignment VerticalPositionAlignment;
		[JSONValue(Name = "scale")]
		public Vector2DDescription Scale;
		[JSONValue(Name = "origin")]
		public Vector2DDescription Origin;
		[JSONValue(Name = "rotate")]
		public float Angle;
		[JSONValue(Name = "skew")]
		public Vector2DDescription Skew;
		[JSONValue(Name = "color")]
		public ColorDescription Color;
		[JSONValue(Name = "brightness")]
		public float Brightness;
		[JSONValue(Name = "contrast")]
		public float Contrast;
		[JSONValue(Name = "saturation")]
		public float Saturation;
		[JSONValue(Name = "hue")]
		public float Hue;
		[JSONValue(Name = "touchArea")]
		public RectangleDescription TouchArea;
		[JSONValue(Name = "effect")]
		public string Effect;
		/// <summary>
		/// Starts as an empty array rather than null.
		/// </summary>
		[JSONValue(Name = "gpuStates")]
		public string[] GpuStates;
		[JSONValue(Name = "animation")]
		public string Animation;
		public PlaceHolderDescription()
		{
			Visible = true;
			Position = new Vector2DDescription();
			TouchArea = new RectangleDescription();
			Scale = new Vector2DDescription(1.0f, 1.0f);
			Origin = new Vector2DDescription();
			Color = new ColorDescription();
			Brightness = 0.0f;
			Contrast = 1.0f;
			Saturation = 1.0f;
			Hue = 0.0f;
			Size = new SizeDescription();
			GpuStates = new string[0];
			Skew = new Vector2DDescription();
		}
	}
	public class WidgetDescription : PlaceHolderDescription
	{
		[JSONValue(Name = "style")]
		public string Style;
	}
	/// <summary>
	/// Shared by plain buttons and checkboxes, which add no fields of their own.
	/// </summary>
	public abstract class AbstractButtonSceneObjectDescription : WidgetDescription
	{
		[JSONValue(Name = "down")]
		public bool Down;
		[JSONValue(Name = "sprite")]
		public string SpriteName;
		[JSONValue(Name = "font")]
		public string FontName;
		[JSONValue(Name = "text")]
		public string Text;
	}
	public class ButtonSceneObjectDescription : AbstractButtonSceneObjectDescription
	{
	}
	public class CheckboxSceneObjectDescription : AbstractButtonSceneObjectDescription
	{
	}
	/// <summary>
	/// Channels are bytes, so each lies in 0–255. The parameterless constructor gives opaque white
	/// (255, 255, 255, 255).
	/// </summary>
	public class ColorDescription
	{
		[JSONValue(Name = "r")]
		public byte R;
		[JSONValue(Name = "g")]
		public byte G;
		[JSONValue(Name = "b")]
		public byte B;
		[JSONValue(Name = "a")]
		public byte A;
		public ColorDescription()
		{
			R = 255;
			G = 255;
			B = 255;
			A = 255;
		}
		public ColorDescription(byte r, byte g, byte b, byte a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
	}
	/// <summary>
	/// Names four visual states, each as an element id plus an action id: enabled, pressed while
	/// enabled, disabled and pressed while disabled. The "enabled…" keys fill the Normal… fields.
	/// </summary>
	public class ComplicatedButtonDescription : AbstractButtonSceneObjectDescription
	{
		[JSONValue(Name = "enabledId")]
		public string NormalId;
		[JSONValue(Name = "enabledActionId")]
		public string NormalActionId;
		[JSONValue(Name = "pressedEnabledId")]
		public string PressedId;
		[JSONValue(Name = "pressedEnabledActionId")]
		public string PressedActionId;
		[JSONValue(Name = "disabledId")]
		public string DisabledId;
		[JSONValue(Name = "disabledActionId")]
		public string DisabledActionId;
		[JSONValue(Name = "pressedDisabledId")]
		public string PressedDisabledId;
		[JSONValue(Name = "pressedDisabledActionId")]
		public string PressedDisabledActionId;
	}
	public class StackedButtonDescription : ComplicatedButtonDescription
	{
	}
	public class StackedCheckBoxDescription : ComplicatedButtonDescription
	{
	}
	public class FontPage
	{
		public int ID { get; set; }
		public string File { get; set; }
	}
	/// <summary>
	/// Groups the font's info, common block, texture pages, glyphs and kerning pairs. These
	/// properties carry no JSONValue attributes.
	/// </summary>
	public class FontFile
	{
		public FontInfo Info { get; set; }

		public FontCommon Common { get; set; }

		public List<FontPage> Pages { get; set; }

		public List<FontChar> Chars { get; set; }

		public List<FontKerning> Kernings { get; set; }
	}
	/// <summary>
	/// One animated property. "frames" is marked IsRequired, whereas every other field has a
	/// starting value: absolute transformation and 1 iteration.
	/// </summary>
	public class InterpolationDescription<T>
	{
		[JSONValue(Name = "transformation")]
		public TransformationType TransformationType;
		[JSONValue(Name = "interpolation")]
		public InterpolationType InterpolationType;
		[JSONValue(Name = "frames", IsRequired = true)]
		public TransformationDescription<T>[] Frames;
		[JSONValue(Name = "iterations")]
		public uint Iterations;
		[JSONValue(Name = "loopTime")]
		public float LoopTime;
		public InterpolationDescription()
		{
			TransformationType = TransformationType.Absolute;
			Iterations = 1;
		}
	}
	
	public class ParticleAnimationDescription
	{
		[JSONValue(Name = "time")]
		public float Time;
		[JSONValue(Name = "duration")]
		public float Duration;
	}
	/// <summary>
	/// Every emitter setting is wrapped in an element object, for example a FloatElement with a
	/// Value, instead of being a bare number.
	/// </summary>
	public class ParticleDescription
	{
		public TextureElement Texture { get; set; }

		public VectorElement SourcePosition { get; set; }

		public VectorElement SourcePositionVariance { get; set; }

		public FloatElement Speed { get; set; }

		public FloatElement SpeedVariance { get; set; }

		public FloatElement LifeSpan { get; set; }

		public FloatElement LifeSpanVariance { get; set; }

		public FloatElement Angle { get; set; }

		public FloatElement AngleVariance { get; set; }

		public VectorElement Gravity { get; set; }

		public FloatElement RadialAcceleration { get; set; }

		public FloatElement TangentialAcceleration { get; set; }

		public FloatElement RadialAccelVariance { get; set; }

		public FloatElement TangentialAccelVariance { get; set; }

		public ColorElement StartColor { get; set; }

		public ColorElement StartColorVariance { get; set; }

		public ColorElement FinishColor { get; set; }

		public ColorElement FinishColorVariance { get; set; }

		public IntElement MaxParticles { get; set; }

		public FloatElement StartParticleSize { get; set; }

		public FloatElement StartParticleSizeVariance { get; set; }

		public FloatElement FinishParticleSize { get; set; }

		public FloatElement FinishParticleSizeVariance { get; set; }

		public FloatElement Duration { get; set; }

		public IntElement BlendFuncSource { get; set; }

		public IntElement BlendFuncDestination { get; set; }

		public FloatElement RotationStart { get; set; }

		public FloatElement RotationStartVariance { get; set; }

		public FloatElement RotationEnd { get; set; }

		public FloatElement RotationEndVariance { get; set; }
	}
	public class TextureElement
	{
		public string Name { get; set; }
	}

	public class FloatElement
	{
		public float Value { get; set; }
	}

	public class IntElement
	{
		public int Value { get; set; }
	}

	public class VectorElement
	{
		public float X { get; set; }

		public float Y { get; set; }

		/// <summary>
		/// Copies X and Y into a new Vector2D.
		/// </summary>
		public Vector2D ToVector2D()
		{
			return new Vector2D(X, Y);
		}
	}
	public class ParticleSceneObjectDescription : PlaceHolderDescription
	{
		[JSONValue(Name = "particles")]
		public string ParticlesName;
	}
	public class PointDescription
	{
		[JSONValue(Name = "x")]
		public int X;
		[JSONValue(Name = "y")]
		public int Y;
	}
	
	/// <summary>
	/// A polyline sheet is a list of lines, each line a list of points, and each point carries its
	/// own colour. The arrays are declared with JSONType.Array.
	/// </summary>
	public class PolylineDataDescription
	{
		[JSONValue(Name = "points", Type = JSONType.Array)]
		public PolylineItemDescription[] Points;
	}
	public class PolylineItemDescription
	{
		[JSONValue(Name = "point")]
		public PointDescription Point;
		[JSONValue(Name = "color")]
		public ColorDescription Color;
	}
	public class PolylineSheetDescription
	{
		[JSONValue(Name = "lines", Type = JSONType.Array)]
		public PolylineDataDescription[] Lines;
	}
	/// <summary>
	/// Min, Max and Value are plain integers that are stored as given. Format is a string read from
	/// "format".
	/// </summary>
	public class ProgressBarDescription : WidgetDescription
	{
		[JSONValue(Name = "sprite")]
		public string SpriteName;
		[JSONValue(Name = "font")]
		public string FontName;
		[JSONValue(Name = "format")]
		public string Format;
		[JSONValue(Name = "min")]
		public int Min;
		[JSONValue(Name = "max")]
		public int Max;
		[JSONValue(Name = "value")]
		public int Value;
	}
	/// <summary>
	/// All three colours start as opaque white.
	/// </summary>
	public class ProgressBarStyleDescription : SceneObjectDescription
	{
		[JSONValue(Name = "minColor")]
		public ColorDescription MinColor;
		[JSONValue(Name = "middleColor")]
		public ColorDescription MiddleColor;
		[JSONValue(Name = "maxColor")]
		public ColorDescription MaxColor;
		public ProgressBarStyleDescription()
		{
			MinColor = new ColorDescription();
			MiddleColor = new ColorDescription();
			MaxColor = new ColorDescription();
		}
	}

	/// <summary>
	/// Uses the short keys "w" and "h" for width and height, as SizeDescription does.
	/// </summary>
	public class RectangleDescription
	{
		[JSONValue(Name = "x")]
		public int X;
		[JSONValue(Name = "y")]
		public int Y;
		[JSONValue(Name = "w")]
		public int Width;
		[JSONValue(Name = "h")]
		public int Height;
	}
	public class SizeDescription
	{
		[JSONValue(Name = "w")]
		public int Width;
		[JSONValue(Name = "h")]
		public int Height;
	}
}
