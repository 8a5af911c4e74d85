/*
 * Spin direction; None is the default zero value.
 */
namespace BRITEVEX.Arena.FriendScoreboard
{
    public enum SpinDirection
    {
        None,

        Down,

        Up
    }
}
