namespace BRITEVEX.Machines.Slots.Games.Game289
{
    /// <summary>Ids of EnchantedOz's scene objects and states, as its popups and panels look them up;
    /// each id is the name of its constant (the scene editor's ids).</summary>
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
