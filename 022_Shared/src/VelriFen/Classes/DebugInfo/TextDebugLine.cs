/*
 * DebugLine that holds a desired text and color set by Change; after each base frame step, the
 * float Update copies them into LineWithColor whenever either one differs.
 */
using Evtero;

namespace SYDENOR.Common.DebugInfo
{
    public class TextDebugLine : DebugLine
    {
        private string _text;
        private Color _color;

        public TextDebugLine(int priority, string text, Color color, int sampleRateInFrames = 1) : 
            base(false, priority, sampleRateInFrames, text, color)
        {
            _text = text;
            _color = color;
        }

        /// <summary>
        /// Only records the values; nothing is shown until the next Update(float) call.
        /// </summary>
        public void Change(string text, Color color)
        {
            _text = text;
            _color = color;
        }

        public override void Update(float frameTime)
        {
            base.Update(frameTime);

            if (LineWithColor.Text != _text || !LineWithColor.Color.Equals(_color))
            {
                Update(_text, _color);
            }
        }
    }
}
