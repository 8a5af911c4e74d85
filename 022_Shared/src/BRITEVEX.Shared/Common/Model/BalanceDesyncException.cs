/*
 * Balance desynchronization exception derived from AppException, built from a message with or
 * without an inner exception.
 */
using System;
using Core;

namespace BRITEVEX.Shared.Common.Model
{
	public class BalanceDesyncException : AppException
	{
		public BalanceDesyncException( string message ) : base( message ) { }

		public BalanceDesyncException( string message, Exception inner ) : base( message, inner ) { }
	}
}
