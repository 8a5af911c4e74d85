/*
 * Stencil settings record read from JSON, with defaults for any key the data leaves out.
 */
using System;
using Evtero.JSON;
using Evtero.Graphics;

namespace Evtero.SceneV2.Resource
{
	public class StencilEffectResource
	{
		[JSONValue(Name = "enabled")]
		public Boolean Enable;
		
		[JSONValue(Name = "referenceValue")]
		public int ReferenceValue;
		
		[JSONValue(Name = "mask")]
		public UInt32 Mask;
		
		[JSONValue(Name = "writeMask")]
		public UInt32 WriteMask;
		
		[JSONValue(Name = "fail")]
		public StencilOperation Fail;

		[JSONValue(Name = "zFail")]
		public StencilOperation ZFail;

		[JSONValue(Name = "zPass")]
		public StencilOperation ZPass;

		[JSONValue(Name = "function")]
		public CompareFunction Function;

		/// <summary>
		/// By default stencil is off, the reference is 0, read and write masks have all 32 bits
		/// set, every operation is Keep and the compare is Always. So an enabled stencil with no
		/// other settings passes every pixel and leaves the buffer unchanged.
		/// </summary>
		public StencilEffectResource()
		{
			Enable = false;
			ReferenceValue = 0;
			Mask = 0xFFFFFFFF;
			WriteMask = 0xFFFFFFFF;
			
			Fail = StencilOperation.Keep;
			ZFail = StencilOperation.Keep;
			ZPass = StencilOperation.Keep;
			Function = CompareFunction.Always;
		}
	}
}
