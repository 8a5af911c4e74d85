/*
 * Accumulates the vertices of textured quads that share one texture, so that a batch can draw them
 * with one index buffer. Begin binds a texture and resets the counters. Each AddItem overload
 * appends four vertices per quad and adds six to CurrentIndex. GetVerticesPointer returns a pinned
 * address of VertexArray for upload. The corners go in the order (x1,y2), (x1,y1), (x2,y1),
 * (x2,y2), which the shared index pattern 0,1,2 / 0,2,3 turns into two triangles. Any overload
 * that grows VertexArray clears _pointer, so the next GetVerticesPointer call pins the new array.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Graphics
{
	internal class SpriteBatchItem
	{
		/// <summary>
		/// Vertex capacity used when the constructor is given zero: 100 quads of four vertices
		/// each, so 400 slots.
		/// </summary>
		private const int InitialVertexSize = 100*4;
		/// <summary>
		/// Pins VertexArray while its address is handed out; it is freed before re-pinning and in
		/// the finalizer.
		/// </summary>
		private GCHandle _handle;
		/// <summary>
		/// Cached address of the pinned VertexArray. IntPtr.Zero means the current array is not
		/// pinned yet, either because no pointer was requested or because a resize replaced the
		/// array.
		/// </summary>
		private IntPtr _pointer = IntPtr.Zero;
		/// <summary>
		/// Vertex storage. Only the first CurrentVertex entries belong to the current batch; the
		/// rest are stale or unused.
		/// </summary>
		internal VertexPosition2DColorTexture[] VertexArray;
		/// <summary>
		/// Number of indices the queued quads need, six per quad; as a ushort it wraps past 65535.
		/// </summary>
		internal ushort CurrentIndex;
		/// <summary>
		/// Next free slot in VertexArray; it advances by four per quad.
		/// </summary>
		internal int CurrentVertex;
		internal Texture2D Texture;

		/// <summary>
		/// Capacity counts quads, and each quad becomes four vertices: 50 gives 200 vertex slots,
		/// while 0 falls back to 400.
		/// </summary>
		public SpriteBatchItem(int capacity)
		{
			capacity *= 4;

			if (capacity == 0)
			{
				capacity = InitialVertexSize;
			}

			VertexArray = new VertexPosition2DColorTexture[capacity];
			CurrentIndex = 0;
			CurrentVertex = 0;
		}

		/// <summary>
		/// Releasing the pin lets the garbage collector move or collect the vertex array.
		/// </summary>
		~SpriteBatchItem()
		{
			if (_handle.IsAllocated)
			{
				_handle.Free();
			}
		}

		/// <summary>
		/// Prepares item to be used.
		/// </summary>
		/// <param name="texture">The texture.</param>
		public void Begin(Texture2D texture)
		{
			Texture = texture;
			// Only the counters are reset; VertexArray and its pin are kept, so the same storage
			// is reused from batch to batch.
			CurrentIndex = 0;
			CurrentVertex = 0;
		}

		/// <summary>
		/// Gets the index buffer.
		/// </summary>
		/// <value>The index buffer.</value>
		public IndexBuffer IndexBuffer
		{
			get
			{
				// Every item shares the one static quad index buffer instead of owning its own.
				return StaticIndexBuffer.IndexBuffer;
			}
		}

		/// <summary>
		/// Pins VertexArray lazily and caches its address. Repeated calls return the same pointer
		/// until a resize in AddItem clears _pointer; the next call then frees the old handle and
		/// pins the new array.
		/// </summary>
		public IntPtr GetVerticesPointer()
		{
			if (_pointer == IntPtr.Zero)
			{
				// The handle can still pin an older array that Array.Resize has replaced; freeing
				// it lets that array be collected.
				if (_handle.IsAllocated)
				{
					_handle.Free();
				}
				_handle = GCHandle.Alloc(VertexArray, GCHandleType.Pinned);
				_pointer = _handle.AddrOfPinnedObject();
			}
			return _pointer;
		}

		/// <summary>
		/// Adds the item using specific destination rectangle.
		/// </summary>
		/// <param name="destRect">The dest rectangle.</param>
		/// <param name="u1">The u1.</param>
		/// <param name="v1">The v1.</param>
		/// <param name="u2">The u2.</param>
		/// <param name="v2">The v2.</param>
		/// <param name="color">The color.</param>
		public void AddItem(ref RectangleF destRect, float u1, float v1, float u2, float v2, ref Color color)
		{
			// Doubling is enough because the length and CurrentVertex are both multiples of four.
			// At 400 slots with CurrentVertex 400, the array grows to 800.
			if (CurrentVertex + 4 > VertexArray.Length)
			{
				Array.Resize(ref VertexArray, VertexArray.Length * 2);
				// The old pin does not cover the new array, so the cached address is dropped.
				_pointer = IntPtr.Zero;
			}
			float destinationX1 = destRect.X;
			float destinationY1 = destRect.Y;
			float destinationX2 = destRect.X + destRect.Width;
			float destinationY2 = destRect.Y + destRect.Height;

			// Position corners (x1,y2), (x1,y1), (x2,y1), (x2,y2) pair with texture corners
			// (u1,v2), (u1,v1), (u2,v1), (u2,v2). This order must match the 0,1,2 / 0,2,3 index
			// pattern.
			VertexArray[CurrentVertex].Position.X = destinationX1;
			VertexArray[CurrentVertex].Position.Y = destinationY2;
			VertexArray[CurrentVertex].TextureCoordinates.X = u1;
			VertexArray[CurrentVertex].TextureCoordinates.Y = v2;
			VertexArray[CurrentVertex++].Color = color;

			VertexArray[CurrentVertex].Position.X = destinationX1;
			VertexArray[CurrentVertex].Position.Y = destinationY1;
			VertexArray[CurrentVertex].TextureCoordinates.X = u1;
			VertexArray[CurrentVertex].TextureCoordinates.Y = v1;
			VertexArray[CurrentVertex++].Color = color;

			VertexArray[CurrentVertex].Position.X = destinationX2;
			VertexArray[CurrentVertex].Position.Y = destinationY1;
			VertexArray[CurrentVertex].TextureCoordinates.X = u2;
			VertexArray[CurrentVertex].TextureCoordinates.Y = v1;
			VertexArray[CurrentVertex++].Color = color;

			VertexArray[CurrentVertex].Position.X = destinationX2;
			VertexArray[CurrentVertex].Position.Y = destinationY2;
			VertexArray[CurrentVertex].TextureCoordinates.X = u2;
			VertexArray[CurrentVertex].TextureCoordinates.Y = v2;
			VertexArray[CurrentVertex++].Color = color;

			// Each quad takes two triangles of three indices.
			CurrentIndex += 6;
		}

		/// <summary>
		/// Adds the item using destination rectangle, origin and transformation matrix.
		/// </summary>
		/// <param name="destRect">The destination rectangle.</param>
		/// <param name="origin">The origin.</param>
		/// <param name="u1">The u1.</param>
		/// <param name="v1">The v1.</param>
		/// <param name="u2">The u2.</param>
		/// <param name="v2">The v2.</param>
		/// <param name="transform">The transform.</param>
		/// <param name="color">The color.</param>
		public void AddItem(ref RectangleF destRect, ref Vector2D origin, float u1, float v1, float u2, float v2, ref Matrix2D transform, ref Color color)
		{
			if (CurrentVertex + 4 > VertexArray.Length)
			{
				Array.Resize(ref VertexArray, VertexArray.Length * 2);
				_pointer = IntPtr.Zero;
			}

			float destinationX1 = destRect.X;
			float destinationY1 = destRect.Y;
			// Corners are taken relative to origin, transformed, then moved to destRect.X/Y, so
			// destRect's position is where origin lands. Example: destRect (10,20,4,2), origin
			// (2,1) and an identity transform give corners from (8,19) to (12,21).
			float destinationXAdjusted1 = -origin.X;
			float destinationYAdjusted1 = -origin.Y;
			float destinationXAdjusted2 = -origin.X + destRect.Width;
			float destinationYAdjusted2 = -origin.Y + destRect.Height;

			// Applies x' = A*x + B*y and y' = C*x + D*y to each corner offset before the
			// destination position is added.
			VertexArray[CurrentVertex].Position.X = destinationX1 + (transform.A * destinationXAdjusted1 + transform.B * destinationYAdjusted2);
			VertexArray[CurrentVertex].Position.Y = destinationY1 + (transform.C * destinationXAdjusted1 + transform.D * destinationYAdjusted2);
			VertexArray[CurrentVertex].TextureCoordinates.X = u1;
			VertexArray[CurrentVertex].TextureCoordinates.Y = v2;
			VertexArray[CurrentVertex++].Color = color;

			VertexArray[CurrentVertex].Position.X = destinationX1 + (transform.A * destinationXAdjusted1 + transform.B * destinationYAdjusted1);
			VertexArray[CurrentVertex].Position.Y = destinationY1 + (transform.C * destinationXAdjusted1 + transform.D * destinationYAdjusted1);
			VertexArray[CurrentVertex].TextureCoordinates.X = u1;
			VertexArray[CurrentVertex].TextureCoordinates.Y = v1;
			VertexArray[CurrentVertex++].Color = color;

			VertexArray[CurrentVertex].Position.X = destinationX1 + (transform.A * destinationXAdjusted2 + transform.B * destinationYAdjusted1);
			VertexArray[CurrentVertex].Position.Y = destinationY1 + (transform.C * destinationXAdjusted2 + transform.D * destinationYAdjusted1);
			VertexArray[CurrentVertex].TextureCoordinates.X = u2;
			VertexArray[CurrentVertex].TextureCoordinates.Y = v1;
			VertexArray[CurrentVertex++].Color = color;

			VertexArray[CurrentVertex].Position.X = destinationX1 + (transform.A * destinationXAdjusted2 + transform.B * destinationYAdjusted2);
			VertexArray[CurrentVertex].Position.Y = destinationY1 + (transform.C * destinationXAdjusted2 + transform.D * destinationYAdjusted2);
			VertexArray[CurrentVertex].TextureCoordinates.X = u2;
			VertexArray[CurrentVertex].TextureCoordinates.Y = v2;
			VertexArray[CurrentVertex++].Color = color;

			CurrentIndex += 6;
		}

		/// <summary>
		/// Adds the item using destination, grid and source texture rectangle.
		/// </summary>
		/// <param name="dest">The dest.</param>
		/// <param name="grid">The grid.</param>
		/// <param name="u1">The u1.</param>
		/// <param name="v1">The v1.</param>
		/// <param name="u2">The u2.</param>
		/// <param name="v2">The v2.</param>
		/// <param name="color">The color.</param>
		public void AddItem(ref Vector2D dest, Vector2D[,] grid, float u1, float v1, float u2, float v2, ref Color color)
		{
			// A grid needs at least 2x2 points to form one cell; a smaller grid adds nothing.
			if ((grid.GetLength(0) < 2) || (grid.GetLength(1) < 2))
			{
				return;
			}

			// Each cell is written as its own quad: a 3x4 grid has 2*3 = 6 cells, 24 vertices and
			// 36 indices. Neighbouring cells repeat their shared corners because the index pattern
			// assumes separate quads.
			int cells = (grid.GetLength(0) - 1) * (grid.GetLength(1) - 1);
			ushort indicesCount = (ushort)(cells * 6);

			if (CurrentVertex + cells * 4 > VertexArray.Length)
			{
				// Grows to twice the old length plus what this grid needs, which always leaves
				// room. Example: 400 slots, CurrentVertex 396 and 4 cells give (400+16)*2 = 832.
				Array.Resize(ref VertexArray, (VertexArray.Length + cells * 4) * 2);
				_pointer = IntPtr.Zero;
			}

			// Texture coordinates are spread evenly over the grid, whatever the positions of its
			// points. The first dimension is rows (v) and the second is columns (u). With 5
			// columns, u1=0 and u2=1, each column step is 0.25.
			float u = (u2 - u1) / (grid.GetLength(1) - 1);
			float v = (v2 - v1) / (grid.GetLength(0) - 1);

			float destinationX = dest.X;
			float destinationY = dest.Y;

			for (int j = 0; j < grid.GetLength(0) - 1; j++)
			{
				for (int i = 0; i < grid.GetLength(1) - 1; i++)
				{
					// Grid points are offsets from dest. The four corners are written in the same
					// order as in the rectangle overloads: down, point, right, down-right.
					Vector2D pos = grid[j, i];
					Vector2D posRight = grid[j, i + 1];
					Vector2D posDown = grid[j + 1, i];
					Vector2D posDownRight = grid[j + 1, i + 1];

					VertexArray[CurrentVertex].Color = color;
					VertexArray[CurrentVertex].Position.X = destinationX + posDown.X;
					VertexArray[CurrentVertex].Position.Y = destinationY + posDown.Y;
					VertexArray[CurrentVertex].TextureCoordinates.X = (i * u) + u1;
					VertexArray[CurrentVertex++].TextureCoordinates.Y = ((j + 1) * v) + v1;

					VertexArray[CurrentVertex].Color = color;
					VertexArray[CurrentVertex].Position.X = destinationX + pos.X;
					VertexArray[CurrentVertex].Position.Y = destinationY + pos.Y;
					VertexArray[CurrentVertex].TextureCoordinates.X = (i * u) + u1;
					VertexArray[CurrentVertex++].TextureCoordinates.Y = (j * v) + v1;

					VertexArray[CurrentVertex].Color = color;
					VertexArray[CurrentVertex].Position.X = destinationX + posRight.X;
					VertexArray[CurrentVertex].Position.Y = destinationY + posRight.Y;
					VertexArray[CurrentVertex].TextureCoordinates.X = ((i + 1) * u) + u1;
					VertexArray[CurrentVertex++].TextureCoordinates.Y = (j * v) + v1;

					VertexArray[CurrentVertex].Color = color;
					VertexArray[CurrentVertex].Position.X = destinationX + posDownRight.X;
					VertexArray[CurrentVertex].Position.Y = destinationY + posDownRight.Y;
					VertexArray[CurrentVertex].TextureCoordinates.X = ((i + 1) * u) + u1;
					VertexArray[CurrentVertex++].TextureCoordinates.Y = ((j + 1) * v) + v1;
				}
			}

			CurrentIndex += indicesCount;
		}

		/// <summary>
		/// Adds the item using destination, origin, grid, source texture rectangle and transformation matrix.
		/// </summary>
		/// <param name="dest">The destination.</param>
		/// <param name="origin">The origin.</param>
		/// <param name="grid">The grid.</param>
		/// <param name="u1">The u1.</param>
		/// <param name="v1">The v1.</param>
		/// <param name="u2">The u2.</param>
		/// <param name="v2">The v2.</param>
		/// <param name="transform">The transform.</param>
		/// <param name="color">The color.</param>
		public void AddItem(ref Vector2D dest, ref Vector2D origin, Vector2D[,] grid, float u1, float v1, float u2, float v2, ref Matrix2D transform, ref Color color)
		{
			if ((grid.GetLength(0) < 2) || (grid.GetLength(1) < 2))
			{
				return;
			}

			int cells = (grid.GetLength(0) - 1) * (grid.GetLength(1) - 1);
			ushort indicesCount = (ushort)(cells * 6);

			if (CurrentVertex + cells * 4 > VertexArray.Length)
			{
				Array.Resize(ref VertexArray, (VertexArray.Length + cells * 4) * 2);
				_pointer = IntPtr.Zero;
			}

			float u = (u2 - u1) / (grid.GetLength(1) - 1);
			float v = (v2 - v1) / (grid.GetLength(0) - 1);

			float destinationX = dest.X;
			float destinationY = dest.Y;

			for (int j = 0; j < grid.GetLength(0) - 1; j++)
			{
				for (int i = 0; i < grid.GetLength(1) - 1; i++)
				{
					Vector2D pos = grid[j, i];
					Vector2D posRight = grid[j, i + 1];
					Vector2D posDown = grid[j + 1, i];
					Vector2D posDownRight = grid[j + 1, i + 1];

					// This works like the plain grid overload, except that every grid point is
					// first shifted by -origin and run through transform before dest is added.
					pos.X = pos.X - origin.X;
					pos.Y = pos.Y - origin.Y;

					posRight.X = posRight.X - origin.X;
					posRight.Y = posRight.Y - origin.Y;

					posDown.X = posDown.X - origin.X;
					posDown.Y = posDown.Y - origin.Y;

					posDownRight.X = posDownRight.X - origin.X;
					posDownRight.Y = posDownRight.Y - origin.Y;

					VertexArray[CurrentVertex].Color = color;
					VertexArray[CurrentVertex].Position.X = destinationX + (transform.A * posDown.X + transform.B * posDown.Y);
					VertexArray[CurrentVertex].Position.Y = destinationY + (transform.C * posDown.X + transform.D * posDown.Y);
					VertexArray[CurrentVertex].TextureCoordinates.X = (i * u) + u1;
					VertexArray[CurrentVertex++].TextureCoordinates.Y = ((j + 1) * v) + v1;

					VertexArray[CurrentVertex].Color = color;
					VertexArray[CurrentVertex].Position.X = destinationX + (transform.A * pos.X + transform.B * pos.Y);
					VertexArray[CurrentVertex].Position.Y = destinationY + (transform.C * pos.X + transform.D * pos.Y);
					VertexArray[CurrentVertex].TextureCoordinates.X = (i * u) + u1;
					VertexArray[CurrentVertex++].TextureCoordinates.Y = (j * v) + v1;

					VertexArray[CurrentVertex].Color = color;
					VertexArray[CurrentVertex].Position.X = destinationX + (transform.A * posRight.X + transform.B * posRight.Y);
					VertexArray[CurrentVertex].Position.Y = destinationY + (transform.C * posRight.X + transform.D * posRight.Y);
					VertexArray[CurrentVertex].TextureCoordinates.X = ((i + 1) * u) + u1;
					VertexArray[CurrentVertex++].TextureCoordinates.Y = (j * v) + v1;

					VertexArray[CurrentVertex].Color = color;
					VertexArray[CurrentVertex].Position.X = destinationX + (transform.A * posDownRight.X + transform.B * posDownRight.Y);
					VertexArray[CurrentVertex].Position.Y = destinationY + (transform.C * posDownRight.X + transform.D * posDownRight.Y);
					VertexArray[CurrentVertex].TextureCoordinates.X = ((i + 1) * u) + u1;
					VertexArray[CurrentVertex++].TextureCoordinates.Y = ((j + 1) * v) + v1;
				}
			}

			CurrentIndex += indicesCount;
		}

		/// <summary>
		/// Adds the item using vertices data.
		/// </summary>
		/// <param name="vertices">The vertices.</param>
		/// <param name="verticesCount">The vertices count.</param>
		public void AddItem(VertexPosition2DColorTexture[] vertices, int verticesCount)
		{
			// Only whole quads are copied. A verticesCount of 10 gives 2 quads, 8 vertices and 12
			// indices, and the last 2 vertices are ignored; a count below 4 adds nothing.
			int polygons = verticesCount / 4;
			ushort indicesCount = (ushort)(polygons * 6);
			int copiedVertices = polygons * 4;

			if (CurrentVertex + copiedVertices > VertexArray.Length)
			{
				// The array is grown before copying so that Array.Copy never writes past its end.
				Array.Resize(ref VertexArray, (VertexArray.Length + copiedVertices) * 2);
				_pointer = IntPtr.Zero;
			}

			if (copiedVertices > 0)
			{
				// Vertices are copied unchanged, with no offset, transform or tint.
				Array.Copy(vertices, 0, VertexArray, CurrentVertex, copiedVertices);
				CurrentVertex += copiedVertices;
			}

			CurrentIndex += indicesCount;
		}

		/// <summary>
		/// Adds the item using destination, vertices data, origin and transformation matrix.
		/// </summary>
		/// <param name="dest">The dest.</param>
		/// <param name="vertices">The vertices.</param>
		/// <param name="verticesCount">The vertices count.</param>
		/// <param name="origin">The origin.</param>
		/// <param name="transform">The transform.</param>
		/// <param name="color">The color.</param>
		public void AddItem(ref Vector2D dest, VertexPosition2DColorTexture[] vertices, int verticesCount, ref Vector2D origin, ref Matrix2D transform, ref Color color)
		{
			// As in the copying overload, vertices left over after the last multiple of four are
			// skipped.
			int polygons = verticesCount / 4;
			ushort indicesCount = (ushort)(polygons * 6);

			if (CurrentVertex + polygons * 4 > VertexArray.Length)
			{
				Array.Resize(ref VertexArray, (VertexArray.Length + polygons * 4) * 2);
				_pointer = IntPtr.Zero;
			}

			float destinationX = dest.X;
			float destinationY = dest.Y;

			int i = 0;
			for (int j = 0; j < polygons; j++)
			{
				// i walks the source vertices four per quad, separately from CurrentVertex in the
				// destination.
				VertexPosition2DColorTexture vertex = vertices[i++];
				Vector2D pos = vertex.Position;
				// Each source position is made relative to origin, transformed, then moved to
				// dest, the same mapping the rectangle overload uses.
				pos.X = pos.X - origin.X;
				pos.Y = pos.Y - origin.Y;

				VertexArray[CurrentVertex].Position.X = destinationX + (transform.A * pos.X + transform.B * pos.Y);
				VertexArray[CurrentVertex].Position.Y = destinationY + (transform.C * pos.X + transform.D * pos.Y);
				// The vertex's own color is combined with the tint rather than replaced by it,
				// unlike in the other overloads.
				Color.Multiply(ref vertex.Color, ref color, out VertexArray[CurrentVertex].Color);
				VertexArray[CurrentVertex++].TextureCoordinates = vertex.TextureCoordinates;

				vertex = vertices[i++];
				pos = vertex.Position;
				pos.X = pos.X - origin.X;
				pos.Y = pos.Y - origin.Y;

				VertexArray[CurrentVertex].Position.X = destinationX + (transform.A * pos.X + transform.B * pos.Y);
				VertexArray[CurrentVertex].Position.Y = destinationY + (transform.C * pos.X + transform.D * pos.Y);
				Color.Multiply(ref vertex.Color, ref color, out VertexArray[CurrentVertex].Color);
				VertexArray[CurrentVertex++].TextureCoordinates = vertex.TextureCoordinates;

				vertex = vertices[i++];
				pos = vertex.Position;
				pos.X = pos.X - origin.X;
				pos.Y = pos.Y - origin.Y;

				VertexArray[CurrentVertex].Position.X = destinationX + (transform.A * pos.X + transform.B * pos.Y);
				VertexArray[CurrentVertex].Position.Y = destinationY + (transform.C * pos.X + transform.D * pos.Y);
				Color.Multiply(ref vertex.Color, ref color, out VertexArray[CurrentVertex].Color);
				VertexArray[CurrentVertex++].TextureCoordinates = vertex.TextureCoordinates;

				vertex = vertices[i++];
				pos = vertex.Position;
				pos.X = pos.X - origin.X;
				pos.Y = pos.Y - origin.Y;

				VertexArray[CurrentVertex].Position.X = destinationX + (transform.A * pos.X + transform.B * pos.Y);
				VertexArray[CurrentVertex].Position.Y = destinationY + (transform.C * pos.X + transform.D * pos.Y);
				Color.Multiply(ref vertex.Color, ref color, out VertexArray[CurrentVertex].Color);
				VertexArray[CurrentVertex++].TextureCoordinates = vertex.TextureCoordinates;
			}

			CurrentIndex += indicesCount;
		}
	}
}
