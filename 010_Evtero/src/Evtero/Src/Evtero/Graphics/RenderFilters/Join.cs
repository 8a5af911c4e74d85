/*
 * Joint is one effect that can stand in for any mix of the single-purpose filters while using a
 * single default program. The constructor turns its interface list into a bit key, gets or builds
 * a per-key array of property comparers from a shared cache, and collects the defines each
 * interface needs. Begin adds defines that depend on the bound texture and current properties,
 * binds the program and uploads only the parameter groups those defines enable. End unbinds the
 * program and clears texture slots 1–4 and the multitexture units, and Equals runs the cached
 * comparers.
 */
using System;
using System.Collections.Generic;

namespace Evtero.Graphics.RenderFilters
{
	public class Joint : Effect, IBrightness, IContrast, ISaturation, IHue, IColorModulation, IColorOffset, IMask, IYUVConversion, IMultiTexture
	{
		/// <summary>
		/// One comparer per constructor interface, shared by every Joint with the same interface
		/// bits.
		/// </summary>
		private readonly Func<Joint, Joint, bool>[] _comparers;

		/// <summary>
		/// OR of the bits of the constructor's interfaces. It is the key into Dict and the first
		/// check in Equals.
		/// </summary>
		private readonly ulong _interfaceBits;

		/// <summary>
		/// Defines fixed by the interface list. Begin adds the state-dependent ones on top.
		/// </summary>
		private readonly ProgramDefines _defines;

		private readonly bool _hasMultitexturing;

		private static readonly object SyncObject = new object();

		/// <summary>
		/// Static and shared across instances, so lookups and inserts go through SyncObject.
		/// </summary>
		private static readonly Dictionary<ulong, Func<Joint, Joint, bool>[]> Dict = new Dictionary<ulong, Func<Joint, Joint, bool>[]>();

		private static readonly Type2Bit Type2Bit = new Type2Bit();

		public float BrightnessFactor { get; set; }

		public float SaturationScale { get; set; }

		public float ContrastScale { get; set; }

		public float HueAngle { get; set; }

		public TextureFunction TextureFunction { get; set; }

		public ColorF Color { get; set; }

		public bool Invert { get; set; }

		public Texture2D Texture { get; set; }

		public Vector2D Position { get; set; }

		public Vector2D Origin { get; set; }

		public Matrix2D Transform { get; set; }

		public Size Size { get; set; }

		public Rectangle SourceFrame { get; set; }

		public Texture2D U { get; set; }

		public Texture2D V { get; set; }

		public Texture2D A { get; set; }

		public Vector2D UVTexCoordScale { get; set; }

		public TextureFunction SecondTextureFunction { get; set; }

		public TextureFunction ThirdTextureFunction { get; set; }

		public TextureFunction FourthTextureFunction { get; set; }

		public Texture2D SecondTexture { get; set; }

		public Texture2D ThirdTexture { get; set; }

		public Texture2D FourthTexture { get; set; }

