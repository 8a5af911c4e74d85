using System;

namespace BRITEVEX.SlotoCards.API.Model
{
    /// <summary>
    /// This enum contains flags representing having the corresponded data or not.
    /// </summary>
    [Flags]
    public enum SlotoCardModelFullness
    {
        Empty = 0,
        Config = 1,
        WithState = 3,
        WithBenefits = 5,
        WithAce = 9,
        Full = WithAce | WithBenefits | WithState | Config
    }
}
