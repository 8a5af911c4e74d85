/*
 * Wires the game state machine's free-spin and gift-spin transitions to animation factories, so
 * each animation is built from the spin response when its transition asks for it. Every factory is
 * virtual and receives the action plan builder fetched once in OnInitialize. Subclasses change
 * animations by overriding the factories while keeping this transition map. Reel stops choose
 * between the free-spin and the regular config and sound by comparing the current and previous
 * responses through FreeSpinWasNotInterrupted. Two states get enter actions instead:
 * EndOfFreeSpins clears the drawn win lines and BeginFreeSpins resumes the state machine.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Animations
{
    public class FreespinAnimationComponent : AnimationComponentBase
    {
        protected override void OnInitialize()
        {
            var gsmFsm = GameEnvironment.GameStateMachine;
            // Fetched once and captured by every lambda below, so all transitions share the same
            // builder instance.
            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();
            gsmFsm.FreeSpinToMakeRequest.SetLazyAnimation(() => CreateStartSpinAnimation(apb, GameEnvironment.GameConfig.FreeSpinConfig));
            gsmFsm.MakeRequestToStopFreeSpin.SetLazyAnimation((c, p) =>
            {
                return MakeRequestToStopFreeSpinsAnimation(apb, c, p);
            });
            // Ordinary free spins, the last free spin and the start of gift spins all use the same
            // free-spin line animation with the free-spin config.
            gsmFsm.StopToFreeSpin.SetLazyAnimation(r => CreateFreeSpinAnimation(apb, r));
            gsmFsm.StopToEndFreeSpin.SetLazyAnimation(r => CreateFreeSpinAnimation(apb, r));
            gsmFsm.StopToBeginGiftSpin.SetLazyAnimation(r => CreateFreeSpinAnimation(apb, r));

            gsmFsm.EndOfFreeSpins.EnterAction = new FuncAction(GameEnvironment.LineRenderObject.DrawableLines.Clear, true);

            // Reaching the start of free spins from a stop plays the scatter animation, which
            // combines the free-spin config with the regular sound model.
            gsmFsm.StopToBeginFreeSpin.SetLazyAnimation(r => CreateScatterAnimation(apb, r));
            gsmFsm.MakeRequestToStopBeginFreeSpin.SetLazyAnimation((c, p) => CreateMakeRequestToStopBeginFreeSpinAnimation(apb, c, p));

            gsmFsm.MakeRequestToStopBeginGift.SetLazyAnimation(r => apb.BuildStopRegularSpinPlan(r.ViewReels,
                GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel));
            gsmFsm.GiftSpinToMakeRequest.SetLazyAnimation(() => CreateStartSpinAnimation(apb, GameEnvironment.GameConfig.GiftSpinConfig));
            gsmFsm.MakeRequestToStopGift.SetLazyAnimation(r => apb.CheckAnticipationsBehavior(r.ViewReels, GameEnvironment.GameConfig.AnticipationConfig,
                GameEnvironment.GameConfig.GiftSpinConfig, GameEnvironment.FreeSpinSoundModel));

            gsmFsm.BonusToBeginFreeSpin.SetLazyAnimation(r => apb.BuildScatterLineAnimation(r.WinLines, r.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig,
                GameEnvironment.GameConfig.AnticipationConfig, GameEnvironment.FreeSpinSoundModel));
            gsmFsm.StopToGiftSpin.SetLazyAnimation(r => CreateGiftFreeSpinAnimation(apb, r));
            gsmFsm.StopToEndGiftFreeSpin.SetLazyAnimation(r => CreateGiftFreeSpinAnimation(apb, r));

            gsmFsm.BeginFreeSpins.EnterAction = new FuncAction(gsmFsm.Resume, true);
        }

        protected virtual AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb, ReelsEngine.BaseGame.Config.ISpinConfig spinConfig)
        {
            return apb.BuildStartSpinPlan(spinConfig, GameEnvironment.FreeSpinSoundModel, GameEnvironment.GameConfig.AnticipationConfig);
        }

        protected virtual AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return apb.BuildFreeSpinsLineAnimation(response.WinLines, response.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel);
        }

        protected virtual AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return apb.BuildScatterLineAnimation(response.WinLines, response.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel());
        }

        protected virtual AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return apb.BuildFreeSpinsLineAnimation(response.WinLines, response.ViewReels, GameEnvironment.GameConfig.GiftSpinConfig, GameEnvironment.FreeSpinSoundModel);
        }

        /// <summary>
        /// Ignores previous and stops with the regular spin config and sound, plus the anticipation
        /// checks.
        /// </summary>
        protected virtual AbstractIntervalAction CreateMakeRequestToStopBeginFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx current, SpinResponseEx previous)
        {
            return apb.CheckAnticipationsBehavior(current.ViewReels,
                GameEnvironment.GameConfig.AnticipationConfig, GetRegularSpinConfig(), GetRegularSoundModel());
        }

        protected virtual AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(BaseActionPlanBuilder apb, SpinResponseEx current, SpinResponseEx previous)
        {
            if (FreeSpinWasNotInterrupted(current, previous))
                return apb.CheckAnticipationsBehavior(current.ViewReels, GameEnvironment.GameConfig.AnticipationConfig,
                    GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel);

            return apb.CheckAnticipationsBehavior(current.ViewReels, GameEnvironment.GameConfig.AnticipationConfig,
                GetRegularSpinConfig(), GetRegularSoundModel());
        }

        /// <summary>
        /// True when previous exists and either it was already in free spins (FreeSpins.Count above
        /// zero) or it had none and current begins them. Examples: a null previous gives false, and
        /// a previous count of 3 gives true. A previous count of 0 gives true when
        /// current.FreeSpins.IsBegin is set and false when it is not.
        /// </summary>
        protected bool FreeSpinWasNotInterrupted(SpinResponseEx current, SpinResponseEx previous)
        {
            return previous != null && ((previous.FreeSpins.Count == 0 && current.FreeSpins.IsBegin) || previous.FreeSpins.Count > 0);
        }
    }
}
