/*
 * Exception type that wraps another exception with a message.
 */
using System;
using SM.Gems.Models;

namespace BRITEVEX.Arena.Game
{
	internal class ClassicRoomInfoException : Exception
	{
		public ClassicRoomInfoException(string message, Exception e) : base(message, e)
		{
		}
	}
}
