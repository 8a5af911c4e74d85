/*
 * Keys with explicit codes from 0 to 10; Unknown is 0, so an unset value reads as Unknown.
 */
namespace Evtero.Input
{
    public enum Keys
    {
        Unknown = 0,
        Back = 1,
        Home= 2,
        Menu = 3,
        Search = 4,
        Call = 5,
        Endcall = 6,
        VolumeUp = 7,
        VolumeDown = 8,
        BackSpace = 9,
        Enter = 10
    }
}
