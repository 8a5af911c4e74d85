using System;
using System.Collections.Generic;

namespace Evtero.Graphics
{
	public struct SpriteBatchStates : IEquatable<SpriteBatchStates>
	{
		public BlendState BlendState;
		public SamplerState SamplerState;
		public RasterizerState RasterizerState;
		public StencilState StencilState;
		public Effect Effect;
		public Evtero.Graphics.States.RasterizerContext RasterizerContext;

		public bool Equals(SpriteBatchStates other)
		{
			return
				(BlendState == other.BlendState) &&
				(Effect == other.Effect || (Effect != null && Effect.Equals(other.Effect))) &&
				(StencilState == other.StencilState) &&
				(SamplerState == other.SamplerState) &&
				(RasterizerState == other.RasterizerState) &&
				(RasterizerContext == other.RasterizerContext);
		}
	}

	public sealed class SpriteBatchManager : ISpriteBatchDrawer
	{
		private readonly SpriteBatchStates _states;
		private readonly RenderSupport _renderSupport;
		private readonly SpriteBatch _batch;
		private readonly Stack<SpriteBatchStates> _statesStack;
		private SpriteBatchStates _lastDrawingStates;
		private bool _stackChanged;

		public SpriteBatchManager(RenderSupport support)
		{
			_renderSupport = support;
			_batch = new SpriteBatch(support);
			_statesStack = new Stack<SpriteBatchStates>();
			_states = new SpriteBatchStates();
		}

		public RenderSupport RenderSupport
		{
			get
			{
				return _renderSupport;
			}
		}

		/// <summary>
		/// Begins the process of sprite batch drawing.
		/// </summary>
		public void Begin()
		{
			_statesStack.Clear();
			_statesStack.Push(_states);

			_lastDrawingStates = _states;
			_stackChanged = false;

			_batch.Begin();
		}

		/// <summary>
		/// Ends the process of sprite batch drawing.
		/// </summary>
		public void End()
		{
			_batch.End();
		}

		/// <summary>
		/// Flushes buffered data.
		/// </summary>
		public void Flush()
		{
			_batch.End();
			_stackChanged = false;

			SpriteBatchStates states = _statesStack.Peek();
			_lastDrawingStates = states;
			_batch.Begin(states.BlendState, states.SamplerState, states.RasterizerState, states.StencilState, states.Effect, states.RasterizerContext);
		}

		/// <summary>
		/// Peeks the last pushed states.
		/// </summary>
		public SpriteBatchStates PeekStates()
		{
			return _statesStack.Peek();
		}

		/// <summary>
		/// Pushes the states to the states stack using specific arguments.
		/// </summary>
		/// <param name="blendState">State of the blend to change. Null for not changing.</param>
		public void PushStates(BlendState blendState)
		{
			PushStates(null, blendState, null, null, null);
		}

		public void PushStates(BlendState blendState, Effect effect)
		{
			PushStates(effect, blendState, null, null, null);
		}

		/// <summary>
		/// Pushes the states to the states stack using specific arguments.
		/// </summary>
		/// <param name="effect">The effect to change. Null for not changing.</param>
		/// <param name="blendState">State of the blend to change. Null for not changing.</param>
		/// <param name="samplerState">State of the sampler to change. Null for not changing.</param>
		/// <param name="rasterState">State of the raster to change. Null for not changing.</param>
		/// <param name="stencilState">State of the stencil to change. Null for not changing.</param>
		public void PushStates(Effect effect = null, BlendState blendState = null, SamplerState samplerState = null, RasterizerState rasterState = null, StencilState stencilState = null)
		{
			SpriteBatchStates lastStates = _statesStack.Peek();

			if (blendState != null)
			{
				lastStates.BlendState = blendState;
			}
			if (samplerState != null)
			{
				lastStates.SamplerState = samplerState;
			}
			if (rasterState != null)
			{
				lastStates.RasterizerState = rasterState;
			}
			if (stencilState != null)
			{
				lastStates.StencilState = stencilState;
			}
			if (effect != null)
			{
				lastStates.Effect = effect;
			}

			_statesStack.Push(lastStates);
			_stackChanged = true;
		}

		/// <summary>
		/// Pushes the states to the states stack using specific SpriteBatchStates.
		/// </summary>
		/// <param name="state">State set, used to draw.</param>
		public void PushStates(SpriteBatchStates state)
		{
			_statesStack.Push(state);
			_stackChanged = true;
		}

		/// <summary>
		/// Pops the lasted changed states from the stack.
		/// </summary>
		/// <returns>State set, which was used to Pop.</returns>
		public SpriteBatchStates PopStates()
		{
			_stackChanged = true;
			return _statesStack.Pop();
		}

		#region Draw methods

		public bool Draw(Texture2D texture, RectangleF destRect)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, destRect);
		}

		public bool Draw(Texture2D texture, RectangleF destRect, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, destRect, color);
		}

		public bool Draw(Texture2D texture, RectangleF destRect, Rectangle srcRect, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, destRect, srcRect, color);
		}

		public bool Draw(Texture2D texture, RectangleF destRect, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, destRect, srcRect, origin, transform, color);
		}

		public bool DrawRect(RectangleF rect, Color color, Vector2D origin, Matrix2D transform)
		{
			return ManageSpriteBatch() | _batch.DrawRect(rect, color, origin, transform);
		}

		public bool Draw(Texture2D texture, Vector2D dest)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, dest);
		}

		public bool Draw(Texture2D texture, Vector2D dest, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, dest, color);
		}

		public bool Draw(Texture2D texture, Vector2D dest, Rectangle srcRect, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, dest, srcRect, color);
		}

		public bool Draw(Texture2D texture, Vector2D dest, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, dest, srcRect, origin, transform, color);
		}

		public bool Draw(Texture2D texture, Vector2D dest, Vector2D[,] grid, Rectangle srcRect, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, dest, grid, srcRect, color);
		}

		public bool Draw(Texture2D texture, Vector2D dest, Vector2D[,] grid, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, dest, grid, srcRect, origin, transform, color);
		}

		public bool Draw(Texture2D texture, Vector2D dest, VertexPosition2DColorTexture[] vertices, int verticesCount, Vector2D origin, Matrix2D transform, Color color)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, dest, vertices, verticesCount, origin, transform, color);
		}

		public bool Draw(Texture2D texture, VertexPosition2DColorTexture[] vertices, int verticesCount)
		{
			return ManageSpriteBatch() | _batch.Draw(texture, vertices, verticesCount);
		}

		public bool Draw<T>(Texture2D texture, T[] vertices, int verticesCount) where T : struct, IVertex
		{
			return ManageSpriteBatch() | _batch.Draw(texture, vertices, verticesCount);
		}

		public bool DrawNonIndexed<T>(PrimitiveType primitiveType, Texture2D texture, T[] vertices, int verticesCount) where T : struct, IVertex
		{
			return ManageSpriteBatch() | _batch.DrawNonIndexed(primitiveType, texture, vertices, verticesCount);
		}
		#endregion

		private bool ManageSpriteBatch()
		{
			bool finished = false;
			if (_stackChanged)
			{
				SpriteBatchStates states = _statesStack.Peek();
				if (!states.Equals(_lastDrawingStates))
				{
					_batch.End();
					_batch.Begin(states.BlendState, states.SamplerState, states.RasterizerState, states.StencilState, states.Effect, states.RasterizerContext);
					_lastDrawingStates = states;
					finished = true;
				}
				_stackChanged = false;
			}
			return finished;
		}
	}
}
