/*
 * Builds an Effect by gathering the effect types from an EffectsResource and handing them to an
 * EffectRegistrator, either directly or by looking up a named object in a SceneResource.
 */
using System;
using System.Collections.Generic;
using Evtero.Graphics;
using Evtero.SceneV2.Resource;
using Evtero.Graphics.RenderFilters;

namespace Evtero.SceneV2
{
	public class EffectBuilder : IEffectBuilder
	{
		private readonly EffectRegistrator _registrator;

		public EffectBuilder(EffectRegistrator registrator)
		{
			_registrator = registrator;
		}

		public Effect BuildEffect(EffectsResource resource)
		{
			Effect eff = null;
			if (resource != null) {
				List<EffectResource> efs = resource.Effects;
				List<Type> effList = new List<Type> ();
				for (int i = 0; i < efs.Count; i++) {
					EffectResource e = efs [i];
					// Entries without a type are skipped, so the array passed on can be shorter
					// than the resource list.
					if (e.Type != null) {
						effList.Add (e.Type);
					}
				}
				eff = _registrator.CreateEffect (effList.ToArray());
			}
			return eff;
		}

		public Effect BuildEffect(FastString name, SceneResource sr)
		{
			Effect effect = null;
			object value = null;
			// A missing name, or a value that is not an EffectsResource, yields null.
			sr.Objects.TryGetValue (name, out value);
			if (value != null) {
				effect = BuildEffect (value as EffectsResource);
			}
			return effect;
		}


	}//EffectBuilder class
}
