/*
 * Shows a raffle popup announcing how many silver and golden tickets the player received. Setup
 * takes the two amounts and binds the close and collect buttons to popup results. It writes the
 * counts into text nodes and sends named states to the TicketType and ending nodes, so the scene
 * picks the golden-plus-silver or silver-only layout and the singular or plural wording. The nodes
 * it touches are resolved from the scene object by InitializeComponents. Every visual change is a
 * string event sent to a node's state machine, so each name has to match a state defined in the
 * scene resource.
 */
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;

namespace BRITEVEX.Shared.Raffles.UI
{
    [SceneResource("Raffles/Popup/GotTickets/PopupGotTicket.object")]
    public class RafflesGotTicketsPopup : PopupV3<RafflesGotTicketsPopup.Result>
    {
        /// <summary>
        /// Result the popup closes with. OpenRafflesScreen has the same underlying value as
        /// ProceedToTicketScreen, so the two cannot be told apart once returned, and a switch can
        /// carry a case for only one of them.
        /// </summary>
        public enum Result
        {
            ProceedToTicketScreen,
            Close,
            OpenRafflesScreen = ProceedToTicketScreen
        }

        /// <summary>
        /// Combines the DoNotHideOthers and FadeIn options, so the popup fades in and leaves other
        /// shown nodes visible.
        /// </summary>
        public static readonly IShowingBehavior<AbstractNode> ShowingBehavior = new GenericShowingBehavior<AbstractNode>
        {
            Flags = ShowingBehaviorOptions.DoNotHideOthers | ShowingBehaviorOptions.FadeIn
        };

        public ButtonNode _collectBtn;
        public ControlNode _ticketType;
        public ButtonNode _closeBtn;
        public ControlNode _silverTicketEnding;
        public MultilineBitmapTextNode _silverTickets;
        public MultilineBitmapTextNode _goldenTickets;
        public ControlNode _goldenTicketEnding;

        public RafflesGotTicketsPopup(ContainerNode node, IHierarchicContentManager contentManager) 
            : base(node, contentManager)
        {
        }

        /// <summary>
        /// The amounts decide the wording: exactly 1 selects the "ticket" state, and any other
        /// value, including 0, selects "tickets". The golden count is written, and the
        /// golden-plus-silver layout chosen, only when that count is above 0; otherwise the
        /// silver-only layout is used and the golden text keeps whatever it held. Example: Setup(2,
        /// 0) shows "2", sends plural endings to both nodes and selects the Silver layout.
        /// </summary>
        public void Setup(int silverTicketsAmount, int goldenTicketsAmount)
        {
            // The close button ends the popup with Close, and the collect button ends it with
            // ProceedToTicketScreen.
            HandleCloseButton(_closeBtn, Result.Close);
            HandleCloseButton(_collectBtn, Result.ProceedToTicketScreen);
            
            _silverTickets.TextRenderer.Text = silverTicketsAmount.ToString();

            if (silverTicketsAmount == 1)
            {
                SilverTicketEnding_Ticket();
            }
            else
            {
                SilverTicketEnding_Tickets();
            }
            
            if (goldenTicketsAmount == 1)
            {
                GoldenTicketEnding_Ticket();
            }
            else
            {
                GoldenTicketEnding_Tickets();
            }

            if (goldenTicketsAmount > 0)
            {
                _goldenTickets.TextRenderer.Text = goldenTicketsAmount.ToString();
                TicketType_GoldenSilver();
            }
            else
            {
                TicketType_Silver();
            }
        }
        #region commutation methods (generated)

        /// <summary>
        /// Each method in this region sends one named string event to a node's state machine, and
        /// that string must match a state name defined in the scene file.
        /// </summary>
        public void CollectBtn_NoSoundHover()
        {
            _collectBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void CollectBtn_YesSoundHover()
        {
            _collectBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void TicketType_Silver()
        {
            _ticketType.StateMachine.SendEvent(new ParamEvent<string>("Silver"));
        }

        public void TicketType_GoldenSilver()
        {
            _ticketType.StateMachine.SendEvent(new ParamEvent<string>("GoldenSilver"));
        }

        public void TicketType_FreeSilver()
        {
            _ticketType.StateMachine.SendEvent(new ParamEvent<string>("FreeSilver"));
        }

        public void SilverTicketEnding_Tickets()
        {
            _silverTicketEnding.StateMachine.SendEvent(new ParamEvent<string>("tickets"));
        }

        public void SilverTicketEnding_Ticket()
        {
            _silverTicketEnding.StateMachine.SendEvent(new ParamEvent<string>("ticket"));
        }

        public void GoldenTicketEnding_Tickets()
        {
            _goldenTicketEnding.StateMachine.SendEvent(new ParamEvent<string>("tickets"));
        }

        public void GoldenTicketEnding_Ticket()
        {
            _goldenTicketEnding.StateMachine.SendEvent(new ParamEvent<string>("ticket"));
        }

        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }

        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        #endregion

        #region composite initialize (generated)

        /// <summary>
        /// Nodes are looked up by their scene id. The ending and count nodes are searched under
        /// TicketType, so _ticketType has to be resolved before them. The base implementation runs
        /// last, after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _collectBtn = _sceneObject.FindById<ButtonNode>("CollectBtn");
            _ticketType = _sceneObject.FindById<ControlNode>("TicketType");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _silverTicketEnding = _ticketType.FindById<ControlNode>("SilverTicketEnding");
            _silverTickets = _ticketType.FindById<MultilineBitmapTextNode>("SilverTickets");
            _goldenTickets = _ticketType.FindById<MultilineBitmapTextNode>("GoldenTickets");
            _goldenTicketEnding = _ticketType.FindById<ControlNode>("GoldenTicketEnding");
            base.InitializeComponents();
        }
        #endregion
    }
}
