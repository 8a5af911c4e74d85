/*
 * Pairs of spin kinds that a spin moves between; None, value 0, is the default.
 */
namespace BRITEVEX.Machines.Networking.ExtensionModels
{
    public enum SpinsTransition
    {
        None,
        FreeSpinsToRegularSpins,
        FreeSpinsToGiftSpins,
        RegularSpinsToFreeSpins,
        GiftSpinsToFreeSpins,
        GiftSpinsToRegular,
    }
}
