/*
 * Supplies forced-update popup texts from dynamic config and reads the config again on every
 * property access. The message body is passed through NormalizeMultiline, and the button title is
 * upper-cased with invariant culture.
 */
using System;
using DynamicConfig;
using Evtero.Ext;
using BRITEVEX.CommonViews.Init;

namespace BRITEVEX.Shared.TextResources
{
	public class CommonConfigTextResources : ICommonConfigTextResources
	{
		private readonly IDynamicConfig _dynamicConfig;

		public CommonConfigTextResources(IDynamicConfig dynamicConfig)
		{
			_dynamicConfig = dynamicConfig;
		}

		//  Common texts
		public string ForceUpdateMsgTitle { get { return _dynamicConfig.Get<string>("forced_update:message_title"); } }
		public string ForceUpdateMsg { get { return _dynamicConfig.Get<string>("forced_update:message").NormalizeMultiline(); } }		
		public string ForceUpdateMsgButtonTitle { get { return _dynamicConfig.Get<string>("forced_update:message_button_title").ToUpperInvariant(); } }
	}
}
