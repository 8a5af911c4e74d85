/*
 * Binds this bonus's scene to named nodes: the pickable items, the free-spin text, and the
 * background and timer sound controls. The action builder uses all of them.
 */
using System.Linq;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;

namespace BRITEVEX.Machines.Slots.Bonus.ChooseActiveGameFieldForFsBonus
{
	public class ChooseActiveGameFieldForFsBonusView: BonusViewBase
	{
		/// <summary>
		/// With round id 0 the path becomes "bonus/round0/scene.object".
		/// </summary>
		protected override string ScenePath => $"bonus/round{ChooseActiveGameFieldForFsBonusConstants.ChooseActiveGameFieldForFsBonusId}/scene.object";
		public AbstractNode TextFreeSpins;
        public ControlNode BackgroundSound;
        public ControlNode TimerBackgroundSound;

        protected override void OnInitialize()
		{
			// Items are collected by the pattern item_0, item_1 and so on. Their order sets the
			// index used by both PrizeItem.Id and selectedIndex.
			var items = Scene.GetAllChildByPattern<AbstractButtonNode> ("item_{0}", 0).Select(i => (WidgetNode)i).ToArray();
			Items = items;
			TextFreeSpins = Scene.BfSearch<AbstractNode>("txt_freeSpins");
            BackgroundSound = Scene.BfSearch<ControlNode>("sound_bg");
            TimerBackgroundSound = Scene.BfSearch<ControlNode>(ChooseActiveGameFieldForFsBonusConstants.TimerSound);
        }
    }
}