		public Joint(RenderSupport renderSupport, Type[] interfaces)
			: base(renderSupport, interfaces)
		{
			BrightnessFactor = 0f;
			SaturationScale = 1f;
			ContrastScale = 1f;
			HueAngle = 0f;
			Transform = Matrix2D.Identity;
			TextureFunction = TextureFunction.Modulate;
			for (int i = 0; i < interfaces.Length; i++)
			{
				_interfaceBits |= Type2Bit.GetBit(interfaces[i]);
			}
			// The lock makes lookup and insert one step, so two threads building the same key do
			// not both call Add, which throws on a duplicate key.
			lock (SyncObject)
			{
				Dict.TryGetValue(_interfaceBits, out _comparers);
				if (_comparers == null)
				{
					// Comparers follow the order of the first interface list seen for a key.
					// Equals runs them all, so the order does not change its result.
					_comparers = new Func<Joint, Joint, bool>[interfaces.Length];
					for (int j = 0; j < _comparers.Length; j++)
					{
						if (typeof(IBrightness) == interfaces[j])
						{
							_comparers[j] = ((Joint ef1, Joint ef2) => ef1.BrightnessFactor == ef2.BrightnessFactor);
						}
						else if (typeof(IContrast) == interfaces[j])
						{
							_comparers[j] = ((Joint ef1, Joint ef2) => ef1.ContrastScale == ef2.ContrastScale);
						}
						else if (typeof(ISaturation) == interfaces[j])
						{
							_comparers[j] = ((Joint ef1, Joint ef2) => ef1.SaturationScale == ef2.SaturationScale);
						}
						else if (typeof(IHue) == interfaces[j])
						{
							_comparers[j] = ((Joint ef1, Joint ef2) => ef1.HueAngle == ef2.HueAngle);
						}
						else if (typeof(IColorModulation) == interfaces[j])
						{
							_comparers[j] = ((Joint ef1, Joint ef2) => ef1.TextureFunction == ef2.TextureFunction);
						}
						else if (typeof(IColorOffset) == interfaces[j])
						{
							_comparers[j] = ((Joint ef1, Joint ef2) => ef1.Color.Equals(ef2.Color));
						}
						else if (typeof(IMask) == interfaces[j])
						{
							_comparers[j] = delegate(Joint ef1, Joint ef2)
							{
								if (ef1.Invert == ef2.Invert && ef1.Texture == ef2.Texture && ef1.Position.Equals(ef2.Position) && ef1.Origin.Equals(ef2.Origin) && ef1.Transform.Equals(ef2.Transform) && ef1.Size.Equals(ef2.Size))
								{
									return ef1.SourceFrame.Equals(ef2.SourceFrame);
								}
								return false;
							};
						}
						else if (typeof(IYUVConversion) == interfaces[j])
						{
							_comparers[j] = ((Joint ef1, Joint ef2) => ef1.U == ef2.U && ef1.V == ef2.V && ef1.A == ef2.A);
						}
						else if (typeof(IMultiTexture) == interfaces[j])
						{
							_comparers[j] = ((Joint ef1, Joint ef2) => ef1.SecondTexture == ef2.SecondTexture && ef1.ThirdTexture == ef2.ThirdTexture && ef1.FourthTexture == ef2.FourthTexture && ef1.SecondTextureFunction == ef2.SecondTextureFunction && ef1.ThirdTextureFunction == ef2.ThirdTextureFunction && ef1.FourthTextureFunction == ef2.FourthTextureFunction);
						}
					}
					Dict.Add(_interfaceBits, _comparers);
				}
			}
			// Brightness, contrast, saturation and hue all map to the single ColorAdjust define,
			// so any of them turns on the same SetParams upload in Begin.
			foreach (Type type in interfaces)
			{
				if (type == typeof(IColorModulation))
				{
					_defines |= ProgramDefines.Coloring;
				}
				else if (type == typeof(IYUVConversion))
				{
					_defines |= ProgramDefines.YuvTexturing;
				}
				else if (type == typeof(IMask))
				{
					_defines |= ProgramDefines.Mask;
				}
				else if (type == typeof(IBrightness))
				{
					_defines |= ProgramDefines.ColorAdjust;
				}
				else if (type == typeof(IContrast))
				{
					_defines |= ProgramDefines.ColorAdjust;
				}
				else if (type == typeof(ISaturation))
				{
					_defines |= ProgramDefines.ColorAdjust;
				}
				else if (type == typeof(IHue))
				{
					_defines |= ProgramDefines.ColorAdjust;
				}
				else if (type == typeof(IColorOffset))
				{
					_defines |= ProgramDefines.ColorOffset;
				}
				else if (type == typeof(IMultiTexture))
				{
					_hasMultitexturing = true;
				}
			}
		}

