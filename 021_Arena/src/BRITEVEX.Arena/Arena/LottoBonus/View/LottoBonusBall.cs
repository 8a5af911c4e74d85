/*
 * A lotto ball control backed by a scene. InitializeComponents looks up its nodes. Init stores a
 * color and multiplier, posts a color event to two state machines and writes the multiplier text.
 * The two TextAnimation methods switch the text between its dynamic and static states. When the
 * scene lacks the colors, base or multiplier node, that field stays null and the code that uses it
 * does nothing.
 */
using System.Globalization;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    [SceneResource("LottoBonus/sceneBallAnim.object")]
    public class LottoBonusBall : UIControlV3
    {
        public enum Colors
        {
            Pink,
            Gold,
            Blue,
            Green,
            Purple,
            BlueViolet,
            PaleGreen,
            White,
            Lava
        }

        private const string TextAnimationKey = "TextAnimation";
        private const string TextColorsKey = "TextColors";
        private const string BallBaseKey = "BallBase";
        private const string MultiplierTextKey = "txt_multiplier";

        public ContainerNode _textAnimation;
        public ControlNode _textColors;
        public ControlNode _ballBase;
        public BitmapTextNode _txt_multiplier;

        public LottoBonusBall(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }

        public Colors Color { get; private set; }

        public double Multiplier { get; private set; }

        public void Init(Colors color, double multiplier)
        {
            Color = color;
            Multiplier = multiplier;

            // The event name is "Show" plus the enum name; for example, Colors.Gold posts
            // "ShowGold" to both the ball base and the text colors.
            var colorEvent = "Show" + color;
            _ballBase?.PostStateMachineEvent(colorEvent);
            _textColors?.PostStateMachineEvent(colorEvent);

            if (_txt_multiplier != null)
            {
                // Invariant culture keeps a dot separator and "0.##" trims trailing zeros, so 2
                // prints "x2" and 1.5 prints "x1.5".
                _txt_multiplier.TextLineRenderer.Text = "x" + multiplier.ToString("0.##", CultureInfo.InvariantCulture);
            }
        }

        public void TextAnimation_ShowDynamic()
        {
            _textAnimation?.PostStateMachineEvent("ShowDynamic");
        }

        public void TextAnimation_ShowStatic()
        {
            _textAnimation?.PostStateMachineEvent("ShowStatic");
        }

        protected override void InitializeComponents()
        {
            // Falls back to the scene root when there is no TextAnimation node, so the three child
            // lookups then search the whole scene.
            _textAnimation = _sceneObject.FindById<ContainerNode>(TextAnimationKey) ?? _sceneObject;
            _textColors = _textAnimation.FindById<ControlNode>(TextColorsKey);
            _ballBase = _textAnimation.FindById<ControlNode>(BallBaseKey);
            _txt_multiplier = _textAnimation.FindById<BitmapTextNode>(MultiplierTextKey);

            // The fields are assigned before the base call so they are already set when base
            // initialization runs.
            base.InitializeComponents();
        }
    }
}
