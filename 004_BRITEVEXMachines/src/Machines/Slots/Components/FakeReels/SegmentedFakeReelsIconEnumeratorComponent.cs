/*
 * Before each correction pass, puts the current bet's segment state for every configured feature
 * id into each provider's RulesData, keyed by that id. Rules built on those keys can then depend
 * on the bet segment.
 */
using EventBus;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Components.Segmentation;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;

namespace BRITEVEX.Machines.Slots.Components.FakeReels
{
  public class SegmentedFakeReelsIconEnumeratorComponent : MultiEngineFakeReelsIconEnumeratorComponent
  {
    private readonly ITotalBetSegmentation _totalBetSegmentation;

    /// <summary>
    /// Write-only; when null or empty, FillAdditionalData adds nothing.
    /// </summary>
    public string[] FeaturesIds { private get; set; }

    public SegmentedFakeReelsIconEnumeratorComponent(Evtero.Game game, MultiEngineReelConfigComponent configComponent, MultiEngineResponseHolderComponent responseHolder, PromotionsRepositoryComponent promotionEnabledProvider, IBetRange betRange, IEventBusService service,
      ITotalBetSegmentation totalBetSegmentation) : base(game, configComponent, responseHolder, promotionEnabledProvider, betRange, service)
    {
      _totalBetSegmentation = totalBetSegmentation;
    }

    protected override void FillAdditionalData()
    {
      if (FeaturesIds.IsNullOrEmpty())
        return;

      foreach (var ids in FeaturesIds)
      {
        // The segment state is read once per feature id, and the same object is shared by all
        // providers.
        var segmentBySegment = _totalBetSegmentation.GetSegmentStateByCurrentBet(ids);

        foreach (var fakeReelsProvider in FakeReelsProviders)
          fakeReelsProvider.RulesData.SetDataValue(ids, segmentBySegment);
      }
    }
  }
}
