/*
 * Reads from dynamic config whether a log id should be sent to support, and the timeout for doing
 * so. The timeout is read, in milliseconds, only when the flag is found and true. Otherwise it
 * stays zero.
 */
using System;
using DynamicConfig;

namespace BRITEVEX.Shared.Dev.Logging
{
	public class LogSettings
	{
		public readonly bool SendLogIdToSupport;
		public readonly TimeSpan SendLogIdToSupportTimeout;

	    public LogSettings(IDynamicConfig dynamicConfig)
	    {
		    if (dynamicConfig.TryGet<bool>("logging:send_log_id_to_support", out SendLogIdToSupport) && SendLogIdToSupport)
		    {
			    SendLogIdToSupportTimeout = TimeSpan.FromMilliseconds(dynamicConfig.Get<int>("logging:send_log_id_to_support_timeout_ms"));
		    }
	    }
	}
}
