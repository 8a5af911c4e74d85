/*
 * Mutable carrier of device identifier strings implementing IDeviceIdentification; it has no
 * logic, so every property stays null until a caller sets it.
 */
namespace SYDENOR.Common.Env
{
    using System;

    public class UpdateMobileUserInfoDto : IDeviceIdentification
    {
        public string Udid { get; set; }
        public string Guid { get; set; }
        public string IdForVendor { get; set; }
        public string IdForAdvertiser { get; set; }
        public string AndroidId { get; set; }
        public string Carrier { get; set; }
        public string MacAddress { get; set; }

        public string OUid { get; set; }
        public string IMEI { get; set; }
        public string SerialNumber { get; set; }

        /// <summary>
        /// These properties are stored separately from the similarly named ones above, and nothing
        /// here copies values between them.
        /// </summary>
        public string VendorId { get; set; }
        public string SupplierId { get; set; }
        public string IdVendor { get; set; }
        public string IdAdvertiser { get; set; }
        public string AdvertisingId { get; set; }
        public string PackageSpecificToken { get; set; }

    }
}
