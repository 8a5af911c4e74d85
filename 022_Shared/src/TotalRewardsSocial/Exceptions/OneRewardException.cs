/*
 * An Exception subclass that carries just a message.
 */
using System;

namespace BRITEVEX.Shared.TotalRewardsSocial.Exceptions
{
	public class OneRewardException : Exception
	{
		public OneRewardException(string message) : base(message) {
		}
	}
}
