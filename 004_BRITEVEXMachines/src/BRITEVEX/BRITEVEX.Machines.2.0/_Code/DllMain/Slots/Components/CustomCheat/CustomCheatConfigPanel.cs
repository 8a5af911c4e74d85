/*
 * Builds a touchable colored rectangle whose only child is a centered multiline text label; the
 * bottom panel uses it for both config tiles and buttons. The constructor places and sizes the
 * model from the given rectangle and makes the whole area touchable. The label is sized to fill
 * the panel, so centered alignment centers the text within the whole panel. The Text and TextColor
 * setters write straight through to that label.
 */
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal class CustomCheatConfigPanel : ColoringSceneObject
    {
        private readonly MultilineTextSceneObject _txtSceneObject;
        public CustomCheatConfigPanel(Game game, Color bgColor, Color textColor, RectangleF rectangle, IHierarchicContentManager textContentManager)
            : base(game, bgColor, rectangle)
        {
            model.Position = new Vector2D(rectangle.X, rectangle.Y);
            // Width and height are cast to int, so fractions are dropped; the touch area and the
            // label both take this truncated size.
            model.Size = new Size((int)rectangle.Width, (int)rectangle.Height);
            TouchableArea = new Rectangle(model.Size);
            IsTouchable = true;
            // The font is loaded by asset name through textContentManager, which must contain it.
            _txtSceneObject = new MultilineTextSceneObject(game, textContentManager, "NeuronBlackSmall.fnt")
            {
                Model =
                {
                    Size = model.Size
                },
                TextRenderer =
                {
                    HorizontalAlignment = HAlignment.Center,
                    VerticalAlignment = VAlignment.Center,
                    DimensionSource = DimensionSource.Size
                }
            };
            _txtSceneObject.Model.Color = textColor;
            // The color modulation effect makes the label draw in the model color, which TextColor
            // can change later.
            _txtSceneObject.Effect = new ColorModulation(game.RenderSupport);
            AddChild(_txtSceneObject);
        }

        public string Text
        {
            set { _txtSceneObject.Text = value; }
        }

        public Color TextColor
        {
            set { _txtSceneObject.Model.Color = value; }
        } 
    }
}
