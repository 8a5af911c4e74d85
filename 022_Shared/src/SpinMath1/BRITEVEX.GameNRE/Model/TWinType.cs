/*
 * Maps the COMMON constant to the machines library's Normal win type.
 */
namespace BRITEVEX.GameNRE.Model
{
    public static class TWinType
    {
        public const BRITEVEX.Machines.WinType COMMON = BRITEVEX.Machines.WinType.Normal;
    }
}
