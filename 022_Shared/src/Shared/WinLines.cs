/*
 * Win line ids; None is -1 and 0 has no name, so default(WinLinesEnum) matches no member.
 */
namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    public enum WinLinesEnum {
        None = -1,
        WinLine1 = 1,
        WinLine2 = 2,
        WinLine3 = 3,
        WinLine4 = 4,
        WinLine5 = 5,
    }
}
