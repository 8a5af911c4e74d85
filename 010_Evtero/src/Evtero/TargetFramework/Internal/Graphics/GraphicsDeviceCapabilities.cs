/*
 * Device capability flags; only NonPow2Textures, bit 0, is defined.
 */
using System;

namespace Evtero.Graphics {
	[Flags]
	public enum GraphicsDeviceCapabilities {
		None = 0,
		NonPow2Textures = 1 << 0,
	}
}
