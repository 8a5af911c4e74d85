/*
 * Runs the bonus intro scene: it puts a fade overlay over it, waits for the start object, then
 * fades itself out. OnInitialize builds the TaleFadeSceneObject using the screen controller's
 * bonus scale and coordinate system, and Init attaches it to the scene. WaitForResult returns the
 * task of a StartPopupHandler bound to the "start" object. FadeOutAsync ramps a value from 255
 * down to 0 over 1500 ms, and OnChanging feeds that value into both the overlay's fade and the
 * scene model's alpha. It then waits 3500 ms and detaches the overlay.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Graphics;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Helpers;

namespace BRITEVEX.Machines.MiniGames.MiniGame269.Rounds
{
    public class StartPopup : SceneBase
    {
        // params
        private const float FadeOutDuration = 1500;
        /// <summary>
        /// The peak overlay fade; OnChanging scales it by the ramp value.
        /// </summary>
        private const float Fade = 1;           // 0 - 1
        /// <summary>
        /// The wait after starting the 1500 ms ramp, before the overlay is removed from the scene.
        /// </summary>
        private const float FinishDelay = 3500; // msec

        // deps
        private readonly MachineScreenController _screenController;

        // internal
        private TaleFadeSceneObject _fadeScene;

        // ctor
        public StartPopup(MachineScreenController screenController)
        {
            _screenController = screenController;
        }

        // SceneBase
        protected override string ScenePath => "bonus/intro/scene.object";

        protected override void OnInitialize()
        {
            // The overlay is drawn with DrawOrder 0, and it gets no image source, only the fade
            // level, scale and coordinate system.
            _fadeScene = new TaleFadeSceneObject(Scene.Game, null, Fade, _screenController.GetBonusScaleFactor(), _screenController.GetGameCoordinateSystem()) { DrawOrder = 0 };
        }

        protected override void Init()
        {
            Scene.AddChild(_fadeScene);
        }

        public Task WaitForResult()
        {
            // The handler is bound to the object with id "start", and its Result task is what
            // callers await.
            var handleStart = new StartPopupHandler(Scene, "start");
            return handleStart.Result;
        }

        public async Task FadeOutAsync()
        {
            var animator = new Animator(Scene.FramePulse);
            try
            {
                Scene.Effect = new ColorModulation(Scene.RenderSupport);
                // The ramp runs from 255 to 0, so that OnChanging can use the value directly as a
                // byte alpha.
                animator.LinearInterpolation(FadeOutDuration, 255f, 0f, OnChanging);
                await Scene.WaitAsync(FinishDelay);
                Scene.RemoveChild(_fadeScene);
            }
            finally
            {
                // Disposed in finally, so the animator is released even if the wait throws.
                animator.Dispose();
            }
        }

        private void OnChanging(float v)
        {
            // With Fade at 1, a value of 127.5 gives an overlay fade of 0.5 and a model alpha of
            // (byte)127.5, which is 127 after truncation.
            _fadeScene.Fade = v * Fade / 255;
            var color = Scene.Model.Color;
            Scene.Model.Color = new Color(color.R, color.G, color.B, (byte)v);
        }
    }
}
