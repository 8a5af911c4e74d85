/*
 * Specializes the shared free-spin animation component so that reel stops, free-spin line wins,
 * scatter wins and spin starts are built as concrete reel actions (SlotStopAction,
 * FreeSpinLineAction, ScatterLineAction, StartSpinAction), not as plans from the action plan
 * builder. The base class wires each state-machine transition to one of its virtual factories.
 * This class overrides those factories, so it reuses the base mapping of transitions and changes
 * only the animations. Free-spin and gift-spin wins share one builder that differs only in the
 * spin config passed in.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Components.Actions.Animations
{
    class FreespinAnimationComponent : Slots.Components.Animations.FreespinAnimationComponent
    {
        protected override void OnInitialize()
        {
            // Runs the base wiring first, so the two registrations below come after the base ones
            // for the same transitions and build their stop animations with SlotStopAction.
            base.OnInitialize();
            var gsmFsm = GameEnvironment.GameStateMachine;

            // Entering free spins stops the reels with the regular spin config and sound, while
            // gift spins stop with the gift config and the free-spin sound model.
            gsmFsm.MakeRequestToStopBeginFreeSpin.SetLazyAnimation(r => CreateSlotStopAction(r, GetRegularSpinConfig(), GetRegularSoundModel()));
            gsmFsm.MakeRequestToStopGift.SetLazyAnimation(r => CreateSlotStopAction(r, GameEnvironment.GameConfig.GiftSpinConfig, GameEnvironment.FreeSpinSoundModel));
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return BuildFreeSpinLineAction(response, GameEnvironment.GameConfig.FreeSpinConfig);
        }

        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return BuildFreeSpinLineAction(response, GameEnvironment.GameConfig.GiftSpinConfig);
        }

        protected virtual AbstractIntervalAction BuildFreeSpinLineAction(SpinResponseEx response, ReelsEngine.BaseGame.Config.ISpinConfig spinConfig)
        {
            return new FreeSpinLineAction(GameEnvironment.ReelEngine, response.WinLines, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, spinConfig,
                GameEnvironment.FreeSpinSoundModel.GetWinSound());
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new ScatterLineAction(GameEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig,
                "repeated", GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(), Params.ScatterIcons);
        }

        protected override AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(BaseActionPlanBuilder apb, SpinResponseEx current, SpinResponseEx previous)
        {
            // Uses the same rule as the base class. The free-spin config and sound are chosen only
            // when the previous response was already in free spins or the current one begins them;
            // otherwise, including when previous is null, the regular ones are used.
            var isFreeSpin = FreeSpinWasNotInterrupted(current, previous);
            var spinConfig = isFreeSpin ? GameEnvironment.GameConfig.FreeSpinConfig : GetRegularSpinConfig();
            var soundModel = isFreeSpin ? GameEnvironment.FreeSpinSoundModel : GetRegularSoundModel();

            return CreateSlotStopAction(current, spinConfig, soundModel);
        }

        protected virtual AbstractIntervalAction CreateSlotStopAction(SpinResponseEx response, ReelsEngine.BaseGame.Config.ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            return new SlotStopAction(GameEnvironment.ReelEngine, response.ViewReels, spinConfig,
                GameEnvironment.GameConfig.AnticipationConfig, soundModel, GameEnvironment.AnticipatorActivator);
        }

        protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb, ReelsEngine.BaseGame.Config.ISpinConfig spinConfig)
        {
            return new StartSpinAction(GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator,
                GameEnvironment.GameConfig.AnticipationConfig, GameEnvironment.LineRenderObject,
                GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(), spinConfig);
        }
    }
}
