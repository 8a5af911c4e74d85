/*
 * Drives PaymentPagePopup and PaymentPageSnakeAndLaddersController against node trees built by
 * hand. The outcome is read back from the state machines' active state and from the text of bitmap
 * text nodes. Each indication is a control node whose state machine has a Default state plus Show
 * and Hide states, entered by param events of the same name. The tests cover raffle tickets
 * matched to options by price, dice-roll bonuses looked up by both sku and price, and an option
 * without a sku hiding the dice rolls.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.BoardGame.API.Model;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Payments.View.V3;
using Evtero;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Xunit;

namespace Renvatra.Tests.PaymentPage
{
    // The V3 payment page as its side controllers use it (PaymentPageRafflesController, PaymentPageSnakeAndLaddersController).
    public class PaymentPageV3Tests
    {
        /// <summary>
        /// It never raises FramePulsate, so no frame ever advances the machines built on it.
        /// </summary>
        private sealed class NoPulse : IFramePulse
        {
            public event Action<float> FramePulsate = _ => { };
        }

        /// <summary>
        /// Holds one option's raffles machine and ticket texts, so assertions need not search the
        /// tree; RafflesState is the id of the machine's first active state.
        /// </summary>
        private sealed class Line
        {
            public StateMachine Raffles;
            public BitmapTextNode Golden;
            public BitmapTextNode Silver;
            public string RafflesState => Raffles.GetActiveStates()[0].Id.ToString();
        }

        // The page's scene: per option its radio "Checkbox{n}" and its "Checkbox{n}Content" holding the raffles indication.
        private static ContainerNode Scene(List<Line> lines, int count)
        {
            var root = new ContainerNode(null);
            // Ids start at Checkbox1, so lines[n - 1] belongs to Checkbox{n} and to option n - 1
            // of the list given to the popup.
            for (var n = 1; n <= count; n++)
            {
                var machine = new StateMachine(new NoPulse());
                var idle = new BaseState { Id = "Default" };
                var show = new BaseState { Id = "ShowRaffles" };
                var hide = new BaseState { Id = "HideRaffles" };
                machine.AddState(idle);
                machine.AddState(show);
                machine.AddState(hide);
                // Each transition's event name equals its target state's id, so raising
                // ShowRaffles or HideRaffles leads to the state the assertions read back.
                machine.AddTransition(new ParamEventTransition(show, "ShowRaffles"));
                machine.AddTransition(new ParamEventTransition(hide, "HideRaffles"));
                machine.Start();
                var line = new Line { Raffles = machine, Golden = new BitmapTextNode(null) { Id = "GoldenTicketsText" }, Silver = new BitmapTextNode(null) { Id = "SilverTicketsText" } };
                var raffles = new ControlNode(null) { Id = "RafflesIndication", StateMachine = machine };
                raffles.AddChild(line.Golden);
                raffles.AddChild(line.Silver);
                var content = new ControlNode(null) { Id = "Checkbox" + n + "Content" };
                content.AddChild(raffles);
                root.AddChild(new ButtonNode(null) { Id = "Checkbox" + n });
                root.AddChild(content);
                lines.Add(line);
            }
            return root;
        }

        [Fact]
        public void RafflesOnTab_TicketsMatchedToOptionsByPrice_NoneHidesTheIndication()
        {
            var lines = new List<Line>();
            var popup = new PaymentPagePopup(Scene(lines, 3), null, null);
            var options = new List<Option<BonusData>>
            {
                new Option<BonusData> { cost = 4.99 }, new Option<BonusData> { cost = 9.99 }, new Option<BonusData> { cost = 19.99 }
            };

            // With no raffles, every option's indication goes to HideRaffles.
            popup.InitializeRafflesOnTab(options, null);
            Assert.All(lines, l => Assert.Equal("HideRaffles", l.RafflesState));

            // Raffles arrive in a different order from the options and are matched by price. 9.99
            // goes to option 2 with golden 2 and silver 5. 19.99 goes to option 3 with golden 3
            // and silver 0, which is still shown. 4.99 has no tickets of either kind and stays
            // hidden.
            popup.InitializeRafflesOnTab(options, new[] { new PaymentOptionRaffle(19.99, 3, 0), new PaymentOptionRaffle(9.99, 2, 5), new PaymentOptionRaffle(4.99, 0, 0) });
            Assert.Equal("HideRaffles", lines[0].RafflesState);
            Assert.Equal("ShowRaffles", lines[1].RafflesState);
            Assert.Equal("2", lines[1].Golden.TextLineRenderer.Text);
            Assert.Equal("5", lines[1].Silver.TextLineRenderer.Text);
            Assert.Equal("ShowRaffles", lines[2].RafflesState);
            Assert.Equal("3", lines[2].Golden.TextLineRenderer.Text);
            Assert.Equal("0", lines[2].Silver.TextLineRenderer.Text);
        }

        // The board game's dice rolls for the selected option, as the snakes-and-ladders controller asks them.
        [Fact]
        public void BoardBonus_BySkuAndPrice_ElseNone()
        {
            var model = new PaymentRewardsModel(new[]
            {
                new KeyValuePair<PaymentOptionData, int>(new PaymentOptionData { sku_id = 7, price = 4.99 }, 2),
                new KeyValuePair<PaymentOptionData, int>(new PaymentOptionData { sku_id = 8, price = 9.99 }, 5)
            });

            // A match needs both sku_id and price: sku 8 at 4.99 and sku 9 at 9.99 both give 0, as
            // does Empty for any option.
            Assert.Equal(5, model.GetBoardBonus(new PaymentOptionData { sku_id = 8, price = 9.99 }));
            Assert.Equal(0, model.GetBoardBonus(new PaymentOptionData { sku_id = 8, price = 4.99 }));
            Assert.Equal(0, model.GetBoardBonus(new PaymentOptionData { sku_id = 9, price = 9.99 }));
            Assert.Equal(0, PaymentRewardsModel.Empty.GetBoardBonus(new PaymentOptionData { sku_id = 7, price = 4.99 }));
        }

        // An option without a sku has no dice rolls: selecting it hides the indication left by the option before.
        [Fact]
        public void BoardBonus_OptionWithoutSku_HidesTheDiceRolls()
        {
            var machine = new StateMachine(new NoPulse());
            var show = new BaseState { Id = "ShowDiceRollsIndication" };
            var hide = new BaseState { Id = "HideDiceRollsIndication" };
            machine.AddState(new BaseState { Id = "Default" });
            machine.AddState(show);
            machine.AddState(hide);
            machine.AddTransition(new ParamEventTransition(show, "ShowDiceRollsIndication"));
            machine.AddTransition(new ParamEventTransition(hide, "HideDiceRollsIndication"));
            machine.Start();
            // A second indication, GetDiceRolls with its DiceRollsText, is added to the root
            // beside the single Checkbox1 pair.
            var diceRolls = new ControlNode(null) { Id = "GetDiceRolls", StateMachine = machine };
            diceRolls.AddChild(new BitmapTextNode(null) { Id = "DiceRollsText" });
            var scene = Scene(new List<Line>(), 1);
            scene.AddChild(diceRolls);
            var popup = new PaymentPagePopup(scene, null, null);
            // The only option has a cost but no sku.
            var page = new BRITEVEX.Payments.API.Model.PaymentPage<BonusData> { options = new List<Option<BonusData>> { new Option<BonusData> { cost = 4.99 } } };
            // Only the popup and the page are given; the five other dependencies are null.
            var controller = new BRITEVEX.Shared.Payments.Controller.PaymentPageSnakeAndLaddersController(
                new BRITEVEX.Shared.Payments.Controller.PaymentPageSnakeAndLaddersControllerActivationParameters { PaymentPagePopup = popup, PaymentPageModel = page },
                null, null, null, null, null);
            // A roll count is set first, as a previous option would leave it, so the assertion
            // shows that selecting this option moves the indication to its hidden state.
            popup.SetSnakeAndLaddersBonusRollCount(2);

            controller.OnPaymentOptionSelected();

            Assert.Equal("HideDiceRollsIndication", machine.GetActiveStates()[0].Id.ToString());
        }
    }
}
