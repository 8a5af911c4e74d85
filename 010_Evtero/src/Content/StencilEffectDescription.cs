/*
 * JSON-mapped stencil settings applied to a stencil effect by GetFromDescription.
 */
using Evtero.Graphics;
using Evtero.JSON;

namespace Evtero.Content
{
	public class StencilEffectDescription : SceneObjectDescription
	{
		[JSONValue(Name = "enabled")]
		public bool Enable;
		[JSONValue(Name = "referenceValue")]
		public int ReferenceValue;
		[JSONValue(Name = "mask")]
		public uint Mask;
		[JSONValue(Name = "writeMask")]
		public uint WriteMask;
		[JSONValue(Name = "fail")]
		public StencilOperation Fail;
		[JSONValue(Name = "zFail")]
		public StencilOperation ZFail;
		[JSONValue(Name = "zPass")]
		public StencilOperation ZPass;
		[JSONValue(Name = "function")]
		public CompareFunction Function;

		/// <summary>
		/// All-ones masks take every stencil bit into the comparison and the write, and Always
		/// passes every comparison, so keys missing from the JSON leave the test open; Enable stays
		/// false.
		/// </summary>
		public StencilEffectDescription()
		{
			Mask = uint.MaxValue;
			WriteMask = uint.MaxValue;
			Function = CompareFunction.Always;
		}
	}
}
