/*
 * Common base exception for engine errors, with or without a message.
 */
using System;

namespace NewMinigameEngine.Exceptions
{
	public class MiniGameEngineException:Exception
	{
		public MiniGameEngineException()
		{
		}

		public MiniGameEngineException(string message)
			: base(message)
		{
		}
	}
}
