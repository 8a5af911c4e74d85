/*
 * On initialization, it replaces the environment's wild activator with a new FakeWildActivator
 * instance.
 */
using ReelsEngine.Components.WildActivatorComponents;
using ReelsEngine.BaseGame.SlotMachines.Models;

namespace BRITEVEX.Machines.Slots.Components
{
  public class WildActivatorComponent : SlotComponentBase
  {
  
    protected override void OnInitialize()
    {
      GameEnvironment.WildActivator = new FakeWildActivator();
    }
  }
}
