/*
 * Generic response envelope that carries a typed result together with two numeric status codes.
 */
namespace BRITEVEX.Shared.API.Model
{
public class ClientApiServerResponseDto<T>
{

    public T result;

    public long code;

    public long resultCode;

}


}
