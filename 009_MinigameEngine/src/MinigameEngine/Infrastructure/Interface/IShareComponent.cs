namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>The round's "share my win" check box.</summary>
    public interface IShareComponent : IRoundComponent
    {
        bool IsShare { get; }
    }
}
