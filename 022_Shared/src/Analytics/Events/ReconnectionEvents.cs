/*
 * Builds reconnection and silent login events. The error id is sent as text via ToStringFast
 * together with the request endpoint, and only the reconnection event carries the wrapped
 * exception.
 */
using EventStreaming;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using System;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class ReconnectionEvents
	{
		public static EventStreamEvent ReconnectionEvent(long errorId, Exception error, string requestEndpoint)
		{
			return ES.ReconnectionEvent(errorId.ToStringFast(), ESUtils.WrapError(error), requestEndpoint);
		}

		public static EventStreamEvent SilentLoginEvent(long errorId, string requestEndpoint)
		{
			return ES.SilentLoginEvent(errorId.ToStringFast(), requestEndpoint);
		}
	}
}
