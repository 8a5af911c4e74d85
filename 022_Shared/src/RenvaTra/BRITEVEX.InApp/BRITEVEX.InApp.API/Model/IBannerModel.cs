/*
 * Banner contract that exposes whether a timer is enabled and its expiration date.
 */
using System;

namespace BRITEVEX.InApp.API.Model
{
    public interface IBannerModel
    {
        bool IsTimerEnabled { get; }

        DateTime ExpirationDate { get; }
    }
}
