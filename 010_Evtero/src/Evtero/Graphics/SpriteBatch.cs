/*
 * Collects quads, grids and raw vertices into one SpriteBatchItem buffer and sends them to the
 * device as indexed triangle lists. Begin stores blend, sampler, rasterizer and stencil states
 * (filling nulls with RenderSupport defaults) plus an optional Effect, then restarts the buffer.
 * Every buffered Draw first passes through ManageItem, which flushes when the texture changes. The
 * Draw then appends vertices whose UVs come from the source rectangle, and End flushes the rest.
 * Device states are applied only when a flush happens. The generic Draw and DrawNonIndexed flush
 * and then draw the caller's array directly. Draw results report whether a texture switch forced a
 * flush.
 */
using System;
using System.Runtime.InteropServices;
using Evtero.Src.Utils;

namespace Evtero.Graphics
{
    public sealed class SpriteBatch : ISpriteBatchDrawer
    {
        #region Fields

        /// <summary>
        /// Supplies the device and the default state objects used by Begin.
        /// </summary>
        private readonly RenderSupport _renderSupport;
        private readonly IGraphicsDevice _device;

        /// <summary>
        /// The single vertex/index buffer shared by every buffered Draw. Its Texture is the texture
        /// of the vertices currently held.
        /// </summary>
        private readonly SpriteBatchItem _spriteBatchItem;

        /// <summary>
        /// Stored by Begin and pushed to the device only on Flush or on a direct draw, not when
        /// set.
        /// </summary>
        private BlendState _blendState;
        private StencilState _stencilState;
        private RasterizerState _rasterizerState;
        private SamplerState _samplerState;

        /// <summary>
        /// Optional. When set, every device draw here is wrapped in its Begin/End.
        /// </summary>
        private Effect _effect;

        /// <summary>
        /// Scratch rectangles overwritten by the Draw overloads that fill them, so those overloads
        /// build no new rectangles.
        /// </summary>
        private Rectangle _srcRect;
        private RectangleF _destRect;

        #endregion

        #region Initialization

        public SpriteBatch(RenderSupport support) : this(support, 0) {}

        /// <summary>
        /// White, used by the overloads that take no colour. It is passed by ref but never written.
        /// </summary>
        private Color _defaultColor = Color.White;

        /// <summary>
        /// capacity is handed to SpriteBatchItem unchanged; the one-argument constructor passes 0.
        /// </summary>
        public SpriteBatch(RenderSupport support, int capacity)
        {
            _renderSupport = support;
            _device = support.GraphicsDevice;

            _spriteBatchItem = new SpriteBatchItem(capacity);
        }

        #endregion

        #region Public methods

        #region Begin

        public void Begin()
        {
            Begin(null, null, null, null, null);
        }

        public void Begin(BlendState blendState)
        {
            Begin(blendState, null, null, null, null);
        }

        public void Begin(BlendState blendState, Effect effect)
        {
            Begin(blendState, null, null, null, effect);
        }

        /// <summary>
        /// Defaults for null arguments: blending disabled, linear clamp sampling, scissor disabled
        /// and stencil disabled. Begin(null) on the item restarts the buffer with no texture.
        /// </summary>
        public void Begin(BlendState blendState, SamplerState samplerState, RasterizerState rasterizerState, StencilState stencilState, Effect effect)
        {
            _blendState = blendState ?? _renderSupport.BlendStatesManager.Disabled;
            _samplerState = samplerState ?? _renderSupport.SamplerStatesManager.LinearClamp;
            _rasterizerState = rasterizerState ?? _renderSupport.RasterizerStatesManager.ScissorDisable;
            _stencilState = stencilState ?? _renderSupport.StencilStatesManager.Disabled;

            _effect = effect;

            _spriteBatchItem.Begin(null);
        }

        /// <summary>
        /// A non-null rasterizerContext replaces rasterizerState. Its scissor rectangle goes to the
        /// device straight away, unlike the other states, which wait for a flush.
        /// </summary>
        public void Begin(BlendState blendState, SamplerState samplerState, RasterizerState rasterizerState, StencilState stencilState, Effect effect, Evtero.Graphics.States.RasterizerContext rasterizerContext)
        {
            Begin(blendState, samplerState, rasterizerContext != null ? rasterizerContext.State : rasterizerState, stencilState, effect);
            if (rasterizerContext != null)
                _device.ScissorRectangle = rasterizerContext.Scissor;
        }

        /// <summary>
        /// Only flushes; device states set during the batch stay as they are.
        /// </summary>
        public void End()
        {
            Flush();
        }

        #endregion

