/*
 * Builds a Countdown from a time getter, an update callback and a completion callback.
 */
using SYDENOR.Common.Utils;
using System;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
	public interface ICountdownFactory
	{
		Countdown Create(Func<TimeSpan> getTime, Action<TimeSpan> update, Action completed);
	}
}
