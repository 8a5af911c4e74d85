/*
 * Popup base that drives an optional "sound_bg" scene object through its state machine, with
 * "play" for background music and "off" to stop it.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.UI.Popups
{
    /// <summary>
    /// Попап для проигрывания фоновой музыки.
    /// </summary>
    public class BgSoundPopup : Popup<SharingPopupResult>
    {
        private readonly SceneObject _soundBg;

        protected BgSoundPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            // The lookup can find nothing, so both methods check for null.
            _soundBg = _sceneObject.FindById<SceneObject>("sound_bg");
        }

        public virtual BgSoundPopup WithBgSound(bool turnBgMusic)
        {
            // Passing false sends nothing and does not stop sound that is already playing; it
            // returns this so factory call chains can continue.
            if (turnBgMusic && _soundBg != null)
            {
                _soundBg.PostStateMachineEvent("play");
            }
            return this;
        }

        public virtual void BgSoundOff()
        {
            if (_soundBg != null)
            {
                _soundBg.PostStateMachineEvent("off");
            }
        }
    }
}