        public RenderSupport RenderSupport { get { return _renderSupport; } }

        #region Draw

        /// <summary>
        /// The whole texture is the source, stretched into destRect with the default colour.
        /// </summary>
        public bool Draw(Texture2D texture, RectangleF destRect)
        {
            _srcRect.X = 0;
            _srcRect.Y = 0;
            _srcRect.Width = texture._width;
            _srcRect.Height = texture._height;

            return DrawInternal(texture, ref destRect, ref _srcRect, ref _defaultColor);
        }

        public bool Draw(Texture2D texture, RectangleF destRect, Color color)
        {
            _srcRect.X = 0;
            _srcRect.Y = 0;
            _srcRect.Width = texture._width;
            _srcRect.Height = texture._height;

            return DrawInternal(texture, ref destRect, ref _srcRect, ref color);
        }

        public bool Draw(Texture2D texture, RectangleF destRect, Rectangle srcRect, Color color)
        {
            return DrawInternal(texture, ref destRect, ref srcRect, ref color);
        }

        public bool Draw(Texture2D texture, RectangleF destRect, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color)
        {
            return DrawInternal(texture, ref destRect, ref srcRect, ref origin, ref transform, ref color);
        }

        /// <summary>
        /// Buffers a coloured rectangle with a null texture and zero UVs. Switching between
        /// textured draws and these rectangles forces a flush each time.
        /// </summary>
        public bool DrawRect(RectangleF rect, Color color, Vector2D origin, Matrix2D transform)
        {
            _srcRect = Rectangle.Empty;
            return DrawInternal(null, ref rect, ref _srcRect, ref origin, ref transform, ref color);
        }

        /// <summary>
        /// Destination size equals the texture size, so pixels map 1:1 at dest.
        /// </summary>
        public bool Draw(Texture2D texture, Vector2D dest)
        {
            _srcRect.X = 0;
            _srcRect.Y = 0;
            _srcRect.Width = texture._width;
            _srcRect.Height = texture._height;

            _destRect.X = dest.X;
            _destRect.Y = dest.Y;
            _destRect.Width = texture._width;
            _destRect.Height = texture._height;

            return DrawInternal(texture, ref _destRect, ref _srcRect, ref _defaultColor);
        }

        public bool Draw(Texture2D texture, Vector2D dest, Color color)
        {
            _srcRect.X = 0;
            _srcRect.Y = 0;
            _srcRect.Width = texture._width;
            _srcRect.Height = texture._height;

            _destRect.X = dest.X;
            _destRect.Y = dest.Y;
            _destRect.Width = texture._width;
            _destRect.Height = texture._height;

            return DrawInternal(texture, ref _destRect, ref _srcRect, ref color);
        }

        /// <summary>
        /// Destination size equals the source rectangle size, drawing the region unscaled.
        /// </summary>
        public bool Draw(Texture2D texture, Vector2D dest, Rectangle srcRect, Color color)
        {
            _destRect.X = dest.X;
            _destRect.Y = dest.Y;
            _destRect.Width = srcRect.Width;
            _destRect.Height = srcRect.Height;

            return DrawInternal(texture, ref _destRect, ref srcRect, ref color);
        }

        public bool Draw(Texture2D texture, Vector2D dest, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color)
        {
            _destRect.X = dest.X;
            _destRect.Y = dest.Y;
            _destRect.Width = srcRect.Width;
            _destRect.Height = srcRect.Height;

            return DrawInternal(texture, ref _destRect, ref srcRect, ref origin, ref transform, ref color);
        }

        /// <summary>
        /// The grid of positions is handed to SpriteBatchItem.AddItem along with the UV corners of
        /// srcRect.
        /// </summary>
        public bool Draw(Texture2D texture, Vector2D dest, Vector2D[,] grid, Rectangle srcRect, Color color)
        {
            return DrawInternal(texture, ref dest, grid, ref srcRect, ref color);
        }

        public bool Draw(Texture2D texture, Vector2D dest, Vector2D[,] grid, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color)
        {
            return DrawInternal(texture, ref dest, grid, ref srcRect, ref origin, ref transform, ref color);
        }

        /// <summary>
        /// The caller's vertices are appended as given; only the texture switch is handled here.
        /// </summary>
        public bool Draw(Texture2D texture, VertexPosition2DColorTexture[] vertices, int verticesCount)
        {
            var flushed = ManageItem(texture, _spriteBatchItem);

            _spriteBatchItem.AddItem(vertices, verticesCount);

            return flushed;
        }

