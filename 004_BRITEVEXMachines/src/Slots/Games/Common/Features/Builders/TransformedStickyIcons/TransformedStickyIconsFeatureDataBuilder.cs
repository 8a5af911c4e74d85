/*
 * Extends the plain sticky icons builder for games where one configured icon id is treated as
 * unsticked. Model calculation stores the response context in a field, and the later view
 * calculation reads the spin state from it, so CustomCalculateModelDto must run before
 * CustomCalculateViewDto on the same instance. The view DTO appends the unsticked icons to the
 * sticky list and finds which of those icons lie in win lines. It also clears the previous sticky
 * icons on regular spins and passes the new sticky icons through unchanged.
 */
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.TransformedStickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.TransformedStickyIcons
{
    public class TransformedStickyIconsFeatureDataBuilder : StickyIconsFeatureDataBuilder
    {
        /// <summary>
        /// CustomCalculateModelDto sets this and every view step reads it, so it always reflects
        /// the most recent model calculation.
        /// </summary>
        private IResponseFeatureContext _responseContext;
        private readonly int _unstickedIconId;

        public TransformedStickyIconsFeatureDataBuilder(int unstickedIconId)
        {
            _unstickedIconId = unstickedIconId;
        }

        public override Dto.IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            _responseContext = featureContext;
            return base.CustomCalculateModelDto(featureContext);
        }

        protected override IEnumerable<ReelLinePositionIconInfo> GetStickyIcons(IResponseFeatureContext featureContext)
        {
            // On a free spin that added free spins, only the newly stuck icons serve as the
            // current sticky list.
            if (featureContext.CurrentResponse.Spin.WereFreeSpinsAdded && featureContext.CurrentResponse.Spin.WasFreeSpin)
            {
                return featureContext.CurrentResponse.StickyIcons.NewStickyIcons;
            }

            return featureContext.CurrentResponse.StickyIcons.StickyIcons;
        }

        public override Dto.IFeatureViewDto CustomCalculateViewDto(Dto.IFeatureModelDto featureModelDto)
        {
            var stickyIconsFeatureModelDto = (StickyIconsFeatureModelDto)featureModelDto;

            var unstickedIcons = GetUnstickedIcons();
            // For example, model sticky icons A and B plus unsticked icon C give the array A, B,
            // C, and that array is searched for win-line icons.
            var stickyIcons = stickyIconsFeatureModelDto.StickyIcons.Concat(unstickedIcons).ToArray();
            var stickyInWinLines = GetStickyInWinLines(stickyIcons);
            // Regular spins show no previous sticky icons; all other spins copy the model's list.
            var previousStickyIcons = _responseContext.CurrentResponse.Spin.WasRegularSpin
                ? new List<ReelLinePositionIconInfo>()
                : stickyIconsFeatureModelDto.PreviousStickyIcons.ToList();
            var newStickyIcons = stickyIconsFeatureModelDto.NewStickyIcons.ToArray();
            return new TransformedStickyIconsFeatureViewDto(stickyIcons, unstickedIcons,
                                                            previousStickyIcons, stickyInWinLines, newStickyIcons);
        }

        private ReelLinePositionIconInfo[] GetUnstickedIcons()
        {
            // Unsticked icons are the response's sticky icons whose IconId equals the configured
            // id. They are reported only when WasFreeSpinsLastRound is false; otherwise the result
            // is empty.
            if (!_responseContext.CurrentResponse.Spin.WasFreeSpinsLastRound)
            {
                return _responseContext.CurrentResponse.StickyIcons.StickyIcons
                                       .Where(i => i.IconId == _unstickedIconId)
                                       .ToArray();
            }

            return Core.Utils.Array<ReelLinePositionIconInfo>.Empty;
        }

        private ReelLinePositionIconInfo[] GetStickyInWinLines(IReadOnlyList<ReelLinePositionIconInfo> stickyIcons)
        {
            // With combinations, the sticky icons are matched against the win lines of all
            // combinations. Without them, the response's win lines supply the unique sticky icons
            // found in them.
            if (_responseContext.CurrentResponse.Combination.HasCombination)
            {
                return _responseContext.CurrentResponse.Combination.GetAll()
                                       .GetWinLines()
                                       .GetIconsByIcons(stickyIcons.ToArray())
                                       .ToArray();
            }

            return _responseContext.CurrentResponse.WinLines.GetUniqueIconsInWinLines(stickyIcons).ToArray();
        }

    }
}
