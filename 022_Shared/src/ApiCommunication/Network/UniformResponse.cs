namespace ApiCommunication.Network
{
    public class UniformResponse<T>
    {
        public UniformResponse(long errorCode)
        {
            ErrorCode = errorCode;
            IsSuccessful = false;
        }

        public UniformResponse(T data, long errorCode)
        {
            Data = data;
            ErrorCode = errorCode;
            IsSuccessful = false;
        }

        public UniformResponse(T data)
        {
            Data = data;
            IsSuccessful = true;
        }

        public T Data { get; private set; }

        public bool IsSuccessful { get; private set; }

        public long ErrorCode { get; private set; }
    }
}
