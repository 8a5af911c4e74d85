/*
 * Non-generic provider interface that declares no members.
 */
namespace ReelsEngine.BaseGame.ReelNetAPI
{
    public interface IProvider
    {
    }
}
