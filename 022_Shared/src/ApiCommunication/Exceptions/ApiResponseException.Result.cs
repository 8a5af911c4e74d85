/*
 * Adds a settable Result holding the raw response text.
 */
namespace ApiCommunication.Exceptions
{
    public partial class ApiResponseException
    {
        public string Result { get; set; }
    }
}
