/*
 * Spin kinds; None is 0, the default of an unset field.
 */
namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public enum SpinsMode
    {
        None,
        RegularSpin,
        FreeSpin,
        GiftSpin,
    }
}
