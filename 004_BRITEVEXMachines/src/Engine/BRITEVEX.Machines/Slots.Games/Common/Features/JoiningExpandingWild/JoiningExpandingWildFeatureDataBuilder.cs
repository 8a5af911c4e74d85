/*
 * Turns a spin response into the feature's model dto. For each configured wild icon id, a command
 * groups matching icons into stacks, and each stack becomes one info. That info holds the first
 * icon's reel and icon id, every position, the stack's game field, its height and a result wild id
 * chosen by height. The view dto is the model dto itself, and a spin with no stacks gives null.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ExpandingIcon;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild {
    public class JoiningExpandingWildFeatureDataBuilder : FeatureDataBuilderBase {
        private readonly int[] _wildIconIds;
        private readonly Dictionary<int, int> _wildLongIconRelation;
        private readonly List<JoiningExpandingWildFeatureConfig> _extendedWildLongIconRelationConfigs;

        public JoiningExpandingWildFeatureDataBuilder(
            int[] wildIconIds,
            Dictionary<int, int> wildLongIconRelation,
            List<JoiningExpandingWildFeatureConfig> extendedWildLongIconRelationConfigs) {
            _wildIconIds = wildIconIds;
            _wildLongIconRelation = wildLongIconRelation;
            _extendedWildLongIconRelationConfigs = extendedWildLongIconRelationConfigs;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext) {
            return CustomCalculateModelDtoCore(featureContext);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto) {
            // The model dto implements both interfaces, so the cast passes it through unchanged; a
            // null model stays null.
            return (IFeatureViewDto) featureModelDto;
        }

        private IFeatureModelDto CustomCalculateModelDtoCore(IResponseFeatureContext featureContext) {
            JoiningExpandingWildFeatureModelDto dto = null;
            var randomWildReelInfos = new List<JoiningExpandingWildFeatureInfo>();
            var icons = GetCurrentIcons(featureContext);
            foreach (var wildIconId in _wildIconIds) {
                randomWildReelInfos.AddRange(
                    GetSingleIconFeatureInfos(icons, wildIconId, featureContext.CurrentResponse));
            }

            // dto stays null when no wild icon id produced a stack.
            if (randomWildReelInfos.Count > 0)
                dto = CreateExpandingWildReelFeatureModelDto(randomWildReelInfos);

            return dto;
        }

        private IReadOnlyList<ReelLinePositionIconInfo> GetCurrentIcons(IResponseFeatureContext featureContext) {
            return featureContext.CurrentResponse.Icons;
        }

        private JoiningExpandingWildFeatureModelDto CreateExpandingWildReelFeatureModelDto(
            List<JoiningExpandingWildFeatureInfo> randomWildReelInfos) {
            return new JoiningExpandingWildFeatureModelDto(randomWildReelInfos.ToArray());
        }

        /// <summary>
        /// Height is always the number of positions, that is, the stack size.
        /// </summary>
        private JoiningExpandingWildFeatureInfo CreateExpandingWildReelInfo(
            ReelIconInfo reelIconInfo, int[] iconsPositions, int resultWildIconId, int indexGameField
        ) {
            return new JoiningExpandingWildFeatureInfo(
                reelIconInfo, iconsPositions, resultWildIconId, iconsPositions.Length, indexGameField);
        }

        private List<JoiningExpandingWildFeatureInfo> GetSingleIconFeatureInfos(
            IReadOnlyList<ReelLinePositionIconInfo> icons, int wildIconId, SpinResponseEx spinResponse
        ) {
            var infos = new List<JoiningExpandingWildFeatureInfo>();
            var stacks = GetStacks(icons, wildIconId, spinResponse);
            var expandingWildInfos = GetExpandingWildFeatureInfos(stacks);
            
            if (expandingWildInfos.Count > 0)
                infos.AddRange(expandingWildInfos);

            return infos;
        }

        private List<JoiningExpandingWildFeatureInfo> GetExpandingWildFeatureInfos(
            List<List<ReelLinePositionIconInfo>> stacks) {
            var expandingWilds = new List<JoiningExpandingWildFeatureInfo>();

            foreach (var stack in stacks)
                AddExpandingWildInfo(expandingWilds, stack);

            return expandingWilds;
        }

        private void AddExpandingWildInfo(
            ICollection<JoiningExpandingWildFeatureInfo> infos, IReadOnlyCollection<ReelLinePositionIconInfo> stack) {
            var resultWildIconId = GetResultWildIconId(stack);
            infos.Add(
                CreateExpandingWildReelInfo(
                    GetReelIconInfo(stack.First()),
                    stack.Select(s => s.Position).ToArray(),
                    resultWildIconId,
                    stack.First().GameFieldIndex
                )
            );
        }

        /// <summary>
        /// Lookup order: the first extended config whose GameFields contains the stack's field,
        /// then its ExpandingWildConfig keyed by stack size, then the shared relation. For example,
        /// a stack of 3 on field 1 with config {GameFields [1], ExpandingWildConfig {3: 101}} gives
        /// 101.
        /// </summary>
        private int GetResultWildIconId(IReadOnlyCollection<ReelLinePositionIconInfo> stack) {
            if (_extendedWildLongIconRelationConfigs != null) {
                var gameFieldIndex = stack.First().GameFieldIndex;
                var extendedConfig =
                    _extendedWildLongIconRelationConfigs.FirstOrDefault(c => c.GameFields.Contains(gameFieldIndex));
                if (extendedConfig != null)
                    return extendedConfig.ExpandingWildConfig?[stack.Count] ?? _wildLongIconRelation[stack.Count];
            }
            
            return _wildLongIconRelation[stack.Count];
        }

        private ReelIconInfo GetReelIconInfo(ReelLinePositionIconInfo reelLinePositionIconInfo) {
            return new ReelIconInfo(reelLinePositionIconInfo.ReelIndex, reelLinePositionIconInfo.IconId);
        }

        private List<List<ReelLinePositionIconInfo>> GetStacks(
            IReadOnlyList<ReelLinePositionIconInfo> icons, int wildIconId, SpinResponseEx spinResponse) {
            // Spins that report combinations group stacks with the combination list, and the
            // others group them with the win lines; both commands return the stacks as lists of
            // icon infos.
            if (spinResponse.Combination.HasCombination) {
                var joiningExpandingWildWithCombinationsCommand =
                    new JoiningExpandingWildWithCombinationsCommand(
                        icons, spinResponse.Combination.GetAll(), wildIconId);
                var result = joiningExpandingWildWithCombinationsCommand.GetCommandResult<List<List<ReelLinePositionIconInfo>>>();
                return result;
            } else {
                var joiningExpandingWildCommand =
                    new JoiningExpandingWildCommand(icons, spinResponse.WinLines, wildIconId);
                var result = joiningExpandingWildCommand.GetCommandResult<List<List<ReelLinePositionIconInfo>>>();
                return result;
            }
        }
    }
}
