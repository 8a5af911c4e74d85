/*
 * Blend state for the OpenGL ES 2.0 device that converts the portable description once at
 * construction. The blend equation and factors become GL enum values, and the write mask becomes
 * one boolean per channel, so the renderer can apply them without further translation.
 */
using System;
using Evtero.Graphics;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL.States
{
  internal class OpenGLBlendState : BlendState
  {
    internal Boolean Enable;
    internal All EquationMode;
    internal All BlendFactorSrc;
    internal All BlendFactorDest;
    internal Boolean WriteMaskR;
    internal Boolean WriteMaskG;
    internal Boolean WriteMaskB;
    internal Boolean WriteMaskA;
    
    public OpenGLBlendState(IGraphicsDevice device, BlendDescription description) : base(device, description)
    {
      Enable = description.Enable;
      EquationMode = GLHelper20.BlendFunction2GL(description.BlendFunction);
      BlendFactorSrc = GLHelper20.BlendFactor2GL(description.SourceBlendFactor);
      BlendFactorDest = GLHelper20.BlendFactor2GL(description.DestinationBlendFactor);
      // Each flag is true when its channel bit is set in WriteColorMask; for example, a mask of
      // only R and A leaves G and B false.
      WriteMaskR = (description.WriteColorMask & ColorWriteMask.R) != 0;
      WriteMaskG = (description.WriteColorMask & ColorWriteMask.G) != 0;
      WriteMaskB = (description.WriteColorMask & ColorWriteMask.B) != 0;
      WriteMaskA = (description.WriteColorMask & ColorWriteMask.A) != 0;
    }
  }
}
