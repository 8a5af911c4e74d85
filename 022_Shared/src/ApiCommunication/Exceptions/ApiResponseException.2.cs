namespace ApiCommunication.Exceptions
{
    public partial class ApiResponseException
    {
        /// <summary>The server's answer as it came (the error's JSON body: the blocked-request answer's service data, ...).</summary>
        public string Result { get; set; }
    }
}
