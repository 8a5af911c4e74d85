/*
 * Declares the TRS service: initialization and maintenance events; enabled, initialized and
 * maintenance flags; a synchronous Initialize taking a client flag and URL; an asynchronous popup
 * and data retrieval; a points lookup by price with a default value; and three percentage tables
 * keyed by LoyaltyStatus.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Trs.API.Model.Loyalty;
using SYDENOR.Common.UI;

namespace BRITEVEX.Trs.API.Contracts.Service
{
    public interface ITrsService
    {
		event System.Action OneRewardInitialized;
	    event System.Action OneRewardMaintenanceStatusChanged;
        bool Enabled { get; }
        bool Initialized { get; }
        bool IsMaintenance { get; }
        void ClosePopup();
		void Initialize(bool isOneClient, string oneRewardUrl);
		Task ShowPopup(IViewContext viewContext, string deeplink);
        void UpdateLoyaltyStatus();
	    Task RetrieveOneRewardData();
		long GetStatusPointsByPrice(double price, long defaultPoints);

	    Dictionary<LoyaltyStatus, double> MegaBonusTrsPercents { get; }
	    Dictionary<LoyaltyStatus, double> LottoBonusFreeTrsPercents { get; }
	    Dictionary<LoyaltyStatus, double> LottoBonusPremiumTrsPercents { get; }
    }
}
