/*
 * Read-only view of a spin, exposed through five interfaces: the current and previous responses,
 * reel position data and the animation player. Each Get method reads straight from one response
 * and returns its win lines, view reels or feature triggers without copying or filtering.
 */
using System.Collections.Generic;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public class FeatureContext : IResponseFeatureContext, IWinLineData, IViewReelsData, IFeatureTriggerData, IActionFeatureContext
    {
        public SpinResponseEx CurrentResponse { get; private set; }
        public SpinResponseEx PreviousResponse { get; private set; }
        public PositionOnReelsDto PositionOnReelsDto { get; private set; }
        public IChannelControllable AnimationPlayer { get; private set; }

        public FeatureContext(
            SpinResponseEx currentResponse, 
            SpinResponseEx previousResponse, 
            PositionOnReelsDto positionOnReelsDto,
            IChannelControllable animationPlayer
            )
        {
            CurrentResponse = currentResponse;
            PreviousResponse = previousResponse;
            PositionOnReelsDto = positionOnReelsDto;
            AnimationPlayer = animationPlayer;
        }

        /// <summary>
        /// Builds a context for the current response only; the previous response, reel positions
        /// and animation player stay null.
        /// </summary>
        public FeatureContext(SpinResponseEx currentResponse)
            : this(currentResponse, null, null, null)
        {
        }


        public IReadOnlyList<Line> GetCurrentWinLines()
        {
            return CurrentResponse.WinLines;
        }

        /// <summary>
        /// Needs PreviousResponse to be set. With the single-argument constructor it is null, so
        /// reading WinLines throws NullReferenceException, and the same holds for the other
        /// Previous getters.
        /// </summary>
        public IReadOnlyList<Line> GetPreviousWinLines()
        {
            return PreviousResponse.WinLines;
        }

        public IReadOnlyList<IReadOnlyList<int>> GetCurrentViewReels()
        {
            return CurrentResponse.ViewReels;
        }

        public IReadOnlyList<IReadOnlyList<int>> GetPreviousViewReels()
        {
            return PreviousResponse.ViewReels;
        }

        public NreFeaturesTrigger[] GetCurrentFeaturesTriggers()
        {
            return CurrentResponse.FeaturesTrigger;
        }

        public NreFeaturesTrigger[] GetPreviousFeaturesTriggers()
        {
            return PreviousResponse.FeaturesTrigger;
        }
    }
}
