/*
 * Plain bag of public fields carrying what a slot component needs: parent controller, canvas and
 * game-view nodes, game, resource and contest ids, view contexts, scenes, the start-game response,
 * environment, offline-mode options and an Autofac lifetime scope. Nothing is validated; whoever
 * builds it fills the fields.
 */
using Autofac;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Shared.GameMode;

namespace BRITEVEX.Machines
{
    public class SlotComponentContent
    {
        public ControllerBase Parent;
        public ContainerNode Canvas;

        public int GameId;
        public int ResourceId;
        public long ContestId;

        public IViewContext GameViewContext;
        public IViewContext GlobalViewContext;
        public SlotScenes Scenes;
        public StartGameResponseEx StartGameResponse;
        public GameEnvironment GameEnvironment;

        public ContainerNode GameView;
        public OfflineModeOptions OfflineModeOptions;
        public int GameNumber;
        public ILifetimeScope Scope;
        public bool IsW4;
    }
}
