/*
 * Provides an IIdService whose identifier comes from the injected device info. Filling an
 * identification sets only its Udid, and the footprint is built from that same value.
 */
namespace BRITEVEX.Arena.Init
{
    using System.Threading.Tasks;

    using Evtero.Ext;

    using BRITEVEX.Shared.API;
    using BRITEVEX.Shared.API.Model.Auth;
    using BRITEVEX.Shared.Common;

    internal class IdServiceMock : IIdService
    {
        #region Constructors and Destructors

        public IdServiceMock(IDeviceInfo deviceInfo)
        {
            this._deviceInfo = deviceInfo;
        }

        #endregion

        #region Public Methods and Operators

        public Task FillIdentificationAsync(IDeviceIdentification identification)
        {
            // Only Udid is assigned; any other members of the identification keep the values they
            // already had.
            identification.Udid = this.FakeUdid();

            return TaskUtils.CompletedTask;
        }

        public string CalculateFootprint()
        {
            // With a device identifier of abc this returns Udid=abc.
            return string.Format("Udid={0}", this.FakeUdid());
        }
        #endregion

        #region Methods

        private string FakeUdid()
        {
            return this._deviceInfo.DeviceUniqueIdentifier;
        }
        #endregion

        #region Fields

        private readonly IDeviceInfo _deviceInfo;

        #endregion
    }
}
