/*
 * Four shader programs for single image adjustments, each built from the default vertex shader and
 * the image-adjust fragment shader. Each appends its own #define after the defines of its
 * OpenGL20DefaultProgram base, so the shared fragment source compiles a different adjustment per
 * class. Each looks up its extra uniform locations before letting the base look up the rest. Each
 * exposes a write-only property that uploads values through GL.Uniform calls. GL uniform calls act
 * on the program currently in use, so the program must be bound before any of these properties is
 * set.
 */
using OpenTK.Graphics.ES20;
using System;
using System.Text;
using Evtero.Graphics;

namespace Evtero.Internal.OpenGL
{
  internal class BrightnessProgram : OpenGL20DefaultProgram, IBrightnessProgram
  {
    private Int32 _brLocation;

    public BrightnessProgram(OpenGL20GraphicsDevice device)
      : base(device, GLSLSources.DefaultShader.VertexShader, GLSLSources.ImageAdjustShader.FragmentShader)
    {
    }

    protected override void InitializeUniformLocations()
    {
      // Runs while GLShaderProgram.Initialize has this program in use; the base lookup that
      // follows also fetches "br" into its own field for SetParams.
      _brLocation = GLHelper20.GetUniformLocation(Id, "br");
      base.InitializeUniformLocations();
    }
    protected override void DefinesToSource(ulong defines, StringBuilder sb)
    {
      // Base output comes first, so the flags the caller chose still appear; the whole text is
      // prepended to both shader sources.
      base.DefinesToSource(defines, sb);
      sb.AppendLine("#define BRIGHTNESS");
    }

    public float Brightness
    {
      // The single value is copied into all three components of the br uniform.
      set { GL.Uniform3(_brLocation, value, value, value); }
    }
  }
  internal class ContrastProgram : OpenGL20DefaultProgram, IContrastProgram
  {
    private Int32 _ctrLocation;
    private Int32 _middleLocation;

    public ContrastProgram(OpenGL20GraphicsDevice device)
      : base(device, GLSLSources.DefaultShader.VertexShader, GLSLSources.ImageAdjustShader.FragmentShader)
    {
    }

    protected override void InitializeUniformLocations()
    {
      _ctrLocation = GLHelper20.GetUniformLocation(Id, "ctr");
      _middleLocation = GLHelper20.GetUniformLocation(Id, "middle");
      base.InitializeUniformLocations();
    }
    protected override void DefinesToSource(ulong defines, StringBuilder sb)
    {
      base.DefinesToSource(defines, sb);
      sb.AppendLine("#define CONTRAST");
    }

    public float Contrast
    {
      set
      {
        // The middle point is derived from the same contrast value and uploaded alongside it.
        var middle = Evtero.Graphics.RenderFilters.Contrast.FlashMiddlePoint(value);
        GL.Uniform3(_middleLocation, middle, middle, middle);
        GL.Uniform1(_ctrLocation, value);
      }
    }
  }
  internal class HueProgram : OpenGL20DefaultProgram, IHueProgram
  {
    private Int32 _mtxLocation;
    /// <summary>
    /// Scratch 3x3 matrix, reused on every Hue set so no array is allocated per call.
    /// </summary>
    private readonly float[] _matrix = new float[9];

    public HueProgram(OpenGL20GraphicsDevice device)
      : base(device, GLSLSources.DefaultShader.VertexShader, GLSLSources.ImageAdjustShader.FragmentShader)
    {
    }

    protected override void InitializeUniformLocations()
    {
      _mtxLocation = GLHelper20.GetUniformLocation(Id, "hue");
      base.InitializeUniformLocations();
    }
    protected override void DefinesToSource(ulong defines, StringBuilder sb)
    {
      base.DefinesToSource(defines, sb);
      sb.AppendLine("#define HUE");
    }

    public float Hue
    {
      set
      {
        // The third argument is fixed at 1 here, while OpenGL20DefaultProgram.SetParams passes the
        // caller's saturation in that position.
        Evtero.Graphics.RenderFilters.Hue.CreateHueTransformFlashColorSpace(_matrix, value, 1);
        GL.UniformMatrix3(_mtxLocation, 1, false, _matrix);
      }
    }
  }
  internal class SaturationProgram : OpenGL20DefaultProgram, ISaturationProgram
  {
    private Int32 _yconvLocation;
    private Int32 _satLocation;

    public SaturationProgram(OpenGL20GraphicsDevice device)
      : base(device, GLSLSources.DefaultShader.VertexShader, GLSLSources.ImageAdjustShader.FragmentShader)
    {
    }

    public float Saturation
    {
      set
      {
        // The weights scale with 1 - value: at 0 they are 0.299, 0.587 and 0.114, which sum to 1;
        // at 0.5 they halve to 0.1495, 0.2935 and 0.057; at 1 they are all zero.
        var r = 0.299f * (1.0f - value);
        var g = 0.587f * (1.0f - value);
        var b = 0.114f * (1.0f - value);

        GL.Uniform1(_satLocation, value);
        GL.Uniform3(_yconvLocation, r, g, b);
      }
    }

    protected override void InitializeUniformLocations()
    {
      _yconvLocation = GLHelper20.GetUniformLocation(Id, "yconv");
      _satLocation = GLHelper20.GetUniformLocation(Id, "sat");
      base.InitializeUniformLocations();
    }
    protected override void DefinesToSource(ulong defines, StringBuilder sb)
    {
      base.DefinesToSource(defines, sb);
      sb.AppendLine("#define SATURATION");
    }
  }
}
