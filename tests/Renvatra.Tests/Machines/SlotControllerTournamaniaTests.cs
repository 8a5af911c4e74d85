/*
 * Runs SlotController's private InitTournamaniaController on a controller built without its
 * constructor. The test fills in by hand only the fields that the method reads, including the
 * private _controllerContext, which is set through reflection. The panel comes from an Autofac
 * container as a fixed instance, so the test can check the GameInfo the panel saw when it
 * initialized.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Autofac;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Tournamania;
using Evtero.Scene.V3;
using Xunit;

namespace Renvatra.Tests.Machines
{
    public class SlotControllerTournamaniaTests
    {
        // The in-game Tournamania panel, made by SlotController, notes the GameInfo it has when it initializes.
        private class PanelAtInit : TournamaniaGameController
        {
            public BRITEVEX.Games.API.Model.GameModel GameInfoAtInit;

            /// <summary>
            /// Every dependency is passed as null, so the panel can only work from what
            /// SlotController sets on it.
            /// </summary>
            public PanelAtInit()
                : base(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null)
            {
            }

            /// <summary>
            /// Captures GameInfo at the moment of initialization, so the test can check what was
            /// set before OnInitialize ran.
            /// </summary>
            protected override void OnInitialize()
            {
                GameInfoAtInit = GameInfo;
            }
        }

        // The panel reads GameInfo.LaunchSource when it starts: SlotController must hand it the machine's game.
        [Fact]
        public void TournamaniaPanelGetsTheMachinesGameWhenSlotControllerMakesIt()
        {
            var panel = new PanelAtInit();
            var builder = new ContainerBuilder();
            // Registered as an instance, so the factory returns this same panel object and not a
            // new one.
            builder.RegisterInstance(panel).As<TournamaniaGameController>();
            // GetUninitializedObject skips the constructor, so every field that the method uses
            // has to be assigned below.
            var slot = (SlotController)RuntimeHelpers.GetUninitializedObject(typeof(SlotController));
            typeof(SlotController).GetField("_controllerContext", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(slot, new BRITEVEX.Shared.ControllerFactory(builder.Build()));
            slot.Params = new SlotPreloaderResult();
            slot.GameId = 42;
            // The GameModel is also created without its constructor, and only its GameId is set.
            var game = (BRITEVEX.Shared.Common.Model.GameModel)RuntimeHelpers.GetUninitializedObject(typeof(BRITEVEX.Shared.Common.Model.GameModel));
            game.GameId = 42;
            slot.GameInfo = game;
            slot.SetViewContext(new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), new SYDENOR.Common.NavigationStack()));

            // The method is private, so it is called through reflection with no arguments.
            typeof(SlotController).GetMethod("InitTournamaniaController", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(slot, null);

            Assert.NotNull(panel.GameInfoAtInit);
            // The panel's GameInfo carries the same GameId of 42 that was set on the machine's
            // game.
            Assert.Equal(42, panel.GameInfoAtInit.GameId);
        }
    }
}
