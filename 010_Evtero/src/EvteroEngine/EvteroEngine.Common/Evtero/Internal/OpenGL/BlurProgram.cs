/*
 * Shader program for the blur pass, built from the dedicated blur vertex and fragment sources.
 * Position and texture coordinates are bound to attribute slots 0 and 1 before linking. Blur flags
 * become R1 to R7, PREMULTALPHA and REPLACE defines, and the sampler is tied to texture unit 0.
 * Callers then set blur size, tint and strength through write-only properties while the program is
 * in use.
 */
using System;
using System.Text;
using Evtero.Graphics;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL
{
  internal class BlurProgram : GLShaderProgram, IBlurProgram
  {
    private int _cm;
    private int _va;

    private int _lblurSize;
    private int _lcolor;
    private int _lblurStrength;
    private Int32 _tex;
    private int _tc;

    public BlurProgram(OpenGL20GraphicsDevice device)
      : base(device, GLSLSources.Blur.VertexShader, GLSLSources.Blur.FragmentShader)
    {
    }
    protected override void InitializeAttributeLocations()
    {
      // Bound by name before GLShaderProgram links the program, since GL applies attribute
      // bindings only at link time.
      _va = 0;
      _tc = 1;
      GL.BindAttribLocation(Id, _va, "av_Pos");
      GL.BindAttribLocation(Id, _tc, "av_TexCoord");
    }
    protected override Int32 VertexElementLocation(VertexElement ve)
    {
      switch (ve.Usage)
      {
        case VertexUsage.Position:
          return _va;
        case VertexUsage.TextureCoordinate:
          return _tc;
        default:
          // -1 tells ProcessVertices to skip the element, so vertex colors are never fed to this
          // shader.
          return -1;
      }
    }
    protected override Int32 ProjectionLocation()
    {
      return _cm;
    }
    protected override void InitializeUniformLocations()
    {
      _cm = GLHelper20.GetUniformLocation(Id, "uv_Projection");
      _tex = GLHelper20.GetUniformLocation(Id, "us_0");
      _lblurSize = GLHelper20.GetUniformLocation(Id, "v_size");
      _lcolor = GLHelper20.GetUniformLocation(Id, "incolor");
      _lblurStrength = GLHelper20.GetUniformLocation(Id, "uf_blurStrength");

      // Works only because Initialize calls GL.UseProgram before this method runs.
      GL.Uniform1(_tex, 0);
    }

    protected override void DefinesToSource(ulong def, StringBuilder sb)
    {
      var defines = (BlurProgramDefines)def;

      if ((defines & BlurProgramDefines.PremultAlpha) != 0) sb.AppendLine("#define PREMULTALPHA");

      if ((defines & BlurProgramDefines.Radius1) != 0) sb.AppendLine("#define R1");
      if ((defines & BlurProgramDefines.Radius2) != 0) sb.AppendLine("#define R2");
      if ((defines & BlurProgramDefines.Radius3) != 0) sb.AppendLine("#define R3");
      if ((defines & BlurProgramDefines.Radius4) != 0) sb.AppendLine("#define R4");
      if ((defines & BlurProgramDefines.Radius5) != 0) sb.AppendLine("#define R5");
      if ((defines & BlurProgramDefines.Radius6) != 0) sb.AppendLine("#define R6");
      if ((defines & BlurProgramDefines.Radius7) != 0) sb.AppendLine("#define R7");

      if ((defines & BlurProgramDefines.Replace) != 0) sb.AppendLine("#define REPLACE");
    }

    public Vector2D BlurSize
    {
      set
      {
        GL.Uniform2(_lblurSize, value.X, value.Y);
      }
    }
    public BlurColorParameters ColorParameters
    {
      set
      {
        // Byte channels are scaled to 0..1, so 255 becomes 1.0 and 128 about 0.502; the color's
        // alpha is not sent.
        GL.Uniform3(_lcolor, value.Color.R * (1f / 255f), value.Color.G * (1f / 255f), value.Color.B * (1f / 255f));
        GL.Uniform1(_lblurStrength, value.AlphaMultiplier);
      }
    }
  }
}
