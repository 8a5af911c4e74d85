/*
 * Adapts a MultilineBitmapTextNode to ISliderTxt, so slider code can replace that node's text
 * through ChangeText without depending on the node type.
 */
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.SlideAnimator.Implementation
{
    public class SliderTextV2 : ISliderTxt
    {
        private readonly MultilineBitmapTextNode _text;

        public SliderTextV2(MultilineBitmapTextNode text)
        {
            _text = text;
        }

        #region methods

        public void ChangeText(string value)
        {
            _text.ChangeText(value);
        }

        #endregion methods
    }
}
