/*
 * Wire shapes for the different backends' replies, with fields named as in the JSON bodies.
 * Computed properties merge fields that different backends fill under alternative names.
 */
namespace SYDENOR.Common.Dal.Model
{
    public class SlotsServerResponseDto<T>
    {
        public T result;
        /// <summary>
        /// Falls back to data when result holds the default value, so {result: x} and {data: x}
        /// both yield x. For value types, a real default result is also replaced by data.
        /// </summary>
        public T Result => Equals(result, default(T)) ? data : result;

        public T data;
        public ServiceMessage service;
    }

    public class ClientApiServerResponseDto<T>
    {
        public T result;
        public long code;

        public long resultCode;


        /// <summary>
        /// Same precedence the communicators apply: resultCode 3 with code 9 gives 3.
        /// </summary>
        public long ErrorCode => resultCode != 0 ? resultCode : code;
    }

    public class CommonServerResponseDto<T>
    {
        public T data;
        public ServiceMessage service;
    }

    public class SlotsServerErrorResponseDto
    {
        public long? code;
        public ServiceMessage service;
    }

    public class ClientApiServerErrorResponseDto
    {
        public long code;
        public long resultCode;
    }

    public class CouponServerErrorResponseDto
    {
        public long? code;
        public string message;
    }

    public class CommonServerErrorResponseDto
    {
        public ServiceMessage service;
    }

    public class ServiceMessage
    {
        public static readonly ServiceMessage Empty = new ServiceMessage();

        /// <summary>
        /// Some backends respond with "code" insteaad of "errorCode"
        /// </summary>
        public long errorCode;
        public long code;


        public string error_desc;
        public string errorDescription;

        /// <summary>
        /// A nonzero errorCode wins. For example, errorCode 0 with code 12 gives 12.
        /// </summary>
        public long ErrorCode => errorCode == 0 ? code : errorCode;
        /// <summary>
        /// errorDescription wins unless it is null or empty, in which case error_desc is used.
        /// </summary>
        public string Error_desc => !string.IsNullOrEmpty(errorDescription) ? errorDescription : error_desc;
    }
}
