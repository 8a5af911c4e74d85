/*
 * Value type pairing an integer size with the ResizeMode that goes with it; the constructor only
 * sets both fields.
 */
using System.Runtime.CompilerServices;

namespace Evtero
{
	public struct SizeInfo
	{
	    public int Size;
	    public ResizeMode ResizeMode;
		
		public SizeInfo (int size, ResizeMode mode)
		{
			Size = size;
			ResizeMode = mode;
		}
	}
}
