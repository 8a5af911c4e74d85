/*
 * Pairs an iteration count from the "iterations" key with one untyped child action, which has no
 * JSON name attribute.
 */
using System;
using Evtero.JSON;
using Evtero.Graphics;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;
using Evtero.SceneV2.Actions;

namespace Evtero.SceneV2.Resource
{
	public class RepeatActionResource
	{
		[JSONValue(Name = "iterations")]
		public int Iterations;

		public object Action;
	}
}
