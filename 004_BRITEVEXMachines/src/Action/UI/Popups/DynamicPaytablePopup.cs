/*
 * Fills a paytable popup with prize values: for each pay table entry it finds the icon node named
 * after the entry's id, then writes each prize into that icon's numbered prize nodes.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.UI.Popups
{
    internal class DynamicPaytablePopup : V3.PaytablePopup
    {
        public DynamicPaytablePopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) :
            base(rootSceneObject, contentManager)
        {
        }

        public void DrawPayValues(NrePayTable[] payTable)
        {
            foreach (var item in payTable)
            {
                var iconNode = _sceneObject.BfSearch(string.Format("icon_id_{0}", item.id));
                if (iconNode != null)
                {
                    SetPrizeValue(iconNode, item.prizes);
                }
            }
        }

        /// <summary>
        /// Prize i goes to node prize_{i+1}, so prizes[0] fills prize_1 and a three-element array
        /// fills prize_1 to prize_3. Missing prize nodes are skipped, as are entries in
        /// DrawPayValues that have no matching icon.
        /// </summary>
        private static void SetPrizeValue(AbstractNode item, int[] prizes)
        {
            for (var i = 0; i < prizes.Length; i++)
            {
                var id = i + 1;
                var nodeId = string.Format("prize_{0}", id);

                var node = item.BfSearch(nodeId);
                if (node != null)
                {
                    node.ChangeText(prizes[i].ToCommaSeparatedString());
                }
            }
        }
    }
}
