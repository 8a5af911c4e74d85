/*
 * Selects the intro screen variant by ball count: one, two or three.
 */
namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    public enum IntroScreenTypes
    {
        OneBallIntro,
        TwoBallsIntro,
        ThreeBallsIntro
    }
}
