/*
 * Stops the scene while a third-party dialog is open. On opening, it waits for the game's next
 * frame action pass, then deactivates every direct child of the game and pauses it. On closing, it
 * reactivates the children and resumes at once. Handlers are attached in OnInitialize, and
 * OnDispose detaches them and disposes the provider.
 */
using System.Threading.Tasks;
using Core.Utils;
using Evtero;
using Evtero.Components;
using Evtero.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.ThridParty;

namespace BRITEVEX.Arena.ThirdParty.Render.Controller
{
   using Game = Evtero.Game;
   /// <summary>
   /// Controller which prevented all scene objects do to update when VK (Vkonakte social network) or some dialog are opening.
   /// This controller restored updating of all scene objects when dialog was closed.
   /// </summary>
   public class PauseGameController : ControllerBase
   {
      readonly Game _game;
      readonly IThirdPartyDialogLifecycleEventProvider _dialogLifecycleEventProvider;

      public PauseGameController(Game game, IThirdPartyDialogLifecycleEventProvider dialogLifecycleEventProvider)
      {
         _game = game;
         _dialogLifecycleEventProvider = dialogLifecycleEventProvider;
      }

      protected override void OnInitialize()
      {
         _dialogLifecycleEventProvider.DialogOpening.Fired += OnDialogOpening;
         _dialogLifecycleEventProvider.DialogClosed.Fired += OnDialogClosed;
      }
      
      protected override void OnStart() { }
      protected override void OnStop() { }

      protected override void OnDispose()
      {
         _dialogLifecycleEventProvider.DialogOpening.Fired -= OnDialogOpening;
         _dialogLifecycleEventProvider.DialogClosed.Fired -= OnDialogClosed;
         // The provider passed in is disposed here as well, so it is unusable after this
         // controller is disposed.
         _dialogLifecycleEventProvider.Dispose();
      }

      async Task OnDialogOpening()
      {
         // Moves execution onto the game's next frame action pass first, so deactivation and Pause
         // happen there and not on the thread that raised the event.
         await SwitchContext.To(_game.NextFrameActionPass);
         // Children are deactivated before the game is paused.
         SetActive(false);
         _game.Pause();
      }

      /// <summary>
      /// Unlike opening, this runs synchronously on whichever thread raises DialogClosed and
      /// returns an already completed task.
      /// </summary>
      Task OnDialogClosed()
      {
         SetActive(true);
         _game.Resume();
         return TaskUtils.CompletedTask;
      }

      void SetActive(bool active)
      {
         // Only direct children are toggled, and all receive the same value, so a child that was
         // inactive before the dialog opened becomes active on close.
         foreach (var child in _game.Children)
         {
            child.Active = active;
         }
      }
   }
}
