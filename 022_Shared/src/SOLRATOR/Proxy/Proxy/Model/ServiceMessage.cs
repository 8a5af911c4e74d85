/*
 * Service status block with error and code numbers and a text description of the error.
 */
namespace BRITEVEX.Shared.API.Model
{

public class ServiceMessage {

    public long errorCode;
    public long code;
    public string error_desc;
}
}