        public bool Draw(Texture2D texture, Vector2D dest, VertexPosition2DColorTexture[] vertices, int verticesCount, Vector2D origin, Matrix2D transform, Color color)
        {
            var flushed = ManageItem(texture, _spriteBatchItem);

            _spriteBatchItem.AddItem(ref dest, vertices, verticesCount, ref origin, ref transform, ref color);

            return flushed;
        }

        /// <summary>
        /// Bypasses the buffer. It flushes, applies the states and draws the array in one indexed
        /// call. _spriteBatchItem.Begin(texture) leaves the buffer tagged with this texture, so a
        /// following buffered draw of the same texture does not report a flush. Arrays of three or
        /// fewer elements draw nothing and return false.
        /// </summary>
        public bool Draw<T>(Texture2D texture, T[] vertices, int verticesCount) where T: struct, IVertex
        {
            var flushed = false;

            if (vertices.Length > 3)
            {
                Flush();

                var vertexDescription = vertices[0].GetDescription();

                _device.BlendState = _blendState;
                _device.RasterizerState = _rasterizerState;
                _device.StencilState = _stencilState;
                _device.SamplerStates[0] = _samplerState;
                _device.Textures[0] = texture;

                _spriteBatchItem.Begin(texture);

                if (_effect != null)
                    _effect.Begin();

                _device.Indices = _spriteBatchItem.IndexBuffer;

                // The array is pinned so the GC cannot move it while the device reads through the
                // raw pointer. The handle is freed after the draw.
                var pinnedHandle = GCHandle.Alloc(vertices, GCHandleType.Pinned);
                var pointer = pinnedHandle.AddrOfPinnedObject();

                // The index count is verticesCount*3/2, six indices per four vertices. Example: 8
                // vertices give 12 indices, two triangles per quad of four.
                _device.DrawIndexedUserPrimitives(PrimitiveType.TriangleList, vertexDescription, pointer, verticesCount, 0, verticesCount * 3 / 2);

                pinnedHandle.Free();

                if (_effect != null)
                    _effect.End();

                flushed = true;
            }

            return flushed;
        }

        /// <summary>
        /// Like the generic Draw but without the index buffer, for any primitive type. It requires
        /// at least three array elements.
        /// </summary>
        public bool DrawNonIndexed<T>(PrimitiveType primitiveType, Texture2D texture, T[] vertices, int verticesCount) where T: struct, IVertex
        {
            var flushed = false;

            if (vertices.Length >= 3)
            {
                Flush();

                var vertexDescription = vertices[0].GetDescription();

                _device.BlendState = _blendState;
                _device.RasterizerState = _rasterizerState;
                _device.StencilState = _stencilState;
                _device.SamplerStates[0] = _samplerState;
                _device.Textures[0] = texture;

                _spriteBatchItem.Begin(texture);

                if (_effect != null)
                    _effect.Begin();

                var pinnedHandle = GCHandle.Alloc(vertices, GCHandleType.Pinned);
                var pointer = pinnedHandle.AddrOfPinnedObject();

                _device.DrawUserPrimitives(primitiveType, vertexDescription, pointer, 0, verticesCount);

                pinnedHandle.Free();

                if (_effect != null)
                    _effect.End();

                flushed = true;
            }

            return flushed;
        }

        #endregion

        #endregion

        #region Auxiliary methods

        /// <summary>
        /// Draws only when vertices are buffered. Nothing here clears them; after flushing, this
        /// class calls _spriteBatchItem.Begin before buffering more.
        /// </summary>
        private void Flush()
        {
            if (_spriteBatchItem.CurrentVertex > 0)
            {
                _device.BlendState = _blendState;
                _device.RasterizerState = _rasterizerState;
                _device.StencilState = _stencilState;
                _device.SamplerStates[0] = _samplerState;
                _device.Textures[0] = _spriteBatchItem.Texture;

                if (_effect != null)
                    _effect.Begin();

                _device.Indices = _spriteBatchItem.IndexBuffer;

                // CurrentVertex and CurrentIndex give how much of the shared buffer is filled; the
                // index buffer is the item's own.
                _device.DrawIndexedUserPrimitives(PrimitiveType.TriangleList, VertexPosition2DColorTexture.Description, _spriteBatchItem.GetVerticesPointer(), _spriteBatchItem.CurrentVertex, 0, _spriteBatchItem.CurrentIndex);

                if (_effect != null)
                    _effect.End();
            }
        }