		public override void Begin()
		{
			Texture texture = Device.Textures[0];
			ProgramDefines programDefines = _defines;
			// With a texture, the defines come from it plus the YUV alpha and combine flags.
			// Without one, plain coloring is used instead.
			if (texture != null)
			{
				programDefines |= AbstractProgram.GetTextureDefines(texture);
				if (A != null)
				{
					programDefines |= ProgramDefines.YuvAlpha;
				}
				switch (TextureFunction)
				{
				case TextureFunction.Add:
					programDefines |= ProgramDefines.ColorAdd;
					break;
				case TextureFunction.Modulate:
					programDefines |= ProgramDefines.ColorModulate;
					break;
				}
			}
			else
			{
				programDefines |= ProgramDefines.Coloring;
			}
			if (Invert)
			{
				programDefines |= ProgramDefines.MaskInvert;
			}
			if (_hasMultitexturing)
			{
				// The multitexture helper receives the defines built so far, which is why this
				// step comes after the others.
				programDefines |= MultiTextureExt.MultitexturingDefines(this, programDefines);
			}
			IDefaultProgram program = GetProgram<IDefaultProgram>((ulong)programDefines);
			Device.Program = program;
			// Each parameter block is gated on _defines, fixed at construction, so a Joint without
			// IColorOffset, for example, never writes Color.
			if ((_defines & ProgramDefines.ColorOffset) != 0)
			{
				program.Color = Color;
			}
			if ((_defines & ProgramDefines.YuvTexturing) != 0)
			{
				// A null plane leaves its slot as it was instead of clearing it.
				if (A != null)
				{
					Device.Textures[4] = A;
				}
				if (U != null)
				{
					Device.Textures[2] = U;
				}
				if (V != null)
				{
					Device.Textures[3] = V;
				}
				program.TexFixVector = UVTexCoordScale;
			}
			if ((_defines & ProgramDefines.ColorAdjust) != 0)
			{
				program.SetParams(BrightnessFactor, ContrastScale, SaturationScale, HueAngle);
			}
			if ((_defines & ProgramDefines.Mask) != 0)
			{
				MaskParameters maskParameters = default(MaskParameters);
				if (Texture != null)
				{
					// Same mapping as in Mask.Begin, but here slot 1 is written only when Texture
					// is set.
					maskParameters.MaskTexCoord = new Vector2D((float)SourceFrame.X * Texture._inverseWidth, (float)SourceFrame.Y * Texture._inverseHeight);
					maskParameters.MaskTexCoordScale = new Vector2D((float)SourceFrame.Width * Texture._inverseWidth / (float)Size.Width, (float)SourceFrame.Height * Texture._inverseHeight / (float)Size.Height);
					Device.Textures[1] = Texture;
				}
				maskParameters.MaskPosition = Position;
				maskParameters.MaskOrigin = Origin;
				// The mask gets the inverse of Transform. The Identity default inverts to itself.
				maskParameters.MaskMatrix = Matrix2D.Invert(Transform);
				program.MaskParameters = maskParameters;
			}
			if (_hasMultitexturing)
			{
				MultiTextureExt.SetMultitextureUnits(this, programDefines, Device);
			}
		}

		public override void End()
		{
			Device.Program = null;
			IndexedItemCollection<Texture> textures = Device.Textures;
			// All four extra slots are cleared whatever the interface set, so End does not depend
			// on which ones Begin bound.
			textures[2] = null;
			textures[3] = null;
			textures[4] = null;
			textures[1] = null;
			MultiTextureExt.ClearMultitextureUnits(Device);
		}

		public override bool Equals(Effect other)
		{
			Joint joint = other as Joint;
			// Different interface bits mean different comparer sets, so such Joints are never
			// equal.
			if (joint != null && _interfaceBits == joint._interfaceBits)
			{
				for (int i = 0; i < _comparers.Length; i++)
				{
					if (!_comparers[i](this, joint))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
	}
}
