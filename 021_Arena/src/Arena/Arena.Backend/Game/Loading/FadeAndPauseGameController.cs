/*
 * Dims and pauses the running game while a native dialog from the social network is open, then
 * restores it when the dialog closes. The fade node, the game-thread task factory and the event
 * handlers exist only if the network offers the native dialog feature when the controller
 * initializes; otherwise nothing reacts to dialogs. Opening adds the fade on the game thread,
 * waits a frame, deactivates all game children and pauses. Closing reactivates, resumes and
 * removes the fade. Dispose unsubscribes and releases the fade node.
 */
using System;
using System.Threading.Tasks;

using Evtero;
using Evtero.Components;
using Evtero.Ext.Scene;
using Evtero.Scene;
using SYDENOR.Common.Controllers.Infra;
using SocialNetwork;
using SocialNetwork.Features;

using Evtero.Threading;

namespace BRITEVEX.Arena.Game
{
    public class FadeAndPauseGameController : ControllerBase
    {
        private const float Fade = 0.8f;

        private readonly Evtero.Game _game;
        private readonly ISocialNetwork _socialNetwork;
        private TaskFactory _taskFactory;
        private FadeNode _fadeSceneObject;
        private INativeDialogFeature _nativeDialogFeature;

        public FadeAndPauseGameController(
            Evtero.Game game,
            ISocialNetwork socialNetwork)
        {
            _game = game;
            _socialNetwork = socialNetwork;
        }

        protected override void OnInitialize()
        {
            if (_socialNetwork.TryGetFeature(out _nativeDialogFeature))
            {
                _taskFactory = new TaskFactory(_game.Platform.GameThreadEnvironment.TaskScheduler);
                _fadeSceneObject = new FadeNode(_game, Fade);

                _nativeDialogFeature.NativeDialogClosed += OnNativeDialogClosed;
                _nativeDialogFeature.NativeDialogOpened += OnNativeDialogOpened;
            }
        }

        protected override void OnStart()
        {
            //do nothing
        }



        protected override void OnStop()
        {
            //do nothing
        }

        protected override void OnDispose()
        {
            if (_nativeDialogFeature != null)
            {
                _nativeDialogFeature.NativeDialogClosed -= OnNativeDialogClosed;
                _nativeDialogFeature.NativeDialogOpened -= OnNativeDialogOpened;
            }

            _fadeSceneObject?.Dispose();
        }

        private async Task OnNativeDialogOpened()
        {
            // The fade is added on the game thread's scheduler, and the method waits for the next
            // frame pass before deactivating children and pausing. This gives the game a frame
            // with the fade before it stops.
            await _taskFactory.StartNew(() => _game.AddComponent(_fadeSceneObject));
            await SwitchContext.To(_game.NextFrameActionPass);

            SetActive(false);
            _game.Pause();
        }

        private Task OnNativeDialogClosed()
        {
            // Reverses the open sequence: children are reactivated and the game resumed first,
            // then the fade is removed on the game thread, and the returned task completes after
            // that removal.
            SetActive(true);
            _game.Resume();
            return _taskFactory.StartNew(() => _game.RemoveComponent(_fadeSceneObject));
        }

        private void SetActive(bool active)
        {
            // Applies to every child of the game, not only those this controller added.
            foreach (var component in _game.Children)
            {
                component.Active = active;
            }
        }
    }
}
