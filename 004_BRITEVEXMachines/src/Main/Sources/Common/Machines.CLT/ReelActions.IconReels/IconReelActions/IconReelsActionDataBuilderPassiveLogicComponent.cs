/*
 * Builds start and stop animation data for reels whose cells are addressed by linear index. Each
 * phase first makes an IconReelsActionsContext from the spin config and sound model chosen for the
 * slot state. That context carries either the start or the stop index list. The builder then walks
 * that list, turns each index into a column, takes a copy of that column's view icons and creates
 * one animation info per index. Start indexes come from the current response and stop indexes from
 * the previous one, though the default GetReelsIndexes reads neither. Each delay is computed from
 * the infos already built, so the index order feeds the timing.
 */
using System.Collections.Generic;
using Evtero;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.IconReels
{
    public class IconReelsActionDataBuilderPassiveLogicComponent : ReelsActionDataBuilderPassiveLogicComponent
    {
        #region Start Reels
        protected override ReelsActionsContext CreateStartReelsActionsContext(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            List<int> startReelsIndexes = GetStartReelsIndexes(currentResponse, previousResponse);
            bool freeSpinWasNotInterrupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);
            // Only the start list is passed, so StopReelsIndexes stays null and this context suits
            // only BuildEngineReelStartAnimationInfos.
            return new IconReelsActionsContext(GetAnticipationConfig(), GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator, GetRegularSpinConfig(GameEnvironment.SlotState, freeSpinWasNotInterrupted, GameEnvironment.GameConfig), GetRegularSoundModel(GameEnvironment.SlotState, freeSpinWasNotInterrupted, GameEnvironment.FreeSpinSoundModel, GameEnvironment.RegularSpinSoundModel), startReelsIndexes);
        }

        protected override IReadOnlyList<ReelStartAnimationInfo> BuildEngineReelStartAnimationInfos(List<List<int>> viewReels, ReelsActionsContext context, int freeSpinModeId)
        {
            // The cast needs a context from CreateStartReelsActionsContext. Any other
            // ReelsActionsContext type throws InvalidCastException, and a stop context has null
            // StartReelsIndexes.
            IconReelsActionsContext iconReelsActionsContext = (IconReelsActionsContext)context;

            List<ReelStartAnimationInfo> reelStartAnimationInfos = new List<ReelStartAnimationInfo>(iconReelsActionsContext.StartReelsIndexes.Count);

            int reelX, reelY;
            foreach (int linearReelIndex in iconReelsActionsContext.StartReelsIndexes)
            {
                // ReelCount is passed as the row width of the linear layout, and the reelX from
                // this split picks the view column, so every index in one column reads the same
                // icons.
                LinearMatrixUtils.GetPositionFromLinearIndex(linearReelIndex, GameEnvironment.ReelConfig.ReelCount, out reelX, out reelY);
                // ToArray hands over a copy of the column, so GetStartReelIcons can change it
                // without touching viewReels.
                int[] startReelIcons = GetStartReelIcons(linearReelIndex, viewReels[reelX].ToArray(), iconReelsActionsContext);
                // The list built so far is passed in, so the start delay for this index is worked
                // out from the entries already added before it.
                reelStartAnimationInfos.Add(new ReelStartAnimationInfo(CreateStartReelInfo(reelStartAnimationInfos, linearReelIndex, startReelIcons, iconReelsActionsContext, freeSpinModeId)));
            }

            return reelStartAnimationInfos;
        }

        protected override ReelStartAnimationInfo.ReelInfo CreateStartReelInfo(IReadOnlyList<ReelStartAnimationInfo> reelStartAnimationInfos, int reel, int[] reelIcons, ReelsActionsContext context, int freeSpinModeId)
        {
            bool shouldStartReel = ShouldStartReel(reel);
            var spinSpeed = GetSpinSpeed(context.SpinConfig, freeSpinModeId);
            // Velocity has no horizontal part; its vertical part is the spin speed for the free
            // spin mode divided by the engine's configured FPS. Acceleration time, the base start
            // delay and the continue duration all come from the context's spin config.
            return new ReelStartAnimationInfo.ReelInfo(reel, new Vector2D(0, spinSpeed / context.ReelEngine.ReelConfig.FPS), context.SpinConfig.AccelerationDuration, ReelsStartAnimationDtoAnalyzer.GetDelayByReelNumber(reelStartAnimationInfos, reel, shouldStartReel, context.SpinConfig.SpinStartDelay), reelIcons, shouldStartReel, context.SpinConfig.ContinueDuration);
        }
        #endregion

        #region Stop Reels

        protected override ReelsActionsContext CreateStopReelsActionsContext(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            List<int> stopReelsIndexes = GetStopReelsIndexes(currentResponse, previousResponse);
            bool freeSpinWasNotInterrupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);
            // The null fills the start slot, so only StopReelsIndexes is set on this context.
            return new IconReelsActionsContext(GetAnticipationConfig(), GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator, GetRegularSpinConfig(GameEnvironment.SlotState, freeSpinWasNotInterrupted, GameEnvironment.GameConfig), GetRegularSoundModel(GameEnvironment.SlotState, freeSpinWasNotInterrupted, GameEnvironment.FreeSpinSoundModel, GameEnvironment.RegularSpinSoundModel), null, stopReelsIndexes);
        }

        protected override List<ReelStopAnimationInfo> BuildEngineReelStopAnimationInfos(List<List<int>> viewReels, ReelsActionsContext context)
        {
            // Needs a context from CreateStopReelsActionsContext, since a start context leaves
            // StopReelsIndexes null.
            IconReelsActionsContext iconReelsActionsContext = (IconReelsActionsContext)context;

            List<ReelStopAnimationInfo> reelsAnimationInfo = new List<ReelStopAnimationInfo>(iconReelsActionsContext.StopReelsIndexes.Count);

            int reelX, reelY;
            foreach (int linearReelIndex in iconReelsActionsContext.StopReelsIndexes)
            {
                LinearMatrixUtils.GetPositionFromLinearIndex(linearReelIndex, GameEnvironment.ReelConfig.ReelCount, out reelX, out reelY);
                // ReplaceStopReelIcons gets a copy of the view column, and its result becomes the
                // icons handed to the stop info.
                int[] stopReelIcons = ReplaceStopReelIcons(linearReelIndex, viewReels[reelX].ToArray(), iconReelsActionsContext);
                ReelStopAnimationInfo.ReelInfo reelInfo = CreateStopReelInfo(reelsAnimationInfo, linearReelIndex, stopReelIcons, null, iconReelsActionsContext);
                // Only the reel info is supplied; the other three parts of the stop animation info
                // are null.
                reelsAnimationInfo.Add(new ReelStopAnimationInfo(null, null, null, reelInfo));
            }

            return reelsAnimationInfo;
        }

        protected override ReelStopAnimationInfo.ReelInfo CreateStopReelInfo(IReadOnlyList<ReelStopAnimationInfo> animationInfos, int reel, int[] reelIcons, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
        {
            int reelX;
            int reelY;
            // The stop sound is looked up by column (reelX), so all indexes in one column get the
            // same sound. Anticipation comes from the config, not from the response.
            LinearMatrixUtils.GetPositionFromLinearIndex(reel, GameEnvironment.ReelConfig.ReelCount, out reelX, out reelY);
            bool shouldStopReel = ShouldStopReel(reel);
            return new ReelStopAnimationInfo.ReelInfo(reel, reelIcons, ReelsStopAnimationDtoAnalyzer.GetDelayByReelNumber(animationInfos, reel, shouldStopReel, context.SpinConfig.SpinStopDelay), IsReelAnticipatedInConfig(context.AnticipationConfig, reel), context.SoundModel.GetStopReelSound(reelX), shouldStopReel);
        }

        protected virtual List<int> GetStartReelsIndexes(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return GetReelsIndexes(currentResponse);
        }

        protected virtual List<int> GetStopReelsIndexes(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return GetReelsIndexes(previousResponse);
        }

        protected virtual List<int> GetReelsIndexes(SpinResponseEx response)
        {
            // Yields ReelCount × LineCount indexes, column by column. With 5 reels and 3 lines
            // that is 15 indexes, the three cells of column 0 first. The response is not read, so
            // the result depends only on ReelConfig.
            List<int> reelsIndexes = new List<int>();

            for (int reelX = 0; reelX < GameEnvironment.ReelConfig.ReelCount; reelX++)
            {
                for (int reelY = 0; reelY < GameEnvironment.ReelConfig.LineCount; reelY++)
                {
                    int reelIndex = LinearMatrixUtils.GetLinearIndex(reelX, reelY, GameEnvironment.ReelConfig.ReelCount);
                    reelsIndexes.Add(reelIndex);
                }
            }

            return reelsIndexes;
        }
        #endregion
    }
}
