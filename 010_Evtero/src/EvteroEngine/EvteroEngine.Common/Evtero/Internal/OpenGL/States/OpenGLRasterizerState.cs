/*
 * Copies scissor enable and line width from the rasterizer description into fields the OpenGL
 * device reads.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Internal.OpenGL.States
{
  internal class OpenGLRasterizerState : RasterizerState
  {
    internal Boolean ScissorEnable;
    internal Single LineWidth;

    public OpenGLRasterizerState(IGraphicsDevice device, RasterizerDescription description) : base(device, description)
    {
      ScissorEnable = description.ScissocTestEnable;
      LineWidth = description.LineWidth;
    }
  }
}
