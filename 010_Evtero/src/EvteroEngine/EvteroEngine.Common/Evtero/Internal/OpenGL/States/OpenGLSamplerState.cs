/*
 * Sampler state for the OpenGL device that translates the filter and address modes into GL enum
 * values once at construction and stores them as Int32 values.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Internal.OpenGL.States
{
  internal class OpenGLSamplerState : SamplerState
  {
    internal Int32 MinFilter;
    internal Int32 MagFilter;
    internal Int32 AddressModeU;
    internal Int32 AddressModeV;

    public OpenGLSamplerState(IGraphicsDevice device, SamplerDescription description) : base(device, description)
    {
      MinFilter = (Int32)GLHelper20.Filter2GL(description.MinFilter);
      MagFilter = (Int32)GLHelper20.Filter2GL(description.MagFilter);
      AddressModeU = (Int32)GLHelper20.AddressMode2GL(description.AddressModeU);
      AddressModeV = (Int32)GLHelper20.AddressMode2GL(description.AddressModeV);
    }
  }
}
