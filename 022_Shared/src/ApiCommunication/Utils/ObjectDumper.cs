/*
 * Forwards object dumping unchanged to the common utility's Dump method.
 */
namespace ApiCommunication.Utils
{
    public static class ObjectDumper
    {
        public static string Dump(object request)
        {
            return SYDENOR.Common.Utils.ObjectDumper.Dump(request);
        }
    }
}
