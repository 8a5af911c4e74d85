/*
 * Sets the text of every text renderer found under a target node, which is resolved through a
 * getter at the moment of change. The change happens when the action begins or, with
 * changeTextOnEnd, when it finishes or is ended. A flag reset in Begin keeps the text from being
 * set more than once per run.
 */
using System;
using Evtero.Scene.V3;

namespace BRITEVEX.AnimationActions.Text
{
    public class ChangeTextAction : AbstractIntervalAction
    {
        private readonly string _text;
        private readonly Func<AbstractNode> _target;
        private readonly bool _changeTextOnEnd;
        private bool _changed;

        public ChangeTextAction(string text, Func<AbstractNode> target, bool changeTextOnEnd = false)
        {
            _text = text;
            _target = target;
            _changeTextOnEnd = changeTextOnEnd;
            Duration = 0;
        }

        public override void Begin()
        {
            base.Begin();
            _changed = false;
            if (!_changeTextOnEnd)
                Change();
        }

        public override void End()
        {
            Change();
            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            // In on-end mode, the change happens on the first Update where Finished reports true,
            // or in End, whichever comes first.
            if (Finished())
                Change();
        }

        private void Change()
        {
            if (_changed)
                return;
            _changed = true;
            SetText(_target(), _text);
        }

        internal static void SetText(AbstractNode target, string text)
        {
            if (target == null)
                return;
            // Every AbstractTextRendererNode that FindByType returns for the target gets the same
            // text.
            foreach (var node in target.FindByType<AbstractTextRendererNode>())
                node.TextRenderer.Text = text;
        }
    }
}
