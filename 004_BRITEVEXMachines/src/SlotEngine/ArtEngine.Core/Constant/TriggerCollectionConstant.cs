/*
 * Builds the initial trigger registry. A fixed list of trigger ids becomes a dictionary in which
 * each id maps to an empty ArtEngineRegister. Every register has its own Lazy, and all of them
 * share the dispatcher function passed in. Because these ids are always present, building one with
 * no configured features gives an empty parallel action instead of a missing-key error. Trigger
 * names used only in config are added later by the component.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.SlotEventDispatcher;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Constant
{
    public class TriggerCollectionConstant
    {
        /// <summary>
        /// The dispatcher function is not called here; each register calls it the first time its
        /// Build runs.
        /// </summary>
        public static Dictionary<string, ArtEngineRegister> CreateTriggerCollection(Func<ISlotEventDispatcher> getLazySlotEventDispatcher)
        {
            // ToDictionary throws ArgumentException on a duplicate key, so every id in this list
            // must stay unique. The ids that ArtEngineComponent builds directly, such as
            // "StartBonusGame", "StateMachine.InitToIdle.Finished", "StateMachine.Idle.Entering",
            // "StateMachine.BonusToFreeSpin" and "AddInitAnimationsEventId", are all listed, so
            // those builds always find a register.
            return new List<string>()
            {
    {"ReelEngine.ReelStopped"},
    {"GetFeatureAnimationBeforeWinLines"},
    {"StateMachine.BeginFreeSpins.ParamedEntered"},
    {"StateMachine.BeginFreeSpins.ParamedExited"},
    {"StateMachine.EndOfFreeSpins.ParamedEntered"},
    {"StateMachine.EndOfFreeSpins.Exited"},
    {"StateMachine.BeginMakeRequest.ParamedEntering"},
    {"StateMachine.FreeSpinRecovery.Entered"},
    {"StateMachine.Scatter.ParamedEntered"},
    {"OnEndOfFreeSpinsEntered"},
    {"OnStartFreespins"},
    {"OnStartRespins"},
    {"Machine.EndOfFreeSpins.Exited"},
    {"AddInitAnimationsEventId"},
    {"BuildEndFreeSpinToIdle"},
    {"MiniGameBuildStartAnimation"},
    {"MiniGameBuildResponseAnimation"},
    {"GetFeatureAnimationDuringGeneralWinLines"},
    {"StartBonusGame"},
    {"GetFeatureAnimationDuringReelsStart"},
    {"GetFeatureAnimationBeforeReelsStop"},
    {"GetFeatureAnimationAfterReelsStop"},
    {"StateMachine.InitToIdle.Finished"},
    {"GetFeatureAnimationAfterWinLines"},
    {"BuildInitToFreeSpinRecovery"},
    {"BuildBeginFreeSpinToFreeSpin"},
    {"InitToIdle"},
    {"BuildBonusToScatterAnimation"},
    {"BuildBonusToBeginFreeSpinAnimation"},
    {"GetFeatureAnimationAfterReelsStopOld"},
    {"GetFeatureAnimationBeforeReelsStopOld"},
    {"ReelEngine.ReelDirectionChangeOld"},
    {"ReelEngine.ReelStoppedOld"},
    {"StateMachine.ImmediatelyStop.EnteredOld"},
    {"StateMachine.Idle.ExitedOld"},
    {"StateMachine.MakeRequest.EnteredOld"},
    {"StateMachine.FreeSpin.ExitedOld"},
    {"StateMachine.Stop.ExitedOld"},
    {"StateMachine.BeginMakeRequest.EnteringOld"},
    {"StateMachine.BeginFreeSpins.ExitedOld"},
    {"GetFeatureAnimationBeforeExplodeAnimationOld"},
    {"StateMachine.BeginFreeSpins.EnteringOld"},
    {"GetFeatureAnimationBeforeLineAnimationOld"},
    {"GetFeatureAnimationBeforeAutoSpinReelsStopOld"},
    {"GetFeatureAnimationBeforeFreespinReelsStopOld"},
    {"GetFeatureAnimationBeforeScatterLineAnimationOld"},
    {"CreateStartSpinAnimation.Old"},
    {"StateMachine.ChangeState.Regular.Old"},
    {"StateMachine.ChangeState.RegularFreeSpins.Old"},
    {"StateMachine.ChangeState.ToFreeSpins.Old"},
    {"StateMachine.ChangeState.ToDefault.Old"},
    {"Respin.Old"},
    {"InitGame.Old"},
    {"BuildTriggerEnableBPAction"},
    {"BuildTriggerAnimationBeforeSkippableAction"},
    {"BuildTriggerRegularAnimationAfterSkippableAction"},
    {"BuildTriggerBonusAnimationAfterSkippableAction"},
    {"BuildTriggerAnimationNoSkippableActions"},
    {"StateMachine.BeginRespins.EnterAction"},
    {"StateMachine.RespinsRecovery.EnterAction"},
    {"StateMachine.EndOfRespins.EnterAction"},
    {"GameEnvironment.SlotState.StartGeneralFreeSpins.Old"},
    {"GameEnvironment.SlotState.StopGeneralFreeSpins.Old"},
    {"GetFeatureAnimationAfterGeneralWinLines"},
    {"StateMachine.Idle.Entering"},
    {"StateMachine.BonusToFreeSpin"},
            }.ToDictionary(k => k, v => new ArtEngineRegister(new Lazy<ISlotEventDispatcher>(getLazySlotEventDispatcher)));
        }
    }
}
