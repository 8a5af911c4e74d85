/*
 * Bundles the render state managers for one graphics device: the constructor creates blend,
 * sampler, rasterizer, stencil, program and texture managers on that same device, and the effect
 * factory is made on first use. Setting the default rasterizer context or projection state also
 * pushes its viewport or projected area onto the device.
 */
using Evtero.Graphics;

namespace Evtero
{
	public class RenderSupport
	{
		public RenderSupport(IGraphicsDevice device)
		{
			GraphicsDevice = device;
			BlendStatesManager = new BlendStatesManager(device);
			SamplerStatesManager = new SamplerStatesManager(device);
			RasterizerStatesManager = new RasterizerStatesManager(device);
			StencilStatesManager = new StencilStatesManager(device);
			ProgramManager = new ProgramManager(device);
			TextureManager = new TextureManager(device);
		}

		public IGraphicsDevice GraphicsDevice { get; private set; }

		public BlendStatesManager BlendStatesManager { get; private set; }

		public SamplerStatesManager SamplerStatesManager { get; private set; }

		public RasterizerStatesManager RasterizerStatesManager { get; private set; }

		public StencilStatesManager StencilStatesManager { get; private set; }

		public ProgramManager ProgramManager { get; private set; }

		public TextureManager TextureManager { get; private set; }

		private Evtero.Graphics.Effects.EffectFactory _effectFactory;

		public Evtero.Graphics.Effects.EffectFactory EffectFactory
		{
			// Created on first read and reused after that; the factory receives this
			// RenderSupport.
			get { return _effectFactory ?? (_effectFactory = new Evtero.Graphics.Effects.EffectFactory(this)); }
		}

		private Evtero.Graphics.States.RasterizerContext _defaultRasterizerContext;
		private Evtero.Graphics.States.ProjectionState _defaultProjectionState;

		public Evtero.Graphics.States.RasterizerContext DefaultRasterizerContext
		{
			get { return _defaultRasterizerContext; }
			set
			{
				_defaultRasterizerContext = value;
				// A null value is stored but leaves the device's viewport as it was; the same
				// holds for a null projection below.
				if (value != null && GraphicsDevice != null)
					GraphicsDevice.ViewPort = value.ViewPort.Bounds;
			}
		}

		public Evtero.Graphics.States.ProjectionState DefaultProjectionState
		{
			get { return _defaultProjectionState; }
			set
			{
				_defaultProjectionState = value;
				if (value != null && GraphicsDevice != null)
				{
					// Math.Round rounds halves to even: 0.5 becomes 0, 1.5 becomes 2 and 799.6
					// becomes 800.
					RectangleF projection = value.Projection;
					GraphicsDevice.CoordinateSystem = new Rectangle(
						(int)System.Math.Round(projection.X), (int)System.Math.Round(projection.Y),
						(int)System.Math.Round(projection.Width), (int)System.Math.Round(projection.Height));
				}
			}
		}
	}
}
