/*
 * Mega-win popup base that accepts only ScaleBehavior: IsBehaviorSupported returns true for that
 * type alone, and AttachBehavior passes the behavior on to the base class.
 */
using Evtero.Content;
using Evtero.Scene.V3;

using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;

using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using MegaWinPopupBase = BRITEVEX.Machines.UI.Popups.MegaWin.V3.MegaWinPopupBase;

namespace BRITEVEX.Machines.GameMode.Games.Game10289.Slot.Popups
{
	public class MegaWinPopupWithScale : MegaWinPopupBase, ISceneBehaviorTarget<ScaleBehavior>
	{
		public MegaWinPopupWithScale(ContainerNode rootSceneObject, Navigator navigator,
				IHierarchicContentManager contentManager)
			: base(rootSceneObject, navigator, contentManager)
		{
		}

		public void AttachBehavior(ScaleBehavior behavior)
		{
			base.AttachBehavior(behavior);
		}

		public override bool IsBehaviorSupported<TSceneBehavior>()
		{
			// The check is an exact type match, so a subclass of ScaleBehavior is reported as
			// unsupported.
			return typeof(TSceneBehavior) == typeof(ScaleBehavior);
		}
	}
}
