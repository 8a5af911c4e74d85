/*
 * Keeps the LoginRequire handlers and runs them synchronously on the caller's thread when
 * UserUnauthorized is called. The field starts as a no-op that outside code cannot remove, so the
 * call never hits null.
 */
using System;
using System.Threading;

namespace SYDENOR.Common.SocialNetwork
{
	public class SocialNetworkUnauthorizedHandler
	{
		private Action _loginRequire = () => { };

		public event Action LoginRequire
		{
			add
			{
				Action oldValue, expected;
				// Delegates are immutable, so a new combined delegate is built and swapped in only
				// if no other thread replaced the field in the meantime; otherwise the loop
				// retries with the fresh value.
				do
				{
					oldValue = _loginRequire;
					var newValue = oldValue + value;
					expected = Interlocked.CompareExchange(ref _loginRequire, newValue, oldValue);
				}
				while (expected != oldValue);
			}
			remove
			{
				Action oldValue, expected;
				do
				{
					oldValue = _loginRequire;
					var newValue = oldValue - value;
					expected = Interlocked.CompareExchange(ref _loginRequire, newValue, oldValue);
				}
				while (expected != oldValue);
			}
		}

		public void UserUnauthorized()
		{
			_loginRequire();
		}
	}
}
