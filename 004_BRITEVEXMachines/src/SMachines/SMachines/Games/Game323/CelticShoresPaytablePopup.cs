/*
 * Variant of the paytable popup whose "pages" object holds two sets of pages, normal and promo.
 * When promo is on, state names gain a "_promo" suffix and the page count is halved.
 */
using Evtero;
using Evtero.Ext;
using Scene = Evtero.Scene;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.Attributes;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game323
{
    internal class CelticShoresPaytablePopup : PaytablePopup
    {
        private readonly Scene.SceneObject _page;
        private bool _isPromoEnabled;

        public CelticShoresPaytablePopup(Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _page = _sceneObject.BFSearch<Scene.SceneObject>("pages");
        }

        public CelticShoresPaytablePopup WithPromoEnabled(bool isEnabled)
        {
            _isPromoEnabled = isEnabled;

            // The flag is set before the first page is posted, so page 0 opens as "page_0_promo"
            // when promo is on.
            _page.PostStateMachineEvent(GetStateName(0));

            // Halving assumes each page has both a normal and a promo state: 6 raw children give
            // PageCount 3, and paging stops at "page_2_promo".
            if (_isPromoEnabled)
            {
                // raw paytable pages = norm + big_promo 

                PageCount /= 2;
            }

            return this;
        }

        protected override void ShowPage(int index)
        {
            _page.PostStateMachineEvent(GetStateName(index));
        }

        private string GetStateName(int index)
        {
            return $"page_{index}{(_isPromoEnabled ? "_promo" : "")}";
        }
    }
}
