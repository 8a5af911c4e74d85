/*
 * Holds a scene object's local placement (position, origin, size, scale, skew, color and
 * alignment) and derives world-space values from a parent model. Each public setter ORs a bit into
 * Dirty. CalculateWorldParams reads those bits, plus the parent's, and rebuilds only the parts
 * that changed: the local matrix, the world color, and the aligned world position and world
 * transform. This class never clears Dirty; the caller does it afterwards, as
 * TextureSceneObject.Update does. The bits are therefore still set while any model that uses this
 * one as its parent is calculated.
 */
namespace Evtero.Scene
{
    public class SceneObjectModel : IModel
    {
        /// <summary>
        /// Local position; CalculateWorldParams replaces its X or Y with an aligned value when the
        /// matching alignment is Left, Right or Center, or Top, Bottom or Center.
        /// </summary>
        internal Vector2D position;
        internal Vector2D origin;
        internal Size size;
        internal Vector2D scale;
        internal Vector2D skew;
        internal Color color;
        internal Rectangle boundingRect;


        /// <summary>
        /// Local matrix built from skew (in degrees) and scale; it and the world fields below are
        /// written only by CalculateWorldParams and exposed through read-only properties.
        /// </summary>
        internal Matrix2D transform;
        internal Matrix2D worldTransform;
        internal Vector2D worldPosition;
        internal Color worldColor;

        

        internal Graphics.HAlignment hPositionAlignment;
        internal Graphics.VAlignment vPositionAlignment;

        /// <summary>
        /// Bit set of DirtyFlags values; setters only ever add bits here.
        /// </summary>
        public byte Dirty;

        /// <summary>
        /// Values combine with |; All is 1|2|4|8 = 15.
        /// </summary>
        public static class DirtyFlags
        {
            public static byte None = 0;
            public static byte General = 1;
            public static byte Transform = 2;
            public static byte Color = 4;
            public static byte Size = 8;
            public static byte All = (byte)(General | Transform | Color | Size);
        }

        /// <summary>
        /// Starts white, at unit scale, with every dirty bit set, so the first CalculateWorldParams
        /// builds the matrix, color and position.
        /// </summary>
        public SceneObjectModel()
        {
            color = Evtero.Color.White;
            scale = Vector2D.One;
            Dirty = DirtyFlags.All;
        }

        public Vector2D Position
        {
            get { return position; }
            set { position = value; Dirty |= DirtyFlags.General; }
        }
        public Vector2D Origin
        {
            get { return origin; }
            set { origin = value; Dirty |= DirtyFlags.General; }
        }
        public Size Size
        {
            get { return size; }
            set { size = value; Dirty |= DirtyFlags.Size; }
        }

        /// <summary>
        /// Setting BoundingRect does not touch Dirty, and CalculateWorldParams does not read it.
        /// </summary>
        public Rectangle BoundingRect
        {
            get { return boundingRect; }
            set { boundingRect = value; }
        }

        public Vector2D Scale
        {
            get { return scale; }
            set { scale = value; Dirty |= DirtyFlags.Transform; }
        }
        [InterfaceType(typeof(Graphics.IColorModulation))]
        public Color Color
        {
            get { return color; }
            set { color = value; Dirty |= DirtyFlags.Color; }
        }
        /// <summary>
        /// Angle is a uniform skew: setting it writes the same degrees to both axes, and the getter
        /// returns that value only while both axes are equal. For example, skew (30,30) gives 30,
        /// but (30,10) gives 0.
        /// </summary>
        public float Angle
        {
            get
            {
                if (skew.X == skew.Y)
                    return skew.X;
                return 0;
            }
            set { skew.X = value; skew.Y = value; Dirty |= DirtyFlags.Transform; }
        }
        public Vector2D Skew
        {
            get { return skew; }
            set { skew = value; Dirty |= DirtyFlags.Transform; }
        }

        public Graphics.HAlignment HPositionAlignment
        {
            get { return hPositionAlignment; }
            set { hPositionAlignment = value; Dirty |= DirtyFlags.General; }
        }
        public Graphics.VAlignment VPositionAlignment
        {
            get { return vPositionAlignment; }
            set { vPositionAlignment = value; Dirty |= DirtyFlags.General; }
        }

        public Matrix2D Transform { get { return transform; } }
        public Matrix2D WorldTransform { get { return worldTransform; } }
        public Vector2D WorldPosition { get { return worldPosition; } }
        public Color WorldColor { get { return worldColor; } }

        public void CalculateWorldParams(SceneObjectModel parentModel)
        {
            // A transform change rebuilds the local matrix and also marks General, so the world
            // position and world transform below are recomputed from it.
            if ((Dirty & DirtyFlags.Transform) != DirtyFlags.None)
            {
                Matrix2D.CreateSkew(MathHelper.ToRadians(skew.X), MathHelper.ToRadians(skew.Y), out transform);
                Matrix2D.Scale(ref transform, ref scale);
                Dirty |= DirtyFlags.General;
            }

            // With a parent, world values are only rewritten for the dirty groups; other groups
            // keep what the previous call produced.
            if (parentModel != null)
            {
                // Inheriting the parent's bits makes a change in the parent's color, size or
                // placement reach this model even when its own values did not change.
                Dirty |= parentModel.Dirty;

                if ((Dirty & DirtyFlags.Color) != DirtyFlags.None)
                {
                    // World color is this color times the parent's world color, so the parent must
                    // be calculated first.
                    Evtero.Color.Multiply(ref color, ref parentModel.worldColor, out worldColor);
                }

                // Alignment uses both this size and the parent's size, so a Size change also
                // recomputes the position.
                if ((Dirty & (DirtyFlags.General | DirtyFlags.Size)) != DirtyFlags.None)
                {
                    Vector2D tempPos = position;

                    // Alignment replaces the local coordinate with an offset inside the parent's
                    // size; any other value, such as None, keeps the position's own coordinate.
                    // For example, with parent width 200 and own width 50, Left gives 0, Right
                    // gives 150 and Center gives 75.
                    switch (hPositionAlignment)
                    {
                        case Graphics.HAlignment.Left:
                            tempPos.X = 0;
                            break;
                        case Graphics.HAlignment.Right:
                            tempPos.X = parentModel.size.Width - size.Width;
                            break;
                        case Graphics.HAlignment.Center:
                            tempPos.X = (parentModel.size.Width - size.Width) * 0.5f;
                            break;
                    }
                    switch (vPositionAlignment)
                    {
                        case Graphics.VAlignment.Top:
                            tempPos.Y = 0;
                            break;
                        case Graphics.VAlignment.Bottom:
                            tempPos.Y = parentModel.size.Height - size.Height;
                            break;
                        case Graphics.VAlignment.Center:
                            tempPos.Y = (parentModel.size.Height - size.Height) * 0.5f;
                            break;
                    }

                    // The aligned point is taken relative to the parent's origin, transformed by
                    // the parent's world matrix, then moved by the parent's world position.
                    Vector2D.Subtract(ref tempPos, ref parentModel.origin, out worldPosition);
                    Matrix2D.Multiply(ref parentModel.worldTransform, ref worldPosition, out worldPosition);
                    Vector2D.Add(ref worldPosition, ref parentModel.worldPosition, out worldPosition);

                    // The world matrix is the parent's world matrix times this local matrix, in
                    // that order.
                    Matrix2D.Multiply(ref parentModel.worldTransform, ref transform, out worldTransform);
                }
            }
            else
            {
                // A root model copies its local values unchanged on every call, whatever the dirty
                // bits.
                worldPosition = position;
                worldColor = color;
                worldTransform = transform;
            }
        }
    }
}
