/*
 * Button that flips Checked on each click before raising Clicked, so handlers see the new value;
 * its press and release overrides are left empty.
 */
namespace Evtero.Scene.V3.Widgets
{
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
