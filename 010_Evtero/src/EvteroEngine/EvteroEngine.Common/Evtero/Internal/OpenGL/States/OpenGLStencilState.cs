/*
 * Stencil state for the OpenGL device that translates the comparison function and the three
 * stencil operations into GL enums once at construction. It stores the reference value and both
 * masks as Int32 values.
 */
using System;
using Evtero.Graphics;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL.States
{
  internal class OpenGLStencilState : StencilState
  {
    internal Boolean Enable;
    internal All StencilFunction;
    internal All FailStencilOperation;
    internal All ZFailStencilOperation;
    internal All ZPassStencilOperation;
    internal Int32 ReferenceValue;
    internal Int32 Mask;
    internal Int32 WriteMask;

    public OpenGLStencilState(IGraphicsDevice device, StencilDescription description) : base(device, description)
    {
      Enable = description.Enable;
      StencilFunction = GLHelper20.CompareFunc2GL(description.Function);
      ReferenceValue = description.ReferenceValue;
      Mask = (Int32)description.Mask;
      WriteMask = (Int32)description.WriteMask;
      FailStencilOperation = GLHelper20.StencilOperation2GL(description.Fail);
      ZFailStencilOperation = GLHelper20.StencilOperation2GL(description.ZFail);
      ZPassStencilOperation = GLHelper20.StencilOperation2GL(description.ZPass);
    }
  }
}
