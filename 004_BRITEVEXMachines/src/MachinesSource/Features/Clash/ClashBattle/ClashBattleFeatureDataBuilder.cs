/*
 * Turns a spin response into a ClashBattleFeatureDto that combines final stack values, per-trigger
 * stack changes, hero dtos and whether the hero survived. OnInitialize reads the prize multipliers
 * from the start-game config and builds the sub-builders over one shared table.
 * CustomCalculateModelDto uses those sub-builder fields, so OnInitialize must run first. The view
 * dto is the model dto itself, cast back.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle
{
    public class ClashBattleFeatureDataBuilder : FeatureDataBuilderBase
    {
        private readonly ClashFeatureContext _context;

        private ClashBattleChangeValuesMonstersDataBuilder _changeValuesMonstersDataBuilder;
        private ClashBattleFinishValuesMonstersDataBuilder _finishValuesMonstersDataBuilder;
        private ClashBattleHeroDataBuilder _battleHeroDataBuilder;

        public ClashBattleFeatureDataBuilder(ClashFeatureContext context)
        {
            _context = context;
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // Throws InvalidCastException when given any other model dto type.
            return (ClashBattleFeatureDto) featureModelDto;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var currentResponse = featureContext.CurrentResponse;

            var monstersFinishValues = _finishValuesMonstersDataBuilder.GetMonsterFinishValues(currentResponse);
            var monstersUpdateValues = _changeValuesMonstersDataBuilder.GetMonstersChangeValues(currentResponse);

            var heroDtos = _battleHeroDataBuilder.CreateHeroDtoCollection(currentResponse, _context);

            var heroIsAlive = ClashFeatureHelper.HeroIsWinner(currentResponse, _context.maxProgressSize, _context.progressiveIds);

            return new ClashBattleFeatureDto(monstersFinishValues, 
                monstersUpdateValues, 
                heroDtos, heroIsAlive);
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            base.OnInitialize(featureInitializeContext);

            // One table serves both monster builders, so change and finish prizes use the same
            // multipliers.
            var multiplierValues = GetPizeMultipliers(featureInitializeContext.StartGameConfig.ConfigTriggers);
            _changeValuesMonstersDataBuilder = new ClashBattleChangeValuesMonstersDataBuilder(multiplierValues, _context.monstersIcons, _context.progressiveIds);
            _finishValuesMonstersDataBuilder = new ClashBattleFinishValuesMonstersDataBuilder(multiplierValues, _context.progressiveIds);
            _battleHeroDataBuilder = new ClashBattleHeroDataBuilder();
        }

        /// <summary>
        /// Groups checkpoint multipliers into one table per progressive id. Checkpoint ids are
        /// split into blocks of MaxMonstersAmountInStack, and each block's multipliers are keyed by
        /// checkpoint coordinate. Example: progressive id 1 takes ids 16 to 30, so a checkpoint
        /// with id 18 and coordinate 3 puts its multiplier under key 3 of entry 1.
        /// </summary>
        internal Dictionary<int, Dictionary<int, double>> GetPizeMultipliers(NreFeaturesTrigger[] configTriggers)
        {
            var multiplierValues = new Dictionary<int, Dictionary<int, double>>();
            var checkpointInfos = configTriggers.GetCheckpointValues().ToArray();

            // Keys are the values in progressiveIds, while the monster builders look entries up by
            // array index.
            foreach (var progress in _context.progressiveIds)
            {
                var itemMultiplierValues = new Dictionary<int, double>();
                foreach (var checkpointInfo in checkpointInfos)
                {
                    if (checkpointInfo.id > progress * ClashFeatureConstants.MaxMonstersAmountInStack &&
                        checkpointInfo.id <= (progress + 1) * ClashFeatureConstants.MaxMonstersAmountInStack)
                    {
                        // FirstOrDefault gives 0 when the checkpoint has no multiplier value.
                        var multiplier = 
                            configTriggers
                                .ByTrigger("CHECKPOINT", checkpointInfo.id)
                                .GetMultiplierValues()
                                .FirstOrDefault();
                        
                        // A later checkpoint with the same coordinate overwrites the earlier one.
                        itemMultiplierValues[checkpointInfo.coordinate] = multiplier;
                    }
                }

                multiplierValues[progress] = itemMultiplierValues;
            }

            return multiplierValues;
        }
    }
}
