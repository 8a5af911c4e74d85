namespace Facebook.Common.DTO
{
    public class DataWrapperDto<T>
    {
        public T data;
        public SummaryDto summary;
        public PagingDto paging;
    }

    public class SummaryDto
    {
        public int total_count;
    }

    public class PagingDto
    {
        public string next;
    }

    public class ErrorDto
    {
        public string message; // A message suitable for human display that explains the error.
        public string type; // The type of error returned.
        public int code; // The error code.
        public int error_subcode; // An error subcode for more error types and information.
    }

    public class ErrorWrapperDto
    {
        public ErrorDto error;
    }
}
