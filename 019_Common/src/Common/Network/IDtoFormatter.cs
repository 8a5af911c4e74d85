/*
 * Defines turning a DTO into bytes, and text back into an object of a given type.
 */
using System;

namespace SYDENOR.Common.Network
{
	public interface IDtoFormatter
	{
        object Deserialize(Type type, string strData);
        
		byte[] Serialize(object dto);
	}
}
