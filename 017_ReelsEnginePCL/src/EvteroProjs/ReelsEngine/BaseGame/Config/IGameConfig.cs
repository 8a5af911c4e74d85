/*
 * Groups one static config, one anticipation config and three spin configs behind read-only
 * properties.
 */
namespace ReelsEngine.BaseGame.Config
{
    public interface IGameConfig
    {
        IStaticConfig StaticConfig { get; }
        IAnticipationConfig AnticipationConfig { get; }
        ISpinConfig RegularSpinConfig { get; }
        ISpinConfig FreeSpinConfig { get; }
        ISpinConfig GiftSpinConfig { get; }
    }
}
