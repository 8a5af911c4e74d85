/*
 * Animates a bolt object from a button to a target. It aims the bolt along the line between them,
 * plays its "anim" state while moving it for 800 ms, and then resets it to "default".
 */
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

        private SceneObject _bolt;

        internal Lightning(SceneObject root, SceneObject bolt)
        {
            this._root = root;
            this._bolt = bolt;
        }

        internal async Task Strike(SceneObject button, SceneObject dest)
        {
            // The angle is in degrees, from the atan of dy over dx; for example, dy 10 and dx 10
            // give 45. Atan only spans -90 to 90.
            this._bolt.Model.Angle =
                (float)
                (Math.Atan(
                    (button.Model.Position.Y - dest.Model.Position.Y) / (button.Model.Position.X - dest.Model.Position.X))
                 / Math.PI * 180);
            this._bolt.Model.Position = button.Model.Position;
            this._bolt.ToState("anim");
            this._bolt.Move(dest, 800);
            // Waits the same 800 ms as the move, so the reset comes after the move ends.
            await this._root.WaitAsync(800);
            this._bolt.ToState("default");
        }
    }
}
