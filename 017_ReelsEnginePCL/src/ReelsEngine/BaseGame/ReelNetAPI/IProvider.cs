namespace ReelsEngine.BaseGame.ReelNetAPI
{
    /// <summary>Untyped base of IProvider&lt;Tin, Tout&gt;, so that providers of any types can share one map.</summary>
    public interface IProvider
    {
    }
}
