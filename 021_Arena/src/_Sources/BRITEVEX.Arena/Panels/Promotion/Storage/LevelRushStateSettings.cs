/*
 * Holds the current Level Rush promotion model together with an absolute expiry time. The
 * promotion counts as enabled through a segment feature check, and as active only while a model is
 * set, it has not expired and the user is still below its finish level.
 */
using System;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.LevelRush.API.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Promotion.Storage
{
	public class LevelRushStateSettings
	{
		private readonly IFeatureProvider _featureProvider;
		private readonly IUserInfoProvider _userInfoProvider;

		public LevelRushStateSettings(IFeatureProvider featureProvider, IUserInfoProvider userInfoProvider)
		{
			_featureProvider = featureProvider;
			_userInfoProvider = userInfoProvider;
		}

		public LevelRushModel Model { get; private set; }
		public DateTime EndTime { get; private set; }

		public bool IsEnabled
		{
			get
			{
				return _featureProvider.IsSegmentIdEnabled(GameFeature.PromoLevelRush);
			}
		}

		public bool IsActive
		{
			get
			{
				// All three conditions must hold. The expiry check is inclusive, so the promotion
				// is still active at exactly EndTime.
				return Model != null && EndTime >= DateTime.UtcNow && _userInfoProvider.UserLevel < Model.Levels.FinishLevel;
			}
		}

		public void SetModel(LevelRushModel model)
		{
			Model = model;
			// EndTime is fixed when the model is set, relative to the current UTC time. For
			// example, ExpirationSec of 3600 gives an expiry one hour after this call. The model
			// must not be null, because ExpirationSec is read from it.
			EndTime = DateTime.UtcNow + TimeSpan.FromSeconds(model.ExpirationSec);
		}

		public void ClearModel()
		{
			// EndTime is left as it is. IsActive is still false, because it requires a model.
			Model = null;
		}
	}
}
