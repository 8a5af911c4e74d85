/*
 * A single raffle ticket widget. Setup switches the type marker's visual state by raffle type and
 * writes the id as "#id". LayoutElementInterface hands the WinningTicket node's layout element to
 * layout containers, so that node's bounds size and place the ticket.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.UI
{
    [SceneResource("Raffles/MainScreen/sceneTicket.object", (ScreenConstructor)2, (SceneVersion)1)]
    public class RaffleTicketView : UIControlV3, Evtero.Layouts.ILayoutElementHolder
    {
        public BoundsLayoutElementNode _winningTicket;
        public MultilineBitmapTextNode _winningTicketWinningTicket;
        public ControlNode _winnersTicketType;

        public RaffleTicketView(ContainerNode parent, Evtero.Content.IHierarchicContentManager contentManager)
            : base(parent, contentManager)
        {
        }

        public void Setup(RaffleType type, string id)
        {
            // Any type other than Silver, including Invalid, gets the golden look.
            if (type == RaffleType.Silver)
            {
                this.WinnersTicketType_Silver();
            }
            else
            {
                this.WinnersTicketType_Golden();
            }

            // Example: id "1234" shows as "#1234", and a null id shows as "#".
            this._winningTicketWinningTicket.TextRenderer.Text = $"#{id}";
        }

        private Evtero.Layouts.ILayoutElement _layoutElementInterface;
        public Evtero.Layouts.ILayoutElement LayoutElementInterface
        {
            get
            {
                // This delegates to the WinningTicket node, so it can be used only after
                // InitializeComponents has bound that node.
                return _winningTicket.LayoutElementInterface;
            }
        }

        public void WinnersTicketType_Silver()
        {
            this._winnersTicketType.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("silver"));
        }

        public void WinnersTicketType_Golden()
        {
            this._winnersTicketType.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("golden"));
        }

        protected override void InitializeComponents()
        {
            this._winningTicket = this._sceneObject.FindById<BoundsLayoutElementNode>("WinningTicket");
            // This text node has the same id, WinningTicket, as the node it lives in. The lookup
            // is made from _winningTicket, not from the scene root.
            this._winningTicketWinningTicket = this._winningTicket.FindById<MultilineBitmapTextNode>("WinningTicket");
            this._winnersTicketType = this._winningTicket.FindById<ControlNode>("WinnersTicketType");
            base.InitializeComponents();
        }
    }
}
