/*
 * Loads a particle emitter from a PEX XML stream. The constructor reads each named child of the
 * root element into the matching ParticleDescription field through small typed readers.
 * GetParticleResource then converts that description into a ParticleResource, flipping angles and
 * gravity and mapping blend function numbers to BlendFactor. IsCompatible is a separate check that
 * parses the stream and tests the root element name.
 */
using System.IO;

using Evtero.Particles;
using Evtero.Graphics;

namespace Evtero.Content
{
	public sealed class PexParticleProvider:IParticlesProvider
	{
		/// <summary>
		/// Created up front and filled only by the constructor, so GetParticleResource always has
		/// an object to read.
		/// </summary>
		private ParticleDescription description = new ParticleDescription ();

		private IntElement ReadIntElement(XmlNode root)
		{
			return new IntElement()
			{
				Value = root.ReadAttributeAsInt32("value",0),
			};
		}

		/// <summary>
		/// Colors are read as four separate float attributes: red, green, blue and alpha. Each
		/// defaults to 0f, so an omitted channel reads as zero.
		/// </summary>
		private ColorElement ReadColorElement(XmlNode root)
		{
			return new ColorElement()
			{
				Red = root.ReadAttributeAsFloat("red",0f),
				Blue = root.ReadAttributeAsFloat("blue",0f),
				Alpha = root.ReadAttributeAsFloat("alpha", 0f),
				Green = root.ReadAttributeAsFloat("green", 0f)
			};
		}

		private  FloatElement ReadFloatElement(XmlNode root)
		{
			return new FloatElement()
			{
				Value = root.ReadAttributeAsFloat("value",0f)
			};
		}

		private  VectorElement ReadVectorElement(XmlNode root)
		{
			return new VectorElement()
			{
				X = root.ReadAttributeAsFloat("x",0f),
				Y = root.ReadAttributeAsFloat("y",0f)
			};
		}

		/// <summary>
		/// Only the texture name is kept; no image data is read here.
		/// </summary>
		private  TextureElement ReadTextureElement(XmlNode root)
		{
			return new TextureElement()
			{
				Name = root.ReadAttributeAsString("name")
			};
		}


		public PexParticleProvider (Stream st)
		{
			// The XML object is disposed when reading ends, so every value is copied into
			// description inside this block.
			using(var xml  = Xml.Load(st))
			{
				description.Texture = ReadTextureElement (xml.Root.Element ("texture"));
				description.SourcePosition = ReadVectorElement (xml.Root.Element ("sourcePosition"));
				description.SourcePositionVariance = ReadVectorElement (xml.Root.Element ("sourcePositionVariance"));
				description.Speed = ReadFloatElement (xml.Root.Element ("speed"));
				description.SpeedVariance = ReadFloatElement (xml.Root.Element ("speedVariance"));
				description.LifeSpan = ReadFloatElement (xml.Root.Element ("particleLifeSpan"));
				description.LifeSpanVariance = ReadFloatElement (xml.Root.Element ("particleLifespanVariance"));
				description.Angle = ReadFloatElement (xml.Root.Element ("angle"));
				description.AngleVariance = ReadFloatElement (xml.Root.Element ("angleVariance"));
				description.Gravity = ReadVectorElement (xml.Root.Element ("gravity"));

				description.RadialAcceleration = ReadFloatElement (xml.Root.Element ("radialAcceleration"));
				description.TangentialAcceleration = ReadFloatElement (xml.Root.Element ("tangentialAcceleration"));
				description.RadialAccelVariance = ReadFloatElement (xml.Root.Element ("radialAccelVariance"));
				description.TangentialAccelVariance = ReadFloatElement (xml.Root.Element ("tangentialAccelVariance"));
				description.StartColor = ReadColorElement (xml.Root.Element ("startColor"));
				description.StartColorVariance = ReadColorElement (xml.Root.Element ("startColorVariance"));
				description.FinishColor = ReadColorElement (xml.Root.Element ("finishColor"));
				description.FinishColorVariance = ReadColorElement (xml.Root.Element ("finishColorVariance"));
				// maxParticles and the two blend functions are the only values read as integers;
				// everything else is float, vector, color or name.
				description.MaxParticles = ReadIntElement (xml.Root.Element ("maxParticles"));
				description.StartParticleSize = ReadFloatElement (xml.Root.Element ("startParticleSize"));
				description.StartParticleSizeVariance = ReadFloatElement (xml.Root.Element ("startParticleSizeVariance"));
				description.FinishParticleSize = ReadFloatElement (xml.Root.Element ("finishParticleSize"));
				description.FinishParticleSizeVariance = ReadFloatElement (xml.Root.Element ("finishParticleSizeVariance"));

				description.Duration = ReadFloatElement (xml.Root.Element ("duration"));
				// The blend functions are stored as raw numbers here and are only mapped to
				// BlendFactor in GetParticleResource.
				description.BlendFuncSource = ReadIntElement (xml.Root.Element ("blendFuncSource"));
				description.BlendFuncDestination = ReadIntElement (xml.Root.Element ("blendFuncDestination"));

				description.RotationStart = ReadFloatElement (xml.Root.Element ("rotationStart"));
				description.RotationStartVariance = ReadFloatElement (xml.Root.Element ("rotationStartVariance"));
				description.RotationEnd = ReadFloatElement (xml.Root.Element ("rotationEnd"));
				description.RotationEndVariance = ReadFloatElement (xml.Root.Element ("rotationEndVariance"));
			}	
		}

