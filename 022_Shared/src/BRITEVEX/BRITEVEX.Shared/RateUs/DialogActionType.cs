/*
 * None is -1, so default(DialogActionType) is CloseButton (0), not None.
 */
namespace BRITEVEX.Shared.RateUs
{
    public enum DialogActionType
    {
        None = -1,
        CloseButton,
        ActionButton1,
        Share,
        CollectAndShare,
        ActionButton2
    }
}
