/*
 * Groups overrides for view context, showing behavior, text overlay factory and auto-close time in
 * milliseconds.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.InApp.API.Model
{
	public class InAppModelSettings
	{
		public IViewContext CustomViewContext;
		public IShowingBehavior<AbstractNode> CustomShowingBehavior;
		public int AutoCloseTimeInMilliseconds;
		public IOverlayFactoryWithText CustomOverlayFactory;
	}
}
