/*
 * Exception for screens the code cannot handle, carrying a message and optionally the exception
 * that caused it.
 */
using System;

namespace SYDENOR.Common.Screen
{
	public class UnsupportedScreenException : Exception
	{
		public UnsupportedScreenException(string message)
			: base(message)
		{
		}

		public UnsupportedScreenException(string message, Exception inner)
			: base(message, inner)
		{
		}
	}
}
