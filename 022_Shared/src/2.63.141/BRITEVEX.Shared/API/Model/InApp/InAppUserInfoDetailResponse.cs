/*
 * Response shape for the user-details update, plus the static mapping from its result codes to the
 * ResponseResult enum that InAppUserDetailsApi returns.
 */
using SYDENOR.Common.Dal.Model;

namespace BRITEVEX.Shared.API.Model.InApp
{
    public class InAppUserInfoDetailResponse : IPlainResponse
    {
        public const long Sucessfull = 0;
        public const long EmailWrong = -90;

        public SYDENOR.Common.Dal.Model.ServiceMessage service;
        public object result;

        /// <summary>
        /// Only 0 and -90 are mapped; any other code, for example -1, falls through to None.
        /// UserPhoneWrong is never produced by this method.
        /// </summary>
        public static ResponseResult GetResponseResult(long responseCode)
        {
            switch (responseCode)
            {
                case InAppUserInfoDetailResponse.EmailWrong:
                    return ResponseResult.UserEmailWrong;

                case InAppUserInfoDetailResponse.Sucessfull:
                    return ResponseResult.UserDetailsValid;
            }

            return ResponseResult.None;
        }

        public SYDENOR.Common.Dal.Model.ServiceMessage ServiceMessage => service;

        public enum ResponseResult
        {
            None,
            UserDetailsValid,
            UserEmailWrong,
            UserPhoneWrong
        }
    }
}
