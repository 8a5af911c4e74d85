/*
 * Plain data holder pairing a game id with a canvas node, touch hook, hold action and view
 * context, all as public mutable fields.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Games.API.Command
{
    public class SlotInitializedParams
    {
        public int GameId;
        public ContainerNode Canvas;
        public TouchHook MachineTouchHook;
        public HoldAction SlotHolder;
        public IViewContext ViewContext;
    }
}
