/*
 * Marker interface for requests; it declares no members.
 */
namespace ReelsEngine.BaseGame.ReelNetAPI
{
    public interface ICommonRequest
    {
    }
}
