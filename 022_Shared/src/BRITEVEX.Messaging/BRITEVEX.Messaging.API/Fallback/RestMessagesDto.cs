namespace BRITEVEX.Messaging.Fallback
{
    /// <summary>
    /// The server's answer to the REST fallback's messages request (IRestMessagesApi.GetRestMessages), asked while the
    /// messaging channel is down. No file of the first commit reads its fields, so it carries none yet.
    /// </summary>
    public class RestMessagesDto
    {
    }
}
