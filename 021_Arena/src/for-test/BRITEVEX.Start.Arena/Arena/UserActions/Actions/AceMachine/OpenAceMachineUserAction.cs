/*
 * For AceMachineMiniGame messages, runs two commands in turn through the generic command proxy.
 * First comes the elevator mini game with fixed parameters while the controller's view context is
 * locked. Then the ace machine opens with twelve tries on a child view context. The second command
 * starts only after the first command's task completes and the lock is released.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.EventBusExtensions.Commands;
using EventBus.Extensions.RemoteApi;
using SM.ElevatorMiniGame.Api.Model;
using EventBus.Extensions;
using SM.ElevatorMiniGame.Api.Parameters;
using BRITEVEX.AceMachine.API.Context;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.AceMachine
{
    public class OpenAceMachineUserAction : UserActionBase
    {
        private readonly GenericCommandProxy _commandProxy;

        public OpenAceMachineUserAction(GenericCommandProxy commandProxy)
        {
            _commandProxy = commandProxy;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.AceMachineMiniGame;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message,
            ActionSource source)
        {
            // The lock is awaited before the first command and released when its block ends, so
            // the ace machine step never runs while the lock is held.
            using (var viewContext = await controller.ViewContext.Lock())
            {
                // All values are fixed here, none taken from the message: dynamicRewards 10, game
                // type key "gameType_test", title "Test InApp", play mode Once.
                var parameters = new ElevatorMiniGamePlayParameters(viewContext.Id,
                    dynamicRewards: 10,
                    gameTypeKey: "gameType_test", title: "Test InApp", mode: ElevatorMiniGamePlayMode.Once);

                await _commandProxy.Execute("SM.ElevatorMiniGame", "ShowElevatorMiniGame", parameters);
            }
            
            // A fresh child context is created for the ace machine, separate from the locked
            // context used above, and disposed after its command completes.
            using (var viewContext = controller.ViewContext.CreateChild())
            {
                // The number of tries is fixed at 12 and passed into AceMachineContext together
                // with the child context.
                const int triesCount = 12;
                var acePromotionContext = new AceMachineContext(viewContext, triesCount);

                await _commandProxy.Execute("SM.AceMachine", "OpenAceMachine", acePromotionContext);
            }
            
            return ActionResult.Default;
        }
    }
}
