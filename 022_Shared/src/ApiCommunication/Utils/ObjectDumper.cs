namespace ApiCommunication.Utils
{
    // The api layer's name for the object dumper the logs write requests and answers with
    // (the same dump as SYDENOR.Common.Utils.ObjectDumper).
    public static class ObjectDumper
    {
        public static string Dump(object request)
        {
            return SYDENOR.Common.Utils.ObjectDumper.Dump(request);
        }
    }
}
