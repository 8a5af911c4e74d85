/*
 * Jackpot-style popup that displays a repeat win amount in a text node. Callers chain
 * WithFormatter, which is optional, then WithRepeatWin and Show. When no formatter was set, the
 * simple range preset is created and kept on first use. The text node is looked up once in the
 * constructor.
 */
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Ext;
using Evtero.Ext.Utils;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.ReelsJackpot;
using SM.TextValueFormatter;
using SM.TextValueFormatter.Contracts;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.PopupCommandBuilder.UI
{
    public class ShowCoinsGrabRepeatWinAmountPopup : ReelsJackpotWinPopupBase
    {
        private readonly AbstractNode _repeatWinText;
        /// <summary>
        /// Optional; a null value is replaced lazily inside WithRepeatWin.
        /// </summary>
        private IValueFormatter _formatter;

        public ShowCoinsGrabRepeatWinAmountPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            // Breadth-first search of the scene for the node named "txt_repeatWin".
            _repeatWinText = _sceneObject.BfSearch<AbstractNode>("txt_repeatWin");
        }

        /// <summary>
        /// Must be called before WithRepeatWin to take effect on the text.
        /// </summary>
        public ShowCoinsGrabRepeatWinAmountPopup WithFormatter(IValueFormatter formatter)
        {
            _formatter = formatter;
            return this;
        }

        public virtual ShowCoinsGrabRepeatWinAmountPopup WithRepeatWin(double repeatWin)
        {
            // Creates the default formatter once and keeps it for later calls.
            if (_formatter == null)
            {
                _formatter = new RangeFormatContainer(RangeFormatterInfoPresets.SimpleRangeFormatContainer);
            }
            // Prefixes the formatted amount with "V ", so a formatter result F becomes the text "V
            // F".
            _repeatWinText.ChangeText(string.Format("V {0}", _formatter.Format(repeatWin)));
            return this;
        }

        public virtual ShowCoinsGrabRepeatWinAmountPopup Show()
        {
            // Closing is subscribed on each Show call.
            BackButton.Clicked += Closing;

            // Sends "show" to the control's state machine directly, unlike the grand jackpot
            // popup, which posts "show_with_btn".
            Control.StateMachine.SendEvent(new ParamEvent<string>("show"));

            return this;
        }
    }
}
