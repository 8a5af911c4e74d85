namespace EventBus.Extensions.RemoteApi
{
    /// <summary>A command's result with the id of the call it answers.</summary>
    public class GuidableObject<T>
    {
        public GuidableObject(T data, string id)
        {
            Data = data;
            Id = id;
        }

        public T Data { get; }
        public string Id { get; }
    }
}
