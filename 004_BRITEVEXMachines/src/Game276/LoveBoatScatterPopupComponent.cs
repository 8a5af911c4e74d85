/*
 * Shows the scatter popup when the Scatter state is entered and, if a choice comes back, starts
 * free spins with it. The intro scene starts loading at once, while outro loading and both unloads
 * are handed to the popup as unstarted tasks. After the popup ends, the chosen free spin count,
 * multiplier and total are written into the current response and the state machine restarts with
 * it. Finally, each scene whose load was started is unloaded.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
    internal class LoveBoatScatterPopupComponent : SlotComponentBase
    {
        private const string IntroScene = "popups/scatter/intro.object";
        private const string OutroScene = "popups/scatter/outro.object";

        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;

        public LoveBoatScatterPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
        }

        protected override void OnInitialize()
        {
            SetViewContext(GameViewContext);
            base.OnInitialize();
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntered += ShowPopup;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ShowPopup;
        }

        private async void ShowPopup(SpinResponseEx current, SpinResponseEx previous)
        {
            // The intro loads right away; the other three are unstarted tasks that the popup may
            // start, and AssureUnload checks them by their Created status.
            var loadIntro = TaskUtils.Run(LoadIntro);
            var unloadIntro = new Task(UnloadIntro);
            var loadOutro = new Task<SceneObject>(LoadOutro);
            var unloadOutro = new Task(UnloadOutro);

            // ConfigureAwait(true) resumes on the captured context, so DoStart and the unloads run
            // there.
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory
                .CreateAndInitialize<LoveBoatCruisePopup>(ResourceManager)
                .WithIntro(loadIntro, unloadIntro)
                .WithOutro(loadOutro, unloadOutro)
                .SetInitialResponse(current)).ConfigureAwait(true);

            // Only a completed popup with a result starts free spins, and the response is marked
            // as a new, non-gift free spins start before DoStart.
            if (result.IsCompleted && result.Result != null)
            {
                current.FreeSpins.Count = result.Result.WinFreeSpinsCount;
                current.FreeSpins.IsGift = false;
                current.FreeSpins.IsBegin = true;
                current.FreeSpinsMultiplier = result.Result.WinFreeSpinsMultiplier;
                current.TotalFreeSpins = result.Result.TotalFreeSpinCount;
                StateMachine.DoStart(current);
            }

            // The intro and then the outro are unloaded in turn, whether or not free spins
            // started.
            await AssureUnload(loadIntro, unloadIntro).ConfigureAwait(true);
            await AssureUnload(loadOutro, unloadOutro).ConfigureAwait(true);
        }

        private async Task AssureUnload(Task load, Task unload)
        {
            // A load that never started built nothing, so there is nothing to unload.
            if(load.Status == TaskStatus.Created)
            {
                return;
            }

            await load;

            // The unload is started only if the popup has not already started it, and it is
            // awaited either way.
            if(unload.Status == TaskStatus.Created)
            {
                unload.Start();
            }

            await unload;
        }

        private SceneObject LoadSceneObject(string path)
        {
            // Get is called after Build for the same path, so it reads the object the build made
            // available.
            ResourceManager.Build<SceneObject>(path);

            return ResourceManager.Get<SceneObject>(path);
        }

        private void UnloadSceneObject(string path)
        {
            ResourceManager.Unload<SceneObject>(path, true);
        }

        private SceneObject LoadIntro()
        {
            return LoadSceneObject(IntroScene);
        }

        private void UnloadIntro()
        {
            UnloadSceneObject(IntroScene);
        }

        private SceneObject LoadOutro()
        {
            return LoadSceneObject(OutroScene);
        }

        private void UnloadOutro()
        {
            UnloadSceneObject(OutroScene);
        }
    }
}
