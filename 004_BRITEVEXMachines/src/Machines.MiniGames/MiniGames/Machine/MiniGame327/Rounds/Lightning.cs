namespace BRITEVEX.Machines.MiniGames.MiniGame327.Rounds
{
    using System;
    using System.Threading.Tasks;

    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;

    using NewMinigameEngine.Helpers;

    internal class Lightning
    {
        private readonly SceneObject _root;

        private SceneObject _o;

        internal Lightning(SceneObject root, SceneObject o)
        {
            this._root = root;
            this._o = o;
        }

        internal async Task Strike(SceneObject button, SceneObject dest)
        {
            this._o.Model.Angle =
                (float)
                (Math.Atan(
                    (button.Model.Position.Y - dest.Model.Position.Y) / (button.Model.Position.X - dest.Model.Position.X))
                 / Math.PI * 180);
            this._o.Model.Position = button.Model.Position;
            this._o.ToState("anim");
            this._o.Move(dest, 800);
            await this._root.WaitAsync(800);
            this._o.ToState("default");
        }
    }
}
