/*
 * Pairs a bitmap text node with a button node: SetText writes the label, and clicks on the button
 * node are forwarded through OnButtonClicked.
 */
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using System;

namespace BRITEVEX.Arena.Arena.About
{
    public class AdditionalButtonView
    {
        /// <summary>
        /// It starts with an empty handler, so the constructor's forwarding can raise it without a
        /// null check.
        /// </summary>
        public event Action OnButtonClicked = () => { };

        private readonly BitmapTextNode _bitmapTextNode;
        private readonly ButtonNode _buttonNode;

        public AdditionalButtonView(BitmapTextNode bitmapTextNode, ButtonNode buttonNode)
        {
            _bitmapTextNode = bitmapTextNode;
            _buttonNode = buttonNode;

            _buttonNode.Clicked += () => { OnButtonClicked(); };
        }
        
        public void SetText(string buttonName)
        {
            _bitmapTextNode.TextLineRenderer.Text = buttonName;
        }
    }
}
