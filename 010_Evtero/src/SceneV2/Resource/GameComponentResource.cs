/*
 * Plain data record for a game component read from JSON: type, template and animation names bound
 * to lowercase keys, plus a free-form property dictionary that has no JSON name attribute.
 */
using System;
using System.Collections.Generic;
using Evtero.JSON;
using Evtero.Graphics;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;
using Evtero.SceneV2.Actions;

namespace Evtero.SceneV2.Resource
{
	public class GameComponentResource
	{
		[JSONValue(Name = "type")]
		public string Type;

		[JSONValue(Name = "template")]
		public string Template;

		[JSONValue(Name = "animation")]
		public string Animation;

		public Dictionary<string, object> Properties
        {
            get;
            set;
        }

	}
}
