/*
 * Vertex-coloring effect: Begin binds a default program whose defines combine the texture in slot
 * 0 with a color mode taken from TextureFunction, and End unbinds it.
 */
using System;

namespace Evtero.Graphics.Effects
{
    public class VertexColor : Effect
    {
        public TextureFunction TextureFunction { get; set; }

        public VertexColor(RenderSupport renderSupport)
            : base(renderSupport, new Type[0])
        {
            TextureFunction = TextureFunction.Modulate;
        }

        public override void Begin()
        {
            ProgramDefines defines = AbstractProgram.GetTextureDefines(Device.Textures[0]) | ProgramDefines.Coloring;
            // Modulate and Combine share one define, and a value that is not listed adds no color
            // define.
            switch (TextureFunction)
            {
                case TextureFunction.Add:
                    defines |= ProgramDefines.ColorAdd;
                    break;
                case TextureFunction.Modulate:
                case TextureFunction.Combine:
                    defines |= ProgramDefines.ColorModulate;
                    break;
                case TextureFunction.Blend:
                    defines |= ProgramDefines.ColorBlend;
                    break;
                case TextureFunction.Replace:
                    defines |= ProgramDefines.ColorReplace;
                    break;
            }
            // The combined defines are passed to GetProgram as one number.
            Device.Program = GetProgram<IDefaultProgram>((ulong)defines);
        }

        public override void End()
        {
            Device.Program = null;
        }

        /// <summary>
        /// Two VertexColor effects are equal when their TextureFunction matches; null or any other
        /// effect type is unequal.
        /// </summary>
        public override bool Equals(Effect other)
        {
            var vertexColor = other as VertexColor;
            return vertexColor != null && vertexColor.TextureFunction == TextureFunction;
        }
    }
}
