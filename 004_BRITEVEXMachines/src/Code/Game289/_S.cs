/*
 * String constants for Game289, each equal to its own name. @default escapes the C# keyword so a
 * constant can be named default.
 */
namespace BRITEVEX.Machines.Slots.Games.Game289
{
    internal static class _S
    {
        public const string multiplier_text = "multiplier_text";
        public const string back_to_game = "back_to_game";
        public const string pages = "pages";
        public const string bottom_panel = "bottom_panel";
        public const string spinWitch_btn = "spinWitch_btn";
        public const string multiplier_anim = "multiplier_anim";
        public const string playState = "playState";
        public const string @default = "default";
    }
}
