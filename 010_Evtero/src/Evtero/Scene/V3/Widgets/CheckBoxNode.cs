using System;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>A button that keeps a checked state, toggled by each click; StateChanged gets 1 for checked, 0 for not.</summary>
    public class CheckBoxNode : ButtonNode
    {
        private bool _checked;

        public event Action<int> StateChanged;

        public CheckBoxNode(Game game) : base(game)
        {
        }

        public new bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                StateChanged?.Invoke(value ? 1 : 0);
            }
        }

        protected override void OnClicked()
        {
            Checked = !Checked;
            base.OnClicked();
        }
    }
}
