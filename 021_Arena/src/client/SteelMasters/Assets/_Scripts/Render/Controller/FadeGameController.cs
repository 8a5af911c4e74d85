/*
 * Shows a FadeNode over the game while a third-party dialog is open. The node is added when
 * DialogOpening fires and removed when DialogClosed fires, and both changes are queued on the game
 * thread's task scheduler. The node and the event subscriptions are created in OnInitialize.
 * OnDispose removes the subscriptions and disposes the node and the provider.
 */
using System.Threading.Tasks;
using Core.Utils;
using Evtero;
using Evtero.Ext.Scene;
using Evtero.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.ThridParty;

namespace BRITEVEX.Arena.ThirdParty.Render.Controller
{
   using Game = Evtero.Game;
   public class FadeGameController : ControllerBase
   {
      /// <summary>
      /// Passed to FadeNode when the node is created.
      /// </summary>
      const float Fade = 0.8f;
      
      readonly Game _game;
      readonly IThirdPartyDialogLifecycleEventProvider _dialogLifecycleEventProvider;
      
      TaskFactory _taskFactory;
      FadeNode _fadeSceneObject;

      public FadeGameController(Game game, IThirdPartyDialogLifecycleEventProvider dialogLifecycleEventProvider)
      {
         _game = game;
         _dialogLifecycleEventProvider = dialogLifecycleEventProvider;
      }

      protected override void OnInitialize()
      {
         // A factory bound to the game-thread scheduler makes AddComponent and RemoveComponent run
         // there, whichever thread raises the event.
         _taskFactory = new TaskFactory(_game.Platform.GameThreadEnvironment.TaskScheduler);
         _fadeSceneObject = new FadeNode(_game, Fade);
         // Subscriptions are made only after the factory and node exist, because both handlers use
         // them.
         _dialogLifecycleEventProvider.DialogOpening.Fired += OnDialogOpening;
         _dialogLifecycleEventProvider.DialogClosed.Fired += OnDialogClosed;
      }
      
      protected override void OnStart() { }
      protected override void OnStop() { }

      protected override void OnDispose()
      {
         _dialogLifecycleEventProvider.DialogOpening.Fired -= OnDialogOpening;
         _dialogLifecycleEventProvider.DialogClosed.Fired -= OnDialogClosed;
         // The controller also disposes the event provider it was given.
         _dialogLifecycleEventProvider.Dispose();
         // The null-conditional guards the case where OnInitialize never ran.
         _fadeSceneObject?.Dispose();
      }

      async Task OnDialogOpening()
      {
         await _taskFactory.StartNew(() => { _game.AddComponent(_fadeSceneObject); });
      }

      /// <summary>
      /// Returns the scheduled task directly, so a caller awaiting it sees completion only after
      /// the node is removed.
      /// </summary>
      Task OnDialogClosed()
      {
         return _taskFactory.StartNew(() => { _game.RemoveComponent(_fadeSceneObject); });
      }
   }
}
