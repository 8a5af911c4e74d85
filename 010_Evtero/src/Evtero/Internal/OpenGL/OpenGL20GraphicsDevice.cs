/*
 * Implements the engine's graphics device on OpenGL ES 2.0 through OpenTK. Factory methods turn
 * descriptions into GL-backed programs, states, textures and buffers, while properties such as
 * BlendState, Program, Textures and ViewPort only record choices. Nothing reaches GL until a draw
 * call runs ApplyState, which pushes viewport, blend, stencil, scissor, texture units, program and
 * projection in that order. Adapter events set Status and re-raise the device's own events, and
 * BeginFrame resets the per-frame counters in Info.
 */
using System;
using Evtero.Graphics;
using Evtero.Graphics.GL;
using Evtero.Internal.OpenGL.States;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL
{
	public sealed class OpenGL20GraphicsDevice : IGraphicsDevice
	{
		/// <summary>
		/// Number of texture and sampler slots; ApplyState scans every one of these units on each
		/// draw.
		/// </summary>
		private const int TextureUnits = 8;
		private const int ColorBufferBit = 0x4000;
		private const int DepthBufferBit = 0x0100;
		private const int StencilBufferBit = 0x0400;

		private readonly IGraphicsAdapter _adapter;
		private readonly IndexedItemCollection<Texture> _textures = new IndexedItemCollection<Texture>(TextureUnits);
		private readonly IndexedItemCollection<SamplerState> _samplerStates = new IndexedItemCollection<SamplerState>(TextureUnits);
		private readonly GraphicsDeviceInfo _info = new GraphicsDeviceInfo();
		private Rectangle _coordinateSystem;
		/// <summary>
		/// The last buffer passed to SetVertexBuffer, kept so that indexed draws can bind it again
		/// after a user-memory draw has bound buffer 0.
		/// </summary>
		private VertexBuffer _vertexBuffer;
		/// <summary>
		/// Holds one compiled default program for each distinct define combination; DefaultProgram
		/// fills it lazily.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<ulong, OpenGL20DefaultProgram> _defaultPrograms =
			new System.Collections.Generic.Dictionary<ulong, OpenGL20DefaultProgram>();

		/// <summary>
		/// Status starts from the adapter's state, and the coordinate system and viewport both
		/// start as the full screen. The three adapter subscriptions keep this device referenced
		/// until Dispose removes them.
		/// </summary>
		public OpenGL20GraphicsDevice(IGraphicsAdapter adapter)
		{
			_adapter = adapter;
			Status = adapter.Status == GraphicsAdapterStatus.Normal ? GraphicsDeviceStatus.Normal : GraphicsDeviceStatus.Lost;
			Capabilities = GraphicsDeviceCapabilities.NonPow2Textures;
			Size screen = adapter.ScreenSize;
			_coordinateSystem = new Rectangle(0, 0, screen.Width, screen.Height);
			ViewPort = _coordinateSystem;
			GLShaderProgram.InitializeCache();
			adapter.AdapterReady += Reset;
			adapter.AdapterLost += OnAdapterLost;
			adapter.BeginFrame += _info.Reset;
		}

		public event Action DeviceReady;
		public event Action DeviceLost;
		public event Action GraphicsContextualReady;
		public event Action GraphicsContextualLost;
		public event Action<Rectangle> CoordinateSystemChanged;

		public GraphicsDeviceStatus Status { get; private set; }

		public GraphicsDeviceCapabilities Capabilities { get; private set; }

		public IGraphicsAdapter GraphicsAdapter
		{
			get { return _adapter; }
		}

		public IProgram Program { get; set; }

		public BlendState BlendState { get; set; }

		public StencilState StencilState { get; set; }

		public RasterizerState RasterizerState { get; set; }

		public Rectangle ScissorRectangle { get; set; }

		public IndexBuffer Indices { get; set; }

		public Rectangle ViewPort { get; set; }

		public Rectangle CoordinateSystem
		{
			get { return _coordinateSystem; }
			// Raises CoordinateSystemChanged only when the rectangle actually changes, so
			// assigning the same value does nothing.
			set
			{
				if (_coordinateSystem != value)
				{
					_coordinateSystem = value;
					if (CoordinateSystemChanged != null)
						CoordinateSystemChanged(value);
				}
			}
		}

		public GraphicsDeviceInfo Info
		{
			get { return _info; }
		}

		public IndexedItemCollection<Texture> Textures
		{
			get { return _textures; }
		}

		public IndexedItemCollection<SamplerState> SamplerStates
		{
			get { return _samplerStates; }
		}

		/// <summary>
		/// Picks the concrete program from the requested interface type. A null type,
		/// IDefaultProgram or IProgram gives the default program, and any other type throws
		/// NotSupportedException. The program is initialized with the description's defines before
		/// it is returned.
		/// </summary>
		public AbstractProgram CreateProgram(ProgramDescription description)
		{
			GLShaderProgram program;
			Type type = description.Type;
			if (type == typeof(IBlurProgram))
				program = new BlurProgram(this);
			else if (type == typeof(IBrightnessProgram))
				program = new BrightnessProgram(this);
			else if (type == typeof(IContrastProgram))
				program = new ContrastProgram(this);
			else if (type == typeof(IHueProgram))
				program = new HueProgram(this);
			else if (type == typeof(ISaturationProgram))
				program = new SaturationProgram(this);
			else if (type == null || type == typeof(IDefaultProgram) || type == typeof(IProgram))
				program = new OpenGL20DefaultProgram(this);
			else
				throw new NotSupportedException("No OpenGL program for " + type);

			program.Initialize(description.Defines);
			return program;
		}

		/// <summary>
		/// Dispatches on the description's runtime type. Because the result is cast with as, asking
		/// for a T that does not match the created state returns null instead of throwing.
		/// </summary>
		public T CreateState<T>(IGraphicsResourceDescription description) where T : class
		{
			if (description is BlendDescription)
				return new OpenGLBlendState(this, (BlendDescription)description) as T;
			if (description is StencilDescription)
				return new OpenGLStencilState(this, (StencilDescription)description) as T;
			if (description is SamplerDescription)
				return new OpenGLSamplerState(this, (SamplerDescription)description) as T;
			if (description is RasterizerDescription)
				return new OpenGLRasterizerState(this, (RasterizerDescription)description) as T;
			throw new NotSupportedException("No OpenGL state for " + description);
		}

		public T CreateTexture<T>(SurfaceFormat format, int width, int height, bool premultipliedAlpha) where T : Texture
		{
			return new OpenGL20Texture2D(this, format, width, height, premultipliedAlpha) as T;
		}

		public T CreateRenderTarget<T>(int width, int height, bool premultiplied) where T : Texture
		{
			return CreateRenderTarget<T>(SurfaceFormat.Rgba8888, width, height, premultiplied);
		}

		public T CreateRenderTarget<T>(SurfaceFormat format, int width, int height, bool premultiplied) where T : Texture
		{
			return new OpenGL20RenderTarget2D(this, format, width, height, premultiplied) as T;
		}

		public IndexBuffer CreateIndexBuffer(IndexSize size, int indexCount, BufferUsage usage)
		{
			return new OpenGL20IndexBuffer(this, size, indexCount, usage);
		}

		public VertexBuffer CreateVertexBuffer(VertexDescription description, int vertexCount, BufferUsage usage)
		{
			return new OpenGL20VertexBuffer(this, description, vertexCount, usage);
		}

		/// <summary>
		/// A null or non-GL target binds the default framebuffer 0 and restores the stored
		/// ViewPort; a GL target sets the viewport to cover its whole size.
		/// </summary>
		public void SetRenderTarget(RenderTarget2D renderTarget)
		{
			var target = renderTarget as OpenGL20RenderTarget2D;
			GL.BindFramebuffer(All.Framebuffer, target == null ? 0 : target.FrameBufferId);
			Rectangle view = target == null ? ViewPort : new Rectangle(0, 0, target.Width, target.Height);
			GL.Viewport(view.X, view.Y, view.Width, view.Height);
		}

		/// <summary>
		/// Marks the device usable, then raises DeviceReady before GraphicsContextualReady;
		/// OnAdapterLost raises the matching events in the opposite order.
		/// </summary>
		public void Reset()
		{
			Status = GraphicsDeviceStatus.Normal;
			if (DeviceReady != null)
				DeviceReady();
			if (GraphicsContextualReady != null)
				GraphicsContextualReady();
		}

		private void OnAdapterLost()
		{
			Status = GraphicsDeviceStatus.Lost;
			if (GraphicsContextualLost != null)
				GraphicsContextualLost();
			if (DeviceLost != null)
				DeviceLost();
		}

		/// <summary>
		/// A null or non-GL buffer unbinds the array buffer by binding 0.
		/// </summary>
		public void SetVertexBuffer(VertexBuffer buffer)
		{
			_vertexBuffer = buffer;
			var glBuffer = buffer as OpenGL20VertexBuffer;
			GL.BindBuffer(All.ArrayBuffer, glBuffer == null ? 0 : glBuffer.VertexBufferId);
		}

		public void Clear(Color color)
		{
			Clear(ClearPlane.Color, color, 1f, 0);
		}

		/// <summary>
		/// Adds a GL bit only for each selected plane. Color bytes are scaled to 0..1, so 255
		/// becomes 1.0 and 128 becomes about 0.502.
		/// </summary>
		public void Clear(ClearPlane plane, Color color, float depth, int stencil)
		{
			int mask = 0;
			if ((plane & ClearPlane.Color) != 0)
			{
				GL.ClearColor(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
				mask |= ColorBufferBit;
			}
			if ((plane & ClearPlane.Depth) != 0)
				mask |= DepthBufferBit;
			if ((plane & ClearPlane.Stencil) != 0)
			{
				GL.ClearStencil(stencil);
				mask |= StencilBufferBit;
			}
			GL.Clear(mask);
		}

		/// <summary>
		/// Binding array buffer 0 makes GL read vertices straight from the vertexData pointer. The
		/// start offset is in bytes, so with a 20-byte stride, startVertex 3 begins 60 bytes in.
		/// </summary>
		public void DrawUserPrimitives(PrimitiveType primitiveType, VertexDescription description,
			IntPtr vertexData, int startVertex, int primitiveCount)
		{
			GL.BindBuffer(All.ArrayBuffer, 0);
			ApplyState(description, IntPtr.Add(vertexData, startVertex * description.Stride));
			GL.DrawArrays(All.Triangles, 0, primitiveCount);
			CountDraw(primitiveCount);
		}

		public void DrawIndexedPrimitives(PrimitiveType primitiveType, int startIndex, int primitiveCount)
		{
			// Throws unless SetVertexBuffer was called first. The buffer is bound again because a
			// user-memory draw may have unbound it, and IntPtr.Zero then means offset 0 inside
			// that buffer.
			if (_vertexBuffer == null)
				throw new InvalidOperationException("No vertex buffer set");

			SetVertexBuffer(_vertexBuffer);
			ApplyState(_vertexBuffer.Description, IntPtr.Zero);
			DrawIndexed(startIndex, primitiveCount);
		}

		public void DrawIndexedUserPrimitives(PrimitiveType primitiveType, VertexDescription description,
			IntPtr vertexData, int vertexCount, int startIndex, int primitiveCount)
		{
			// Vertices come from client memory, while indices still come from the Indices buffer.
			GL.BindBuffer(All.ArrayBuffer, 0);
			ApplyState(description, vertexData);
			DrawIndexed(startIndex, primitiveCount);
		}

		/// <summary>
		/// Requires Indices to be a GL index buffer. The start offset is in bytes, so 16-bit
		/// indices starting at 6 begin 12 bytes into the buffer.
		/// </summary>
		private void DrawIndexed(int startIndex, int primitiveCount)
		{
			var indices = Indices as OpenGL20IndexBuffer;
			if (indices == null)
				throw new InvalidOperationException("No index buffer set");

			GL.BindBuffer(All.ElementArrayBuffer, indices.IndexBufferId);
			GL.DrawElements(All.Triangles, primitiveCount, indices.ElementType, (IntPtr)(startIndex * indices.ElementSize));
			CountDraw(primitiveCount);
		}

		/// <summary>
		/// Adds to Info, which the adapter's BeginFrame event resets.
		/// </summary>
		private void CountDraw(int primitiveCount)
		{
			_info.DrawCallsCount++;
			_info.PrimitivesCount += primitiveCount;
		}

		/// <summary>
		/// Reapplies the full recorded state before every draw. A blend state that is not the GL
		/// type leaves GL blending as it was, while a missing stencil or rasterizer state disables
		/// those tests. Units without a GL texture are skipped, and a sampler is applied only when
		/// one is set.
		/// </summary>
		private void ApplyState(VertexDescription description, IntPtr vertexData)
		{
			Rectangle view = ViewPort;
			GL.Viewport(view.X, view.Y, view.Width, view.Height);

			var blend = BlendState as OpenGLBlendState;
			if (blend != null)
			{
				if (blend.Enable)
				{
					GL.Enable(All.Blend);
					GL.BlendEquation(blend.EquationMode);
					GL.BlendFunc(blend.BlendFactorSrc, blend.BlendFactorDest);
				}
				else
				{
					GL.Disable(All.Blend);
				}
				GL.ColorMask(blend.WriteMaskR, blend.WriteMaskG, blend.WriteMaskB, blend.WriteMaskA);
			}

			var stencil = StencilState as OpenGLStencilState;
			if (stencil != null && stencil.Enable)
			{
				GL.Enable(All.StencilTest);
				GL.StencilFunc(stencil.StencilFunction, stencil.ReferenceValue, stencil.Mask);
				GL.StencilMask(stencil.WriteMask);
				GL.StencilOp(stencil.FailStencilOperation, stencil.ZFailStencilOperation, stencil.ZPassStencilOperation);
			}
			else
			{
				GL.Disable(All.StencilTest);
			}

			var rasterizer = RasterizerState as OpenGLRasterizerState;
			if (rasterizer != null && rasterizer.ScissorEnable)
			{
				Rectangle scissor = ScissorRectangle;
				GL.Enable(All.ScissorTest);
				GL.Scissor(scissor.X, scissor.Y, scissor.Width, scissor.Height);
			}
			else
			{
				GL.Disable(All.ScissorTest);
			}

			for (int unit = 0; unit < TextureUnits; unit++)
			{
				var texture = _textures[unit] as OpenGL20Texture2D;
				if (texture == null)
					continue;

				GL.ActiveTexture(All.Texture0 + unit);
				GL.BindTexture(All.Texture2D, texture.TextureId);
				var sampler = _samplerStates[unit] as OpenGLSamplerState;
				if (sampler != null)
					texture.ApplyTexParam(unit, sampler);
			}

			// Any program that is not a GLShaderProgram, including null, falls back to a cached
			// default program.
			var program = Program as GLShaderProgram ?? DefaultProgram();

			GL.UseProgram(program.Id);
			// Builds a scale and offset that map the coordinate system to clip space with y
			// flipped. For (0, 0, 800, 600) this gives scale (0.0025, -0.00333) and offset (-1,
			// 1), which sends (0, 0) to the top-left (-1, 1) and (800, 600) to (1, -1).
			Rectangle cs = _coordinateSystem;
			program.ProcessCoordinateSystem(new[]
			{
				2f / cs.Width, -2f / cs.Height,
				-1f - 2f * cs.X / cs.Width, 1f + 2f * cs.Y / cs.Height
			});
			program.ProcessVertices(description, vertexData);
		}

		/// <summary>
		/// Keys the cache on Coloring plus the texture defines for unit 0, and compiles and
		/// initializes a program only the first time a combination is seen.
		/// </summary>
		private GLShaderProgram DefaultProgram()
		{
			ulong defines = (ulong)(ProgramDefines.Coloring | AbstractProgram.GetTextureDefines(_textures[0]));
			OpenGL20DefaultProgram program;
			if (!_defaultPrograms.TryGetValue(defines, out program))
			{
				program = new OpenGL20DefaultProgram(this);
				program.Initialize(defines);
				_defaultPrograms.Add(defines, program);
			}
			return program;
		}

		/// <summary>
		/// Disposes only the cached default programs, not those returned by CreateProgram, and
		/// detaches every adapter handler added in the constructor.
		/// </summary>
		public void Dispose()
		{
			foreach (OpenGL20DefaultProgram program in _defaultPrograms.Values)
				program.Dispose();
			_defaultPrograms.Clear();
			_adapter.AdapterReady -= Reset;
			_adapter.AdapterLost -= OnAdapterLost;
			_adapter.BeginFrame -= _info.Reset;
		}
	}
}
