/*
 * Central rendering contract: it raises ready and lost events for the device and its graphics
 * context, holds the current pipeline state (program, blend, stencil, rasterizer, scissor, index
 * buffer, viewport and coordinate system), creates programs, states, textures, render targets and
 * buffers, and issues clears and draw calls. Draws use either the bound buffers or vertex data
 * passed in as raw pointers.
 */
using System;

using Evtero.Graphics.GL;

namespace Evtero.Graphics {
	public interface IGraphicsDevice: IDisposable {
		event Action DeviceReady;
		event Action DeviceLost;
		event Action GraphicsContextualReady;
		event Action GraphicsContextualLost;

		/// <summary>
		/// Passes the new coordinate system rectangle to handlers when it changes.
		/// </summary>
		event Action<Rectangle> CoordinateSystemChanged;

		GraphicsDeviceStatus Status {get;}

		GraphicsDeviceCapabilities Capabilities {get;}

		IGraphicsAdapter GraphicsAdapter {get;}

		IProgram Program {get; set;}

		BlendState BlendState {get; set;}

		StencilState StencilState {get; set;}

		RasterizerState RasterizerState {get; set;}

		Rectangle ScissorRectangle {get; set;}

		IndexBuffer Indices {get; set;}

		Rectangle ViewPort {get; set;}
		Rectangle CoordinateSystem {get; set;}

		GraphicsDeviceInfo Info {get;}

		IndexedItemCollection<Texture> Textures {get;}

		IndexedItemCollection<SamplerState> SamplerStates {get;}

		AbstractProgram CreateProgram(ProgramDescription description);

		/// <summary>
		/// T must be a class, and the description is taken as the IGraphicsResourceDescription
		/// interface, so a struct description such as TextureDescription is boxed when passed.
		/// </summary>
		T CreateState<T>(IGraphicsResourceDescription description) where T: class;

		T CreateTexture<T>(SurfaceFormat format, int width, int height, bool premultipliedAlpha) where T: Texture;

		/// <summary>
		/// This overload takes no SurfaceFormat, so the implementation chooses the format.
		/// </summary>
		T CreateRenderTarget<T>(int width, int height, bool premultiplied) where T: Texture;

		T CreateRenderTarget<T>(SurfaceFormat format, int width, int height, bool premultiplied) where T: Texture;

		/// <summary>
		/// IndexSize gives the bytes per index, 1 for UnsignedByte and 2 for UnsignedShort.
		/// </summary>
		IndexBuffer CreateIndexBuffer(IndexSize size, int indexCount, BufferUsage usage);

		VertexBuffer CreateVertexBuffer(
			VertexDescription description, int vertexCount, BufferUsage usage);

		void SetRenderTarget(RenderTarget2D renderTarget);

		void Reset();

		void SetVertexBuffer(VertexBuffer buffer);

		void Clear(Color color);

		void Clear(ClearPlane plane, Color color, float depth, int stencil);

		/// <summary>
		/// vertexData is a raw pointer read as laid out by the description, so managed memory
		/// behind it must stay pinned for the whole call.
		/// </summary>
		void DrawUserPrimitives(PrimitiveType primitiveType, VertexDescription description,
			IntPtr vertexData, int startVertex, int primitiveCount);

		/// <summary>
		/// Takes no buffers as arguments, so it draws from the index buffer in Indices and the
		/// vertex buffer set by SetVertexBuffer.
		/// </summary>
		void DrawIndexedPrimitives(PrimitiveType primitiveType, int startIndex, int primitiveCount);

		void DrawIndexedUserPrimitives(PrimitiveType primitiveType, VertexDescription description,
			IntPtr vertexData, int vertexCount, int startIndex, int primitiveCount);
	}
}
