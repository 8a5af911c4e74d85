/*
 * A field bag that the crash sender fills and posts as the form body of each crash upload.
 */
namespace SYDENOR.Common.Crashes
{
	public class HockeyAppRequest
    {
        public string raw;
        public string userID;
        public string contact;
        public string description;
        public string sdk;
        public string sdk_version;
    }
}
