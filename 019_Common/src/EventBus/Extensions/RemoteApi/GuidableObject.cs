/*
 * Pairs a data value of any type with a string identifier, both set once in the constructor.
 */
namespace EventBus.Extensions.RemoteApi
{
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
