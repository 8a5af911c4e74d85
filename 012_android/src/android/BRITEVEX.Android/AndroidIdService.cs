/*
 * Adds the Google advertising ID to the device identification that the base service fills in. The
 * base fields are filled first. The advertising ID info is then fetched, and its ID is copied only
 * when the user has not turned on limit-ad-tracking.
 */
using System.Threading.Tasks;
using Android.Content;
using BRITEVEX.Android.Common;
using BRITEVEX.Android.Common.Google;
using BRITEVEX.Shared.API.Model.Auth;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Android
{
    public class AndroidIdService : AndroidIdServiceBase
    {
        private readonly IGooglePlayServices _playServices;

        public AndroidIdService(Context context,
            IDeviceInfo deviceInfo,
            IGooglePlayServices playServices,
            AppSettings appSettings)
            : base(context, deviceInfo, appSettings)
        {
            _playServices = playServices;
        }
        
        #region Overrides of AndroidIdServiceBase

        public override async Task FillIdentificationAsync(IDeviceIdentification identification)
        {
            // The base fills the shared fields first, so the advertiser ID is applied on top of
            // what it set.
            await base.FillIdentificationAsync(identification);
            GoogleAdvertisingIdInfo info = await _playServices.GetAdvertisingIdInfo().ConfigureAwait(false);
            // With limit-ad-tracking on, IdForAdvertiser keeps whatever value it had before this
            // step.
            if (!info.IsLimitAdTrackingEnabled)
            {
                identification.IdForAdvertiser = info.Id;
            }
        }

        #endregion
    }
}
