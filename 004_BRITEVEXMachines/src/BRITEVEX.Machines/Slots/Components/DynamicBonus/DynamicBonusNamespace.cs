// BRITEVEX.Machines.Slots.Components.DynamicBonus: RenderTargetWildActivatorComponent, HippieHippoWildActivatorComponent and the LovePanda components import it but take no type from it. Declared so those imports resolve.
namespace BRITEVEX.Machines.Slots.Components.DynamicBonus { }
