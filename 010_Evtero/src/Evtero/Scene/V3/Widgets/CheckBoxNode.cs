namespace Evtero.Scene.V3.Widgets
{
    /// <summary>A button whose Checked state is kept between touches and toggled by each click.</summary>
    public class CheckBoxNode : ButtonNode
    {
        public CheckBoxNode(Game game) : base(game)
        {
        }

        protected override void OnPress()
        {
        }

        protected override void OnRelease()
        {
        }

        protected override void OnClicked()
        {
            Checked = !Checked;
            base.OnClicked();
        }
    }
}
