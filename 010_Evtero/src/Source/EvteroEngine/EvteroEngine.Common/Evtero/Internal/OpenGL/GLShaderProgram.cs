/*
 * Base class for OpenGL ES 2.0 shader programs that owns the GL program object and rebuilds it
 * across device loss. The program is created when the device becomes ready, or when
 * Initialize(defines) is called on a normal device. Creation prepends the subclass defines to both
 * sources, binds attributes, links, then makes the program current so subclasses can look up
 * uniforms. Disposal or device loss deletes it, and it is later rebuilt with the stored defines.
 * At draw time it skips redundant uploads by remembering the last projection and, in a static
 * cache, the last attribute pointer per location; InitializeCache must run before ProcessVertices.
 */
using System;
using System.Text;
using Evtero.Graphics;
using Evtero.Internal.Graphics;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL
{
  internal abstract class GLShaderProgram : AbstractProgram
  {
    /// <summary>
    /// Attribute locations index the cache directly, so every location a subclass returns must be
    /// below 8.
    /// </summary>
    private const Int32 InputElementCacheSize = 8;
    /// <summary>
    /// Static because vertex attribute pointers belong to the GL context, not to a program, so
    /// switching programs does not invalidate them.
    /// </summary>
    private static InputElement[] _elementCache;

    private Single      _proj1;
    private Single      _proj2;
    private Single      _proj3;
    private Single      _proj4;

    private readonly String _vertexShader;
    private readonly String _fragmentShader;
    private ulong _defines; // shader defines
    private Int32 _projectionLocation;

    /// <summary>
    /// -1 means no GL program exists; OnDeviceReady, OnDeviceLost and Dispose test for it.
    /// </summary>
    internal Int32 Id;

    protected abstract void DefinesToSource(ulong defines, StringBuilder sb);

    protected abstract void InitializeAttributeLocations();

    protected abstract void InitializeUniformLocations();

    protected abstract Int32 ProjectionLocation();

    protected abstract Int32 VertexElementLocation(VertexElement ve);

    public static void InitializeCache()
    {
      _elementCache = new InputElement[InputElementCacheSize];
    }

    protected GLShaderProgram(OpenGL20GraphicsDevice device, String vertexShader, String fragmentShader) : base(device)
    {
      Id = -1;
      _vertexShader = vertexShader;
      _fragmentShader = fragmentShader;
    }

    protected override void OnDeviceReady()
    {
      if (Id == -1)
        Initialize();
    }
    protected override void OnDeviceLost()
    {
      if (Id != -1)
        DeInitialize();
    }

    /// <summary>
    /// The defines are stored even when the device is not ready, so a later OnDeviceReady builds
    /// with them; if a program already exists, nothing is rebuilt.
    /// </summary>
    public void Initialize(ulong defines)
    {
      this._defines = defines;
      if ((GraphicsDevice.Status == GraphicsDeviceStatus.Normal) && Id == -1)
      {
        Initialize();
      }
    }
    protected virtual void Initialize()
    {
      // A fresh program has no projection uploaded, so the cached values are cleared.
      _proj1 = _proj2 = _proj3 = _proj4 = 0;

      Id = GL.CreateProgram();
      if (Id <= 0)
        throw new Exception("Could not create shader program: " + Id);

      #region Compiling

      var sb = new StringBuilder();
      DefinesToSource(_defines, sb);
      // The define text is kept because the builder is cleared and reused for the fragment source.
      var defines = sb.ToString();

      sb.Append(_vertexShader);
      using (var vertex = new VertexShader(sb.ToString()))
      {
        sb.Clear();
        sb.Append(defines);
        sb.Append(_fragmentShader);
        using (var fragment = new FragmentShader(sb.ToString()))
        {
          GL.AttachShader(Id, vertex.Id);
          GL.AttachShader(Id, fragment.Id);

          // Attribute bindings must be made before GL.LinkProgram, because GL applies them only
          // when linking.
          InitializeAttributeLocations();
          GL.LinkProgram(Id);
        }
      }
      int logLength;
      GL.GetProgram(Id, All.InfoLogLength, out logLength);
      var info = new StringBuilder(logLength);
      // The length includes the terminating null, so 1 or less means an empty log.
      if (logLength > 1)
        GL.GetProgramInfoLog(Id, logLength, out logLength, info);
      int linked;
      GL.GetProgram(Id, All.LinkStatus, out linked);
      if (linked == 0)
        throw new Exception("Program linking failed: " + info);

      #endregion

      #region Uniforms

      // Made current first because the uniform setters in subclasses act on the program in use.
      GL.UseProgram(Id);
      InitializeUniformLocations();
      _projectionLocation = ProjectionLocation();

      #endregion
    }
    protected virtual void DeInitialize()
    {
      GL.DeleteProgram(Id);
      Id = -1;
    }

    protected override void Dispose(Boolean disposing)
    {
      if (!IsDisposed)
      {
        if (disposing && Id != -1)
          DeInitialize();
      }

      base.Dispose(disposing);
    }

    public void ProcessCoordinateSystem(float[] projection)
    {
      if (projection.Length != 4)
        throw new ArgumentException("Unexpected projection vector length " + projection.Length);

      // Uploads only when a component changed: passing the same four values twice makes the second
      // call a no-op.
      if (_proj1 != projection[0] || _proj2 != projection[1] ||
          _proj3 != projection[2] || _proj4 != projection[3])
      {
        GL.Uniform4(_projectionLocation, projection[0], projection[1], projection[2], projection[3]);
        _proj1 = projection[0];
        _proj2 = projection[1];
        _proj3 = projection[2];
        _proj4 = projection[3];
      }
    }
    public void ProcessVertices(VertexDescription description, IntPtr data)
    {
      var elements = description.Elements;
      var stride = description.Stride;

      for (Int32 i = 0; i < elements.Length; i++)
      {
        var element = elements[i];
        var location = VertexElementLocation(element);
        if (location == -1)
          continue;

        var address = IntPtr.Add(data, element.Offset);
        var f = element.Format;

        var cached = _elementCache[location];
        // The pointer is reissued only when address, stride or format differ from the last call
        // for this location, so the same buffer and layout on the next draw costs no GL calls.
        if ((cached.Address != address) || (cached.Stride != description.Stride) || (cached.Format != element.Format))
        {
          _elementCache[location] = new InputElement(f, stride, address);

          switch (f)
          {
            case VertexFormat.Vector2D:
              GL.VertexAttribPointer(location, 2, All.Float, false, stride, address);
              break;
            case VertexFormat.Color:
              // Color is four bytes normalized to 0..1, so 255 reads as 1.0; ColorF is four floats
              // and Vector2D two.
              GL.VertexAttribPointer(location, 4, All.UnsignedByte, true, stride, address);
              break;
            case VertexFormat.ColorF:
              GL.VertexAttribPointer(location, 4, All.Float, false, stride, address);
              break;
          }

          GL.EnableVertexAttribArray(location);
        }
      }
    }
  }
}
