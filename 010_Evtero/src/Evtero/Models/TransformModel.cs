/*
 * Local 2D transform and color of a node, combined with a parent's world values into a world
 * transform and color. The world result is a rotation-and-scale matrix plus a world position and
 * origin; TransformVector and InvertTransformVector map points between local and world space with
 * it. The no-argument CalculateWorldParams walks up through the owner's parent models first, so a
 * call recomputes the whole ancestor chain.
 */
using System;

namespace Evtero.Models
{
    public class TransformModel : AbstractModel
    {
        private Vector2D _scale = Vector2D.One;
        private Color _color = Color.White;

        public TransformModel()
        {
            // Starts with an identity transform at the zero point and white color, so
            // TransformVector works before any calculation.
            _worldTransform = new Transformation(Vector2D.Zero, Matrix2D.Identity);
            WorldColor = Color.White;
        }

        public Vector2D Position { get; set; }

        public float PositionX
        {
            get { return Position.X; }
            set { Position = new Vector2D(value, Position.Y); }
        }

        public float PositionY
        {
            get { return Position.Y; }
            set { Position = new Vector2D(Position.X, value); }
        }

        public Vector2D Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }

        public float ScaleX
        {
            get { return _scale.X; }
            set { _scale = new Vector2D(value, _scale.Y); }
        }

        public float ScaleY
        {
            get { return _scale.Y; }
            set { _scale = new Vector2D(_scale.X, value); }
        }

        public Vector2D Origin { get; set; }

        public float Angle { get; set; }

        public float AngleInRadians
        {
            // Angle is stored in degrees; 90 gives about 1.5708 radians.
            get { return (float)(Angle * Math.PI / 180.0); }
            set { Angle = (float)(value * 180.0 / Math.PI); }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public byte ColorA
        {
            get { return _color.A; }
            // Replaces only alpha and keeps the red, green and blue channels.
            set { _color = new Color(_color.R, _color.G, _color.B, value); }
        }

        private Transformation _worldTransform;

        /// <summary>
        /// Returns a reference to the field, so writes through it change the stored transform
        /// without a copy.
        /// </summary>
        public ref Transformation WorldTransform
        {
            get { return ref _worldTransform; }
        }

        public Color WorldColor { get; private set; }

        internal global::Evtero.Scene.V3.AbstractNode Owner { get; set; }

        public void CalculateWorldParams()
        {
            var parent = Owner?.Parent?.TransformModel;
            // Recursing before the own calculation ensures each ancestor's world values are
            // current; cost grows with tree depth.
            parent?.CalculateWorldParams();
            CalculateWorldParams(parent);
        }

        public void CalculateWorldParams(TransformModel parent)
        {
            var local = Matrix2D.CreateRotation(AngleInRadians);
            // The scale is applied to the rotation matrix in place before it is combined with the
            // parent.
            Matrix2D.Scale(ref local, ref _scale);
            if (parent == null)
            {
                // A root uses its local position, origin and color unchanged as world values.
                _worldTransform = new Transformation(Position, Origin, local);
                WorldColor = _color;
                return;
            }
            // The position goes through the parent's full mapping, while the matrix is the
            // parent's world matrix times the local one.
            _worldTransform = new Transformation(parent.TransformVector(Position), Origin, Matrix2D.Multiply(parent.WorldTransform.Transform, local));
            WorldColor = Color.Multiply(_color, parent.WorldColor);
        }

        internal void SetWorldParams(Vector2D position, Matrix2D transform, Color color)
        {
            // The two-argument Transformation constructor sets the world origin to zero here.
            WorldTransform = new Transformation(position, transform);
            WorldColor = color;
        }

        public Vector2D TransformVector(Vector2D local)
        {
            var world = WorldTransform;
            // Uses this model's Origin property; with origin (2, 0), world position (10, 0) and an
            // identity matrix, local (5, 0) maps to (13, 0).
            return world.Position + Matrix2D.Multiply(world.Transform, local - Origin);
        }

        public Vector2D TransformVector(ref Vector2D local)
        {
            return TransformVector(local);
        }

        public Vector2D InvertTransformVector(Vector2D world)
        {
            var transform = WorldTransform;
            // Undoes TransformVector, so world (13, 0) maps back to (5, 0) in that example; it
            // relies on the world matrix being invertible.
            return Matrix2D.Multiply(Matrix2D.Invert(transform.Transform), world - transform.Position) + Origin;
        }

        public Vector2D InvertTransformVector(ref Vector2D world)
        {
            return InvertTransformVector(world);
        }
    }
}
