/*
 * Holds the node references for the tally box bonus scene loaded from "bonus/scene.object".
 * OnInitialize fills the public fields by looking up nodes by id, or by numbered pattern for
 * repeated nodes such as coins, multipliers and flying icons. The fields are public so other code
 * can drive the buttons, counters, flights and sounds through them.
 */
using System.Linq;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;

namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    internal class TallyBoxBonusGameView : BonusViewBase
    {
        public ControlNode[] Coins;
        public WidgetNode HeadButton;
        public WidgetNode TailsButton;

        public WidgetNode[] Buttons;
        public ControlNode WinRenderTarget;

        public ControlNode[] TaillyBoxesMultiplayers;
        public ControlNode[] TopLevelTaillyBoxesMultiplayers;
        public BitmapTextNode[] TaillyBoxesMultiplayerTexts;
        public ControlNode TaillyBoxRenderTarget;
        public BitmapTextNode[] TaillyBoxWinCoinsTexts;
        public BitmapTextNode WinAmountTextBox;
        public ControlNode WinAmountParentTextBox;

        public ControlNode[] FlyTails;
        public ContainerNode[] FlyTailsPinCenters;
        public BitmapTextNode WinAmountMultiplayerTextBox;
        public ContainerNode PrizeBoxPinCenter;
        public ControlNode[] FlyFromTailsToPrizeBox;

        public ControlNode BackgroundSound;
        public ControlNode FinalPrizeSound;
        public ControlNode CoinsRotationSound;
        public ControlNode WinSound;
        public ControlNode FlyingTailSound;
        public ControlNode FinalFlyingTailSound;
        public ControlNode Intro;
        public ControlNode IntroSound;
        public ControlNode ButtonClickSound;

        protected override string ScenePath => "bonus/scene.object";

        protected override void OnInitialize()
        {
            // The base initialization runs before any lookup in Scene.
            base.OnInitialize();

            HeadButton = Scene.FindById<WidgetNode>("btn_heads");
            TailsButton = Scene.FindById<WidgetNode>("btn_tails");

            // Buttons and the base Items array are separate arrays with the same order: index 0 is
            // heads, index 1 is tails.
            Buttons = new[] { HeadButton, TailsButton };
            Items = new[] { HeadButton, TailsButton };

            WinRenderTarget = Scene.FindById<ControlNode>("render_3");
            TaillyBoxRenderTarget = Scene.FindById<ControlNode>("render_0");

            // Each array's length comes from how many scene nodes match its pattern, so nothing
            // here makes the coin, multiplier, text and flight arrays line up in size.
            Coins = Scene.GetAllChildByPattern<ControlNode>("coin_{0}").ToArray();
            TaillyBoxesMultiplayers = Scene.GetAllChildByPattern<ControlNode>("multiplayer_{0}").ToArray();
            // "multiplayer_1_{0}" is a different pattern from "multiplayer_{0}" above and fills a
            // separate array.
            TopLevelTaillyBoxesMultiplayers = Scene.GetAllChildByPattern<ControlNode>("multiplayer_1_{0}").ToArray();
            TaillyBoxesMultiplayerTexts = Scene.GetAllChildByPattern<BitmapTextNode>("x{0}").ToArray();
            TaillyBoxWinCoinsTexts = Scene.GetAllChildByPattern<BitmapTextNode>("tallyCoins_{0}").ToArray();
            WinAmountParentTextBox = Scene.FindById<ControlNode>("prize_parent");
            // These two texts are looked up inside prize_parent rather than in the whole scene, so
            // that parent must be found first.
            WinAmountTextBox = WinAmountParentTextBox.FindById<BitmapTextNode>("prize");
            WinAmountMultiplayerTextBox = WinAmountParentTextBox.FindById<BitmapTextNode>("multiplayer");
            FlyTails = Scene.GetAllChildByPattern<ControlNode>("icon_{0}").ToArray();
            FlyTailsPinCenters = Scene.GetAllChildByPattern<ContainerNode>("multiplayer_pin_{0}").ToArray();
            PrizeBoxPinCenter = Scene.FindById<ContainerNode>("pin_prize");
            FlyFromTailsToPrizeBox = Scene.GetAllChildByPattern<ControlNode>("tally_flying_{0}").ToArray();

            // Sounds and the intro animation are held as ControlNodes looked up by id, like the
            // other single nodes.
            BackgroundSound = Scene.FindById<ControlNode>("sound_bg");
            FinalPrizeSound = Scene.FindById<ControlNode>("sound_final_prize");
            CoinsRotationSound = Scene.FindById<ControlNode>("sound_rotation");
            WinSound = Scene.FindById<ControlNode>("sound_win");
            FlyingTailSound = Scene.FindById<ControlNode>("sound_flying");
            FinalFlyingTailSound = Scene.FindById<ControlNode>("sound_flying_col");
            Intro = Scene.FindById<ControlNode>("pick_anim");
            IntroSound = Scene.FindById<ControlNode>("sound_intro");
            ButtonClickSound = Scene.FindById<ControlNode>("sound_btn");
        }
    }
}
