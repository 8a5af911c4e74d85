/*
 * Snapshot types that copy from a widget the values a style needs just before drawing. The base
 * sets left-to-right direction, and sets the state to Enabled or None from the widget's Enable
 * flag. Each subclass calls the base first, then copies its own sprite sheet, font, and text or
 * value.
 */
using Evtero.Graphics;

namespace Evtero.Scene.Widgets.Styles
{
    public class StyleOption
    {
        public StyleDirection Direction;

        public StyleState State;

        public void InitFrom(Widget widget)
        {
            this.Direction = StyleDirection.LeftToRight;
            this.State = widget.Enable ? StyleState.Enabled : StyleState.None;
        }
    }

    public class StyleOptionButton : StyleOption
    {
        public SpriteFrameSheet SpriteFrameSheet;

        public AbstractGlyphMap GlyphMap;

        public string Text;

        public void InitFrom(AbstractButton button)
        {
            base.InitFrom(button);
            this.SpriteFrameSheet = button.SpriteFrameSheet;
            this.GlyphMap = button.GlyphMap;
            this.Text = button.Text;
            // Adds On while pressed, giving the four combinations that ButtonStyle maps to frames.
            this.State |= button.Down ? StyleState.On : StyleState.None;
        }
    }

    public class StyleOptionProgressBar : StyleOption
    {
        public SpriteFrameSheet SpriteFrameSheet;

        public AbstractGlyphMap GlyphMap;

        public string Format;

        public Numeric Numeric;

        public void InitFrom(ProgressBar bar)
        {
            base.InitFrom(bar);
            this.SpriteFrameSheet = bar.SpriteFrameSheet;
            this.GlyphMap = bar.GlyphMap;
            this.Format = bar.Format;
            this.Numeric = bar.Numeric;
        }
    }

    public class StyleOptionTextEdit : StyleOption
    {
        public AbstractGlyphMap GlyphMap;

        public SpriteFrameSheet SpriteFrameSheet;

        public string Text;

        public void InitFrom(TextEdit textEdit)
        {
            // Text edits never add On here, so TextEditStyle receives only Enabled or None from
            // this method.
            base.InitFrom(textEdit);
            this.GlyphMap = textEdit.GlyphMap;
            this.SpriteFrameSheet = textEdit.SpriteFrameSheet;
            this.Text = textEdit.Text;
        }
    }
}
