/*
 * Value pair of line text and color; Equals compares Text by null-safe ordinal string equality and
 * Color with its own Equals.
 */
using System;
using Evtero;

namespace SYDENOR.Common.DebugInfo
{
    public struct LineWithColor : IEquatable<LineWithColor>
    {
        public string Text;
        public Color Color;

        public LineWithColor(string text, Color color) : this()
        {
            Text = text;
            Color = color;
        }

        public bool Equals(LineWithColor other)
        {
            return string.Equals(Text, other.Text) && Color.Equals(other.Color);
        }
    }
}
