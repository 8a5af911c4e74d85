/*
 * Free is an alias of FreeSpin, so both have the value 1 and compare equal.
 */
namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core
{
    public enum SpinType
    {
        Regular,
        FreeSpin,
        Free = FreeSpin,
    }
}
