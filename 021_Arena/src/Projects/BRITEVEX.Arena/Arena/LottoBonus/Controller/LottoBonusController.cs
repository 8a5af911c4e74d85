/*
 * Runs the lotto bonus in two stages. A free stage always runs first. A premium stage follows only
 * when the free result succeeds and the premium super ball feature is enabled, and it is seeded
 * with the free stage's multipliers and bonus value. Each child controller is removed once its
 * result arrives, and this controller completes with Unit.Nothing on every path.
 */
using SYDENOR.Common.Controllers.Infra;
using Autofac;
using BRITEVEX.Arena.Arena.LottoBonus.View;
using BRITEVEX.AutofacExtensions.Factories;
using Evtero;
using BRITEVEX.Gui.Elements.Canvases;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Arena.LottoBonus.Controller {
	public class LottoBonusController : ControllerWithResultBase {
		/// <summary>
		/// OnStart is the only place this is read, so it must be set before the controller starts.
		/// </summary>
		public bool IsRestoreBonus;

		private readonly IControllerFactory _controllerFactory;
        private readonly IFeatureProvider _featureProvider;

		public LottoBonusController(IControllerFactory controllerFactory, IFeatureProvider featureProvider) {
			_controllerFactory = controllerFactory;
            _featureProvider = featureProvider;
		}

		public override bool HasFastInitialization {
			get { return true; }
		}

		protected override void OnInitialize() {
		}

	    protected override async void OnStart() {
            var lottoFreeController = _controllerFactory.CreateEx<LottoBonusFreeController>()
                .Set(lbf => {
                    lbf.IsLottoPremiumEnabled = _featureProvider.IsSegmentIdEnabled(GameFeature.LottoBonusPremiumSuperBall);
                    lbf.IsRestoreBonus = IsRestoreBonus;
                })
                .WithContext(ViewContext)
                .WithCanvas(Canvas)
                .Build();
            AddController(lottoFreeController);

            var lottoFreeResult = await lottoFreeController.Result;
            // The feature flag is queried again rather than reused, so a false reading now skips
            // the premium stage.
            if (!lottoFreeResult.IsSuccess || !_featureProvider.IsSegmentIdEnabled(GameFeature.LottoBonusPremiumSuperBall)) {
                RemoveController(lottoFreeController);
                Complete(Unit.Nothing);
                return;
            }
            var lottoPremiumController = _controllerFactory.CreateEx<LottoBonusPremiumController>()
                .Set(lbp => {
                    lbp.LottoBonusFreeMultipliers = lottoFreeResult.Multipliers;
                    lbp.LottoBonusValue = lottoFreeResult.BonusValue;
                })
                .WithContext(ViewContext)
                .WithCanvas(Canvas)
                .Build();
            RemoveAndAdd(lottoFreeController, lottoPremiumController);

            // The premium result is awaited only to know when to finish, and its value is unused.
            await lottoPremiumController.Result;
            RemoveController(lottoPremiumController);
            Complete(Unit.Nothing);
	    }

		protected override void OnStop() {
		}

		protected override void OnDispose() {
		}
	}
}
