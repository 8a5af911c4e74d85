/*
 * Free-spin icon ids for Game309, where id 0 is the plain free-spin icon.
 */
namespace BRITEVEX.Machines.Slots.Games.Game309
{
  class LilGenieConstants
  {
    public const int SimpleFreeSpinIndex = 0;

    public static readonly int[] FreeSpinIcons = { SimpleFreeSpinIndex, 12, 13, 14 };
  }
}
