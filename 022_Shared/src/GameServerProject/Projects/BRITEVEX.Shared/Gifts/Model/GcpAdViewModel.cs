/*
 * View model for a rewarded-video ad offer. It wraps an AdModel with title and message text,
 * forwards the ad's show and cooldown flags, and raises ModelUpdated whenever Update swaps in a
 * new ad.
 */
using System;
using SYDENOR.Common.Utils;
using BRITEVEX.RewardedVideos.API.Model;

namespace BRITEVEX.Shared.Gifts.Model
{
    public class GcpAdViewModel : IUiTimerUpdaterDataProvider
    {
        public AdModel AdModel { get; private set; }

        public readonly string Title;
        public readonly string Message;

        /// <summary>
        /// No-op defaults let callers invoke these actions without null checks.
        /// </summary>
        public Action ShowVideoClicked = () => { };
        public Action ModelUpdated = () => { };

        public GcpAdViewModel()
        {
            AdModel = AdModel.Empty;
        }

        public GcpAdViewModel(AdModel adModel, string title, string message)
        {
            AdModel = adModel;
            Title = title;
            Message = message;
        }

        public void Update(AdModel model)
        {
            AdModel = model;
            ModelUpdated();
        }

        public bool IsEmpty => AdModel == AdModel.Empty;
        public bool CanBeShown => AdModel.CanBeShown;
        public bool IsCooldown => AdModel.IsCooldown;

        /// <summary>
        /// Negative once ActivationDate has passed, since it is measured against the current UTC
        /// time.
        /// </summary>
        public TimeSpan GetRemainingTime => AdModel.ActivationDate - DateTime.UtcNow;
    }
}
