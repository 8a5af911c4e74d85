/*
 * Accepts drawable icons and a comparer through UseIcons, and draws them in RenderIcons, which
 * returns a bool.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels
{
	public interface IIconsRenderer
	{
		void UseIcons(List<IconsInfo> drawableIcons, IComparer<IconsInfo> comparer);

		bool RenderIcons(Game game, GameTime time, RenderContext renderSupport);
	}
}
