/*
 * Slots response envelope that pairs a typed result with a service status block.
 */
namespace BRITEVEX.Shared.API.Model
{
public class SlotsServerResponseDto<T>
{
    public T result;

    public ServiceMessage service;

}


}
