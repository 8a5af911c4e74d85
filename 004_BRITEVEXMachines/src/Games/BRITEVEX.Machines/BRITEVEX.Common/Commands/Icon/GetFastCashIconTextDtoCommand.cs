/*
 * Builds the texts shown on the fast cash icons of one reel. Execute filters the feature items to
 * the given reel and, for each item, makes an IconTextDto from the icon's reel, row, linear
 * position and id with its win amount formatted by the range formatter. Result stays null until
 * Execute runs and is replaced on each run.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon
{
    public class GetFastCashIconTextDtoCommand : ICommandWithResult<IconTextDto[]>
    {
        private IconTextDto[] _result;

        public IconTextDto[] Result => _result;

        private readonly RangeFormatContainer _rangeFormatContainer;
        private readonly FastCashFeatureModelDto _dto;
        private readonly int _reelNumber;
        private readonly int _reelCount;

        public GetFastCashIconTextDtoCommand(RangeFormatContainer rangeFormatContainer, FastCashFeatureModelDto dto, int reelNumber, int reelCount)
        {
            _rangeFormatContainer = rangeFormatContainer;
            _dto = dto;
            _reelNumber = reelNumber;
            _reelCount = reelCount;
        }

        public void Execute()
        {
            var fastCashFeatureItemInfos = GetFastCashFeatureItemInfosForReel();
            _result = new IconTextDto[fastCashFeatureItemInfos.Length];

            for (int i = 0; i < _result.Length; i++)
            {
                // The row comes from the item's linear position and the reel count given to the
                // constructor, which must match the layout the positions were computed for.
                var rowIndex = LinearMatrixUtils.LinearToRowIndex(fastCashFeatureItemInfos[i].IconPosition, _reelCount);

                // Entries keep the order of FastCashFeatureItemInfos; a reel with no items gives
                // an empty array.
                _result[i] = new IconTextDto(
                    new ReelLinePositionIconInfo(
                        fastCashFeatureItemInfos[i].IconLocation.ReelIndex,
                        rowIndex,
                        fastCashFeatureItemInfos[i].IconPosition,
                        fastCashFeatureItemInfos[i].IconId),
                    _rangeFormatContainer.Format(fastCashFeatureItemInfos[i].WinAmount)
                );
            }
        }

        private FastCashFeatureItemInfo[] GetFastCashFeatureItemInfosForReel()
        {
            // Matches on IconLocation.ReelIndex, the same field that supplies the reel index of
            // each built DTO.
            return Array.FindAll(_dto.FastCashFeatureItemInfos, i => i.IconLocation.ReelIndex == _reelNumber).ToArray();
        }
    }
}
