/*
 * General-purpose shader program whose behavior is chosen by ProgramDefines flags, each turned
 * into a #define that is prepended to both shader sources. It binds position, texture coordinate
 * and color attributes to slots 0, 1 and 2. Once the program is linked and in use, it finds all
 * its uniforms and assigns each sampler a fixed texture unit. Write-only properties and SetParams
 * then upload the color offset, mask placement, texture fix and a combined
 * brightness/contrast/saturation/hue transform. The adjustment programs derive from it, passing
 * other shader sources to the first constructor and adding their own defines and uniforms.
 */
using System;
using System.Text;
using Evtero.Graphics;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL
{
  internal class OpenGL20DefaultProgram : GLShaderProgram, IDefaultProgram
  {
    #region Fields

    private Int32 _cm;
    private Int32 _va;
    private Int32 _tex;
    private Int32 _tex2;
    private Int32 _tex3;
    private Int32 _tex4;
    private Int32 _tc;
    private Int32 _vcolors;

    private Int32 _clrOffLocation;
    private Int32 _brLocation;
    private Int32 _mtxLocation;
    /// <summary>
    /// Scratch 3x3 matrix filled by SetParams and reused, so no array is allocated per call.
    /// </summary>
    private readonly float[] _matrix = new float[9];

    private Int32 _m;
    private Int32 _mp;
    private Int32 _mo;
    private Int32 _mm;
    /// <summary>
    /// Scratch 2x2 mask matrix in the element order GL expects.
    /// </summary>
    private readonly float[] _maskMatrix = new float[4];
    private Int32 _mtexc;
    private Int32 _mtexcs;


    private Int32 _u;
    private Int32 _v;
    private Int32 _tf;
    private Int32 _a;

    #endregion

    public OpenGL20DefaultProgram(OpenGL20GraphicsDevice device, String vertexShader, String fragmentShader)
      : base(device, vertexShader, fragmentShader)
    {
    }
    /// <summary>
    /// Uses the default vertex and fragment sources.
    /// </summary>
    public OpenGL20DefaultProgram(OpenGL20GraphicsDevice device)
      : this(device, GLSLSources.DefaultShader.VertexShader, GLSLSources.DefaultShader.FragmentShader)
    {
    }

    protected override Int32 VertexElementLocation(VertexElement ve)
    {
      switch (ve.Usage)
      {
        case VertexUsage.Position:
          return _va;
        case VertexUsage.TextureCoordinate:
          return _tc;
        case VertexUsage.Color:
          return _vcolors;
        default:
          return 0;
      }
    }
    protected override Int32 ProjectionLocation()
    {
      return _cm;
    }
    protected override void DefinesToSource(ulong def, StringBuilder sb)
    {
      var defines = (ProgramDefines)def;

      // Each set flag adds one line, in a fixed order; with no flags the text is empty and the
      // sources compile unchanged.
      if ((defines & ProgramDefines.Coloring) != 0) sb.AppendLine("#define COLORING");
      if ((defines & ProgramDefines.Texturing) != 0) sb.AppendLine("#define TEXTURING");
      if ((defines & ProgramDefines.Texturing2) != 0) sb.AppendLine("#define TEXTURING2");
      if ((defines & ProgramDefines.Texturing3) != 0) sb.AppendLine("#define TEXTURING3");
      if ((defines & ProgramDefines.Texturing4) != 0) sb.AppendLine("#define TEXTURING4");
      if ((defines & ProgramDefines.AlphaTexture) != 0) sb.AppendLine("#define ALPHATEXTURE");
      if ((defines & ProgramDefines.ColorModulate) != 0) sb.AppendLine("#define MODULATE");
      if ((defines & ProgramDefines.ColorAdd) != 0) sb.AppendLine("#define ADD");
      if ((defines & ProgramDefines.Color1Modulate) != 0) sb.AppendLine("#define MODULATE1");
      if ((defines & ProgramDefines.Color1Add) != 0) sb.AppendLine("#define ADD1");
      if ((defines & ProgramDefines.Color2Modulate) != 0) sb.AppendLine("#define MODULATE2");
      if ((defines & ProgramDefines.Color2Add) != 0) sb.AppendLine("#define ADD2");
      if ((defines & ProgramDefines.Color3Modulate) != 0) sb.AppendLine("#define MODULATE3");
      if ((defines & ProgramDefines.Color3Add) != 0) sb.AppendLine("#define ADD3");
      if ((defines & ProgramDefines.ColorBlend) != 0) sb.AppendLine("#define BLEND");
      if ((defines & ProgramDefines.ColorReplace) != 0) sb.AppendLine("#define REPLACE");
      if ((defines & ProgramDefines.ColorAdjust) != 0) sb.AppendLine("#define COLOR_ADJUST");
      if ((defines & ProgramDefines.Mask) != 0) sb.AppendLine("#define MASK");
      if ((defines & ProgramDefines.MaskInvert) != 0) sb.AppendLine("#define MASKINVERT");
      if ((defines & ProgramDefines.YuvTexturing) != 0) sb.AppendLine("#define YUVTEXTURING");
      if ((defines & ProgramDefines.YuvAlpha) != 0) sb.AppendLine("#define YUVALPHA");
      if ((defines & ProgramDefines.PremultAlpha) != 0) sb.AppendLine("#define PREMULTALPHA");
      if ((defines & ProgramDefines.ColorOffset) != 0) sb.AppendLine("#define COLOROFFSET");
    }
    protected override void InitializeAttributeLocations()
    {
      // Fixed slots are bound before linking, since GL reads attribute bindings only at link time;
      // these indices also key the shared vertex element cache, which holds 8 entries.
      _va = 0;
      _tc = 1;
      _vcolors = 2;
      GL.BindAttribLocation(Id, _va, "av_Pos");
      GL.BindAttribLocation(Id, _tc, "av_TexCoord");
      GL.BindAttribLocation(Id, _vcolors, "av_Color");
    }
    protected override void InitializeUniformLocations()
    {
      _cm = GLHelper20.GetUniformLocation(Id, "uv_Projection");
      _clrOffLocation = GLHelper20.GetUniformLocation(Id, "clrOffset");
      _tex = GLHelper20.GetUniformLocation(Id, "us_0");
      _tex2 = GLHelper20.GetUniformLocation(Id, "us_1");
      _tex3 = GLHelper20.GetUniformLocation(Id, "us_2");
      _tex4 = GLHelper20.GetUniformLocation(Id, "us_3");
      _brLocation = GLHelper20.GetUniformLocation(Id, "br");
      _mtxLocation = GLHelper20.GetUniformLocation(Id, "hue");
      _m = GLHelper20.GetUniformLocation(Id, "us_M");
      _mp = GLHelper20.GetUniformLocation(Id, "maskPosition");
      _mo = GLHelper20.GetUniformLocation(Id, "maskOrigin");
      _mm = GLHelper20.GetUniformLocation(Id, "maskMatrix");
      _mtexc = GLHelper20.GetUniformLocation(Id, "maskTexCoord");
      _mtexcs= GLHelper20.GetUniformLocation(Id, "maskTexCoordScale");
      _u = GLHelper20.GetUniformLocation(Id, "us_U");
      _v = GLHelper20.GetUniformLocation(Id, "us_V");
      _a = GLHelper20.GetUniformLocation(Id, "us_A");
      _tf = GLHelper20.GetUniformLocation(Id, "uf_texFix");
      // Sampler uniforms get fixed texture units: us_0 unit 0, mask us_M unit 1, us_U, us_V and
      // us_A units 2 to 4, and us_1 to us_3 units 5 to 7; textures must be bound to the matching
      // units.
      GL.Uniform1(_tex, 0);
      GL.Uniform1(_m, 1);
      GL.Uniform1(_u, 2);
      GL.Uniform1(_v, 3);
      GL.Uniform1(_a, 4);
      GL.Uniform1(_tex2, 5);
      GL.Uniform1(_tex3, 6);
      GL.Uniform1(_tex4, 7);
    }

    public ColorF Color
    {
      // Only red, green and blue reach clrOffset; the alpha of the ColorF is not sent.
      set { GL.Uniform3(_clrOffLocation, value.R, value.G, value.B); }
    }
    public MaskParameters MaskParameters
    {
      set
      {
        GL.Uniform2(_mp, value.MaskPosition.X, value.MaskPosition.Y);
        GL.Uniform2(_mo, value.MaskOrigin.X, value.MaskOrigin.Y);
        // With transpose false GL reads the array column-major, so the order A, C, B, D gives a
        // matrix whose first row is A, B and whose second row is C, D.
        _maskMatrix[0] = value.MaskMatrix.A;
        _maskMatrix[1] = value.MaskMatrix.C;
        _maskMatrix[2] = value.MaskMatrix.B;
        _maskMatrix[3] = value.MaskMatrix.D;
        GL.UniformMatrix2(_mm, 1, false, _maskMatrix);
        GL.Uniform2(_mtexc, value.MaskTexCoord.X, value.MaskTexCoord.Y);
        GL.Uniform2(_mtexcs, value.MaskTexCoordScale.X, value.MaskTexCoordScale.Y);
      }
    }

    /// <summary>
    /// Builds one color transform: the hue matrix, made with the given saturation, has all nine
    /// entries multiplied by contrast, and the offset br is the contrast middle point plus
    /// brightness times contrast. For example, contrast 2 and brightness 0.1 give br =
    /// FlashMiddlePoint(2) + 0.2.
    /// </summary>
    public void SetParams(float brightness, float contrast, float saturation, float hue)
    {
      Evtero.Graphics.RenderFilters.Hue.CreateHueTransformFlashColorSpace(_matrix, hue, saturation);
      _matrix[0] = contrast * _matrix[0];
      _matrix[1] = contrast * _matrix[1];
      _matrix[2] = contrast * _matrix[2];
      _matrix[3] = contrast * _matrix[3];
      _matrix[4] = contrast * _matrix[4];
      _matrix[5] = contrast * _matrix[5];
      _matrix[6] = contrast * _matrix[6];
      _matrix[7] = contrast * _matrix[7];
      _matrix[8] = contrast * _matrix[8];
      var br = Evtero.Graphics.RenderFilters.Contrast.FlashMiddlePoint(contrast) + brightness * contrast;
      GL.UniformMatrix3(_mtxLocation, 1, false, _matrix);
      GL.Uniform3(_brLocation, br, br, br);
    }
    public Vector2D TexFixVector
    {
      set
      {
        // Sent as-is to uf_texFix; like the other setters, the program must be in use.
        GL.Uniform2(_tf, value.X, value.Y);
      }
    }
  }
}
