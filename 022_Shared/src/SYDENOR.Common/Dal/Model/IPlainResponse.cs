namespace SYDENOR.Common.Dal.Model
{
    /// <summary>A server answer that is the result itself, with the service message inside it (the communicators unwrap it).</summary>
    public interface IPlainResponse
    {
        ServiceMessage ServiceMessage { get; }
    }
}
