/*
 * Describes a mask texture placed relative to its owning scene object and turns that local
 * placement into a world position and transform for an IMask effect. Setters mark the model Dirty.
 * CalculateWorldParams builds a skew-then-scale matrix and, when a parent scene model is given,
 * maps the position through the parent's origin, world transform and world position. ApplyParams
 * then copies the results onto the effect. The parent's world values must be current before the
 * calculation runs.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Flash.Core;
using Evtero.Scene;

namespace Evtero.Scene
{
	public class MaskModel : IEffectModel, IModel
	{
		internal Vector2D position;

		internal Vector2D origin;

		internal Size size;

		internal Vector2D scale;

		internal Vector2D skew;

		internal Rectangle sourceFrame;

		internal Texture2D maskTexture;

		/// <summary>
		/// Only CalculateWorldParams writes worldPosition and worldTransform.
		/// </summary>
		internal Vector2D worldPosition;

		internal Matrix2D worldTransform;

		public bool Dirty;

		public Texture2D MaskTexture
		{
			get
			{
				return maskTexture;
			}
			set
			{
				maskTexture = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IMask))]
		public Vector2D Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IMask))]
		public Vector2D Origin
		{
			get
			{
				return origin;
			}
			set
			{
				origin = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IMask))]
		public Size Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IMask))]
		public Vector2D Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
				Dirty = true;
			}
		}

		/// <summary>
		/// Angle is a view over skew. Setting it writes both skew components, and reading it
		/// returns 0 when they differ: a skew of (30, 30) reads as 30, but (30, 10) reads as 0.
		/// </summary>
		[InterfaceType(typeof(IMask))]
		public float Angle
		{
			get
			{
				if (skew.X != skew.Y)
				{
					return 0f;
				}
				return skew.X;
			}
			set
			{
				skew.X = value;
				skew.Y = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IMask))]
		public Vector2D Skew
		{
			get
			{
				return skew;
			}
			set
			{
				skew = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IMask))]
		public Rectangle SourceFrame
		{
			get
			{
				return sourceFrame;
			}
			set
			{
				sourceFrame = value;
				Dirty = true;
			}
		}

		[InterfaceType(typeof(IMask))]
		public bool Invert
		{
			get;
			set;
		}

		public Vector2D WorldPosition
		{
			get
			{
				return worldPosition;
			}
		}

		public Matrix2D WorldTransform
		{
			get
			{
				return worldTransform;
			}
		}

		/// <summary>
		/// Scale starts at one so a new mask is not shrunk to zero. The other placement values keep
		/// their defaults.
		/// </summary>
		public MaskModel()
		{
			scale = Vector2D.One;
			Dirty = true;
		}

		public void ApplyParams(Effect effect)
		{
			IMask mask = effect as IMask;
			if (mask != null)
			{
				mask.Texture = maskTexture;
				mask.Position = worldPosition;
				// Origin, size and source frame pass through unchanged. Only position and
				// transform are in world space.
				mask.Origin = origin;
				mask.Size = size;
				mask.Transform = worldTransform;
				mask.SourceFrame = sourceFrame;
				mask.Invert = Invert;
			}
		}

        public void CalculateWorldParams(SceneObjectModel parentModel)
		{
			// Skew is stored in degrees and converted to radians here. The scale is then applied
			// on top of the skew matrix.
			Matrix2D.CreateSkew(MathHelper.ToRadians(skew.X), MathHelper.ToRadians(skew.Y), out worldTransform);
			Matrix2D.Scale(ref worldTransform, ref scale);
			if (parentModel != null)
			{
				// Only the General bit of the parent's dirty flags marks the mask dirty.
				Dirty |= (parentModel.Dirty & SceneObjectModel.DirtyFlags.General) != 0;
				// The position is taken relative to the parent's origin, mapped through the
				// parent's world transform, then offset by the parent's world position. Example:
				// position (10, 0), parent origin (5, 0), identity transform and parent world
				// position (100, 50) give (105, 50).
				Vector2D.Subtract(ref position, ref parentModel.origin, out worldPosition);
				Matrix2D source = parentModel.worldTransform;
				Matrix2D.Multiply(ref source, ref worldPosition, out worldPosition);
				Vector2D.Add(ref worldPosition, ref parentModel.worldPosition, out worldPosition);
				// The local matrix is combined with the parent's world transform, so the mask
				// inherits the parent's rotation, scale and skew.
				Matrix2D.Multiply(ref source, ref worldTransform, out worldTransform);
			}
			else
			{
				// With no parent, worldTransform keeps only the local skew and scale.
				worldPosition = position;
			}
		}
	}
}
