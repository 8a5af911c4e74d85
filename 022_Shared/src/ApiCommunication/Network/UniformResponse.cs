/*
 * Extends the shared UniformResponse with an ErrorMessage. Only the three-argument constructor
 * sets it, so a response built through any other constructor leaves it null.
 */
namespace ApiCommunication.Network
{
    public class UniformResponse<T> : BRITEVEX.Shared.API.Infra.UniformResponse<T>
    {
        public UniformResponse(long errorCode) : base(errorCode)
        {
        }

        public UniformResponse(T data, long errorCode) : base(data, errorCode)
        {
        }

        public UniformResponse(T data, long errorCode, string errorMessage) : base(data, errorCode)
        {
            ErrorMessage = errorMessage;
        }

        public UniformResponse(T data) : base(data)
        {
        }

        public string ErrorMessage { get; private set; }
    }
}