        /// <summary>
        /// Compares texture identity, not equality. Drawing with A, A, B, A flushes at each switch:
        /// A to B, then B to A. It returns true whenever the texture changed, even if the flush
        /// found nothing to draw.
        /// </summary>
        private bool ManageItem(Texture2D texture, SpriteBatchItem item)
        {
            var flushed = false;

            if (!ReferenceEquals(item.Texture, texture))
            {
                Flush();
                item.Begin(texture);
                flushed = true;
            }

            return flushed;
        }

        /// <summary>
        /// UVs come from pixel coordinates times the reciprocal size. Example: a 256-wide texture
        /// with srcRect X 64, Width 32 gives u 0.25 and u2 0.375. With a null texture all UVs stay
        /// 0.
        /// </summary>
        private bool DrawInternal(Texture2D texture, ref RectangleF destRect, ref Rectangle srcRect, ref Color color)
        {
            var flushed = ManageItem(texture, _spriteBatchItem);

            float u = 0f, v = 0f, u2 = 0f, v2 = 0f;
            if (texture != null)
            {
                u = srcRect.X * texture._inverseWidth;
                v = srcRect.Y * texture._inverseHeight;
                u2 = (srcRect.X + srcRect.Width) * texture._inverseWidth;
                v2 = (srcRect.Y + srcRect.Height) * texture._inverseHeight;
            }

            _spriteBatchItem.AddItem(ref destRect, u, v, u2, v2, ref color);

            return flushed;
        }

        private bool DrawInternal(Texture2D texture, ref RectangleF destRect, ref Rectangle srcRect, ref Vector2D origin, ref Matrix2D transform, ref Color color)
        {
            var flushed = ManageItem(texture, _spriteBatchItem);

            float u = 0f, v = 0f, u2 = 0f, v2 = 0f;
            if (texture != null)
            {
                var invWidth = texture._inverseWidth;
                var invHeight = texture._inverseHeight;
                u = srcRect.X * invWidth;
                v = srcRect.Y * invHeight;
                u2 = (srcRect.X + srcRect.Width) * invWidth;
                v2 = (srcRect.Y + srcRect.Height) * invHeight;
            }

            // Fast path: with an identity transform, the origin just shifts the rectangle, and an
            // axis-aligned quad is added. Otherwise SpriteBatchItem applies origin and transform
            // itself.
            if (transform.Equals(Matrix2D.Identity))
            {
                destRect.X -= origin.X;
                destRect.Y -= origin.Y;

                _spriteBatchItem.AddItem(ref destRect, u, v, u2, v2, ref color);
            }
            else
            {
                _spriteBatchItem.AddItem(ref destRect, ref origin, u, v, u2, v2, ref transform, ref color);
            }

            return flushed;
        }

        /// <summary>
        /// Grid variant of the UV calculation, with no origin or transform.
        /// </summary>
        private bool DrawInternal(Texture2D texture, ref Vector2D dest, Vector2D[,] grid, ref Rectangle srcRect, ref Color color)
        {
            var flushed = ManageItem(texture, _spriteBatchItem);

            float u = 0f, v = 0f, u2 = 0f, v2 = 0f;
            if (texture != null)
            {
                u = srcRect.X * texture._inverseWidth;
                v = srcRect.Y * texture._inverseHeight;
                u2 = (srcRect.X + srcRect.Width) * texture._inverseWidth;
                v2 = (srcRect.Y + srcRect.Height) * texture._inverseHeight;
            }

            _spriteBatchItem.AddItem(ref dest, grid, u, v, u2, v2, ref color);

            return flushed;
        }

        private bool DrawInternal(Texture2D texture, ref Vector2D dest, Vector2D[,] grid, ref Rectangle srcRect, ref Vector2D origin, ref Matrix2D transform, ref Color color)
        {
            var flushed = ManageItem(texture, _spriteBatchItem);

            float u = 0f, v = 0f, u2 = 0f, v2 = 0f;
            if (texture != null)
            {
                u = srcRect.X * texture._inverseWidth;
                v = srcRect.Y * texture._inverseHeight;
                u2 = (srcRect.X + srcRect.Width) * texture._inverseWidth;
                v2 = (srcRect.Y + srcRect.Height) * texture._inverseHeight;
            }

            // Same identity shortcut as the rectangle version, shifting dest by the origin before
            // adding the grid.
            if (transform.Equals(Matrix2D.Identity))
            {
                dest.X -= origin.X;
                dest.Y -= origin.Y;
                _spriteBatchItem.AddItem(ref dest, grid, u, v, u2, v2, ref color);
            }
            else
            {
                _spriteBatchItem.AddItem(ref dest, ref origin, grid, u, v, u2, v2, ref transform, ref color);
            }

            return flushed;
        }

        #endregion
    }
}
