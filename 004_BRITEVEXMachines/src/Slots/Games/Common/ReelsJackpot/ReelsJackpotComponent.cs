/*
 * Sets the starting text of the reels jackpot labels when the component initializes. Calculator
 * and factories may be injected through the public setters, and any left null get a default
 * instance. After that the InitJackpotItems hook runs and a ReelsJackpotModelDto is built from the
 * start config, start response, bet manager and AllJackpotIds. Finally each visible jackpot's
 * current prize pool is written into its scene node.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot.DtoBuilder;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using Evtero.Ext.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot
{
    internal class ReelsJackpotComponent : SlotComponentBase
    {
        /// <summary>
        /// The setter is public and the getter protected, so outside code can inject a calculator
        /// that only this class and its subclasses read.
        /// </summary>
        public IReelsJackpotPrizePoolCalculator PrizePoolCalculator { protected get; set; }
        public IReelsJackpotModelDtoFactory DtoFactory { protected get; set; }
        public IReelsJackpotModelInfoFactory InfoFactory { protected get; set; }
        public int[] AllJackpotIds { protected get; set; }
        protected readonly BetManager BetManager;
        protected readonly IStartGameConfig StartGameConfig;

        public ReelsJackpotComponent(BetManager betManager, IStartGameConfig startGameConfig)
        {
            BetManager = betManager;
            StartGameConfig = startGameConfig;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The defaults must be in place before BuildReelsJackpotDto, which hands all three to
            // the builder.
            InitPrizePoolCalculator();
            InitDtoFactory();
            InitInfoFactory();

            // The hook runs before the build, so a subclass can prepare what the build reads, such
            // as AllJackpotIds.
            InitJackpotItems();

            var reelsJackpotDto = BuildReelsJackpotDto();
            SetReelsJackpotInitialValues(reelsJackpotDto);
        }

        protected virtual void InitJackpotItems()
        {
        }

        private void InitInfoFactory()
        {
            if (InfoFactory == null)
                InfoFactory = new ReelsJackpotModelInfoFactory();
        }

        private void InitDtoFactory()
        {
            if (DtoFactory == null)
                DtoFactory = new ReelsJackpotModelDtoFactory();
        }

        private void InitPrizePoolCalculator()
        {
            if (PrizePoolCalculator == null)
                PrizePoolCalculator = new ReelsJackpotPrizePoolCalculator();
        }

        protected virtual void SetReelsJackpotInitialValues(ReelsJackpotModelDto dto)
        {
            // The same index i picks the info and its prize pool. Jackpots with IsVisible false
            // keep their current text.
            for (int i = 0; i < dto.JackPotInfos.Count; i++)
            {
                if (dto.JackPotInfos[i].IsVisible)
                    GameEnvironment.RootScene.BfSearch(dto.JackPotInfos[i].ResourceId)
                        .ChangeText(dto.GetCurrentPrizePool(i));
            }
        }
        protected ReelsJackpotModelDto BuildReelsJackpotDto()
        {
            var reelsJackpotDtoBuilder = new ReelsJackpotDtoBuilder(
                StartGameConfig, StartGameResponse, null, BetManager,
                AllJackpotIds);

            reelsJackpotDtoBuilder.SetPrizePoolCalculator(PrizePoolCalculator);
            reelsJackpotDtoBuilder.SetDtoFactory(DtoFactory);
            reelsJackpotDtoBuilder.SetInfoFactory(InfoFactory);

            return reelsJackpotDtoBuilder.Build();
        }
    }
}