		/// <summary>
		/// Parses the whole stream, so the stream position moves. Any failure, including malformed
		/// XML, returns false instead of throwing.
		/// </summary>
		public static bool IsCompatible(Stream st)
		{
			try{
				using(var xml  = Xml.Load(st))
				{
					return xml.Root.Name == "particleEmitterConfig";
				}
			}catch{
				return false;
			}

		}

		/// <summary>
		/// Any number outside the eight listed, for example 2, falls back to Zero, the same result
		/// as 0.
		/// </summary>
		private static BlendFactor ToBlendFactor(int func)
		{
			BlendFactor result = BlendFactor.Zero;

			switch (func)
			{
			case 0: /*GL_ZERO = 0*/ break;
			case 1: /*GL_ONE = 1*/ result = BlendFactor.One; break;
			case 770:  /*GL_SRC_ALPHA =770*/ result = BlendFactor.SourceAlpha; break;
			case 771: /*GL_ONE_MINUS_SRC_ALPHA = 771*/ result = BlendFactor.InverseSourceAlpha; break;
			case 772: /*GL_DST_ALPHA = 772*/ result = BlendFactor.DestinationAlpha; break;
			case 773: /*GL_ONE_MINUS_DST_ALPHA = 773 */ result = BlendFactor.InverseDestinationAlpha; break;
			case 774: /*GL_DST_COLOR = 774*/ result = BlendFactor.DestinationColor; break;
			case 775: /*GL_ONE_MINUS_DST_COLOR = 775*/ result = BlendFactor.InverseDestinationColor; break;
			}

			return result;
		}

		#region IParticlesProvider implementation

		/// <summary>
		/// Builds a new ParticleResource on each call. Scalar values are copied directly, and
		/// colors and vectors are converted through ToColorF and ToVector2D.
		/// </summary>
		public ParticleResource GetParticleResource ()
		{
			var emitter = new ParticleResource ();

			if (description != null) {
				// Angles are mirrored against 360: a PEX angle of 90 becomes 270, and 0 becomes
				// 360. Variances are copied as they are. RotationStart and RotationEnd below are
				// flipped the same way.
				emitter.Angle = 360 - description.Angle.Value;
				emitter.AngleVariance = description.AngleVariance.Value;
				emitter.Duration = description.Duration.Value;
				emitter.FinishColor = description.FinishColor.ToColorF ();
				emitter.FinishColorVariance = description.FinishColorVariance.ToColorF ();
				emitter.StartColor = description.StartColor.ToColorF ();
				emitter.StartColorVariance = description.StartColorVariance.ToColorF ();
				/*pex хранит в векторе y, направленный вверх, движок хранит y, направленный вниз*/
				emitter.Gravity = new Vector2D (description.Gravity.X, -description.Gravity.Y);
				emitter.LifeSpan = description.LifeSpan.Value;
				emitter.LifeSpanVariance = description.LifeSpanVariance.Value;
				emitter.MaxParticles = description.MaxParticles.Value;
				emitter.RadialAcceleration = description.RadialAcceleration.Value;
				emitter.RadialAccelVariance = description.RadialAccelVariance.Value;
				emitter.TangentialAcceleration = description.TangentialAcceleration.Value;
				emitter.TangentialAccelVariance = description.TangentialAccelVariance.Value;
				emitter.Speed = description.Speed.Value;
				emitter.SpeedVariance = description.SpeedVariance.Value;
				emitter.RotationStart = 360 - description.RotationStart.Value;
				emitter.RotationStartVariance = description.RotationStartVariance.Value;
				emitter.RotationEnd = 360 - description.RotationEnd.Value;
				emitter.RotationEndVariance = description.RotationEndVariance.Value;
				emitter.StartParticleSize = description.StartParticleSize.Value;
				emitter.StartParticleSizeVariance = description.StartParticleSizeVariance.Value;
				emitter.FinishParticleSize = description.FinishParticleSize.Value;
				emitter.FinishParticleSizeVariance = description.FinishParticleSizeVariance.Value;
				emitter.SourcePosition = description.SourcePosition.ToVector2D();
				emitter.SourcePositionVariance = description.SourcePositionVariance.ToVector2D();
				emitter.Texture = description.Texture.Name;
				// Example: a source of 770 becomes SourceAlpha, and a destination of 771 becomes
				// InverseSourceAlpha.
				emitter.BlendFuncSource = ToBlendFactor (description.BlendFuncSource.Value);
				emitter.BlendFuncDestination = ToBlendFactor (description.BlendFuncDestination.Value);
			}

			return emitter;
		}

		#endregion
	}
}
