/*
 * Slot component that exposes the pizza wild animation to the game flow. It creates the builder in
 * OnInitialize, so both build methods depend on initialization having run first.
 * BuildWildAnimation wraps the builder's intro, character event and flights in a sequence, and
 * StopWildAnimation returns the builder's commit step.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext.Components;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game330
{
  internal class WildPizzeriaWildAnimationBuilderComponent : SlotComponentBase
  {
    private WildPizzeriaWildAnimationBuilder _wildAnimationBuilder;
    private readonly MachinesEventAggregator _eventAggregator;

    public WildPizzeriaWildAnimationBuilderComponent(MachinesEventAggregator eventAggregator)
    {
      _eventAggregator = eventAggregator;
    }

    protected override void OnInitialize()
    {
      _wildAnimationBuilder = new WildPizzeriaWildAnimationBuilder(GameEnvironment.RootScene, GameEnvironment.Sounds, GameEnvironment.ReelEngine);
    }

    public AbstractIntervalAction BuildWildAnimation(int[] wildIds)
    {
      // The bottom panel is disabled for the whole sequence. The character intro plays first, then
      // the "start_pizza" event is posted at the moment the flights begin, and the panel is
      // enabled again after the flights and stick-on wait have finished.
      return new SequenceAction(new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                             _wildAnimationBuilder.BuildStartAnimation(),
                             new ParallelAction(_wildAnimationBuilder.BuildStopAnimation(),
                                                _wildAnimationBuilder.BuildStickOnAnimation(wildIds, GameEnvironment.ReelConfig)),
                             new FuncAction(() => _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing)));
    }

    public AbstractIntervalAction StopWildAnimation()
    {
      return _wildAnimationBuilder.ApplyWilds();
    }
  }
}
