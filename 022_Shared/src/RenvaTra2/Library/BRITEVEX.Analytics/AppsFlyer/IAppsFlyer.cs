/*
 * Attribution SDK wrapper built on AppsFlyer: exposes the install id, SDK version, first-launch
 * flag, referrer id and conversion data as string pairs, and sets a OneLink id and domain.
 * Initialize is asynchronous, and invite links are built asynchronously from custom key/value data
 * in anonymous or user form. Events pass the wrapper itself to handlers on referral or data
 * conversion success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Analytics.AppsFlyer
{
    public interface IAppsFlyer
    {
        string AppsFlyerId { get; }
        string AppsFlyerSdk { get; }
        bool IsFirstTimeLaunched { get; }
        string ReferrerCustomerId { get; }
        IDictionary<string, string> ConversionData { get; }
        void SetOneLinkId(string oneLinkId, string oneLinkDomain);

        Task Initialize();

        Task<string> GenerateAnonymUserInviteLink(IDictionary<string, string> customData);
        Task<string> GenerateUserInviteLink(IDictionary<string, string> customData);

        event Action<IAppsFlyer> OnReferralConversionSuccess;
        event Action<IAppsFlyer> OnDataConversionSuccess;
    }
}
