/*
 * Looks up pay-table entries by name and adds a one-shot animation to state-machine transitions.
 * Both lookups scan the array in order, skip null entries and null names, and compare names
 * without regard to case. The two AppendPlayOnceAnimation overloads do the same job for two
 * transition types. Each one plays the new animation after the transition's current one. A final
 * code step then puts the previous animation back, so the extra part plays only on the next run of
 * that transition.
 */
using System;
using System.Collections.Generic;
using Linq.Extras;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext.Utils;
using Evtero.Fsm;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
	public static class PromotionsExtensions
	{
		/// <summary>
		/// If several entries share a name, the first one wins; the method returns null when
		/// nothing matches.
		/// </summary>
		public static NrePayTable GetIconByName(this NrePayTable[] table, string name)
		{
			for (var i = 0; i < table.Length; i++)
			{
				if (table[i] != null && table[i].name != null && table[i].name.Equals(name, StringComparison.OrdinalIgnoreCase))
				{
					return table[i];
				}
			}

			return null;
		}

		/// <summary>
		/// This is a substring match, so any name that contains "Low" in any case is included; the
		/// result is an empty list, not null, when nothing matches.
		/// </summary>
		public static List<NrePayTable> GetLowIcons(this NrePayTable[] table)
		{
			var res = new List<NrePayTable>();
			for (var i = 0; i < table.Length; i++)
			{
				if (table[i] != null && table[i].name != null && table[i].name.IndexOf("Low", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					res.Add(table[i]);
				}
			}
			return res;
		}

		internal static void AppendPlayOnceAnimation(this AbstractTransition transition, AbstractIntervalAction animation)
		{
			var baseAnimation = transition.Action;
			// A null animation becomes a zero-length empty action, so the series still runs and
			// still restores the original.
			var nextAnimation = animation ?? new EmptyIntervalAction(0);
			if (baseAnimation != null)
			{
				// The series is built lazily, when the transition asks for its animation; its last
				// step restores the base action, which undoes this append after one play.
				transition.SetLazyAnimation(()=> new SeriesAction(baseAnimation, nextAnimation, Act.Code(() =>
				{
					transition.Action = baseAnimation;
				})));
			}
			else
			{
				// With no base action the series holds only the new animation, and the restore
				// step sets Action back to null.
				transition.SetLazyAnimation(()=> new SeriesAction(nextAnimation, Act.Code(() =>
				{
					transition.Action = baseAnimation;
				})));
			}
		}

		internal static void AppendPlayOnceAnimation(this Evtero.States.AbstractTransition transition, AbstractIntervalAction animation)
		{
			var baseAnimation = transition.Animation;
			var nextAnimation = animation ?? new EmptyIntervalAction(0);
			transition.Animation = baseAnimation != null
				? new SeriesAction(baseAnimation, nextAnimation, Act.Code(() => { transition.Animation = baseAnimation; }))
				: new SeriesAction(nextAnimation, Act.Code(() => { transition.Animation = baseAnimation; }));
		}
	}
}
