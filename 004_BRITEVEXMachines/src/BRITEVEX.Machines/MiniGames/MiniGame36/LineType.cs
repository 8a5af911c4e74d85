/*
 * Numbers the four MiniGame36 lines as bytes from 1, leaving 0 unnamed.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame36
{
    public enum LineType : byte
    {
        FirstLine = 1,
        SecondLine = 2,
        ThirdLine = 3,
        FourthLine = 4
    }
}
