namespace SYDENOR.Common.Dto
{
    /// <summary>
    /// Marks a data transfer object sent to or received from the game server.
    /// </summary>
    public interface IDto
    {
    }
}
