/*
 * Builds the club arena Benefits page inside the container passed in PageParameters, with a table
 * of club machines and a row of bonus benefit icons. OnInitialize creates the container view, and
 * OnStart fills the table, creates the icons and starts their animations. The icons appear in a
 * chain, because the container's ShowBonusIconsStartAnim and each icon's ShowNextIconStartAnim
 * both call ShowBonusBenefitsStartAnimation, which shows the next icon and reports the page as
 * shown after the last one. Clicking a machine starts a GameLaunchController for that game. OnStop
 * unhooks events and disposes the icons, and OnDispose removes the container.
 */
using System.Collections.Generic;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.ClubArena.UI;



using System.Linq;
namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
	using UIFactory = SYDENOR.Common.View.UIFactory;
	using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;
	public class SlotoClubBenefitsPageController : SlotoClubArenaBasePageController
	{
		/// <summary>
		/// Column width is the container width divided by this value, for example 730 / 3.65 = 200
		/// units per column.
		/// </summary>
		private const float ColumnCount = 3.65f;

		public delegate SlotoClubBenefitsPageController Factory(PageParameters parameters);
		
		private readonly IGamesProvider _gamesProvider;
		private readonly ISlotoClubModelRepositoryProvider _slotoClubModelRepositoryProvider;
		private readonly IGameIconViewModelBuilder _gameIconViewModelBuilder;
		private readonly IControllerFactory _controllerFactory;
		
		private readonly SlotoClubModelBuilder _slotoClubModelBuilder;
		
		private readonly ContainerNode _pageContainer;

		private List<SlotoClubBenefitModel> _benefitIconsModel;

		private SlotoClubBenefitsContainerView _benefitContainer;
		private List<SlotoClubBonusBenefitIconView> _bonusBenefitsIcons;
		private int _bonusBenefitsShowIndex;

		/// <summary>
		/// Icon order follows SlotoClubSettings.ClubArenaBonusBenefits; each type listed there must
		/// have an entry here or the indexer in InitBonusBenefitsIcons throws.
		/// </summary>
		private readonly Dictionary<SlotoClubBonusBenefitsType, System.Action> _benefitIconActions;

		public SlotoClubBenefitsPageController(PageParameters parameters, UIFactory uiFactory, IOverlayFactory overlayFactory, IGamesProvider gamesProvider, ISlotoClubModelRepositoryProvider slotoClubModelRepositoryProvider, IGameIconViewModelBuilder gameIconViewModelBuilder, IControllerFactory controllerFactory, SlotoClubModelBuilder slotoClubModelBuilder)
			: base(uiFactory, overlayFactory)
		{
			_gamesProvider = gamesProvider;
			_slotoClubModelRepositoryProvider = slotoClubModelRepositoryProvider;
			_gameIconViewModelBuilder = gameIconViewModelBuilder;
			_controllerFactory = controllerFactory;
			_slotoClubModelBuilder = slotoClubModelBuilder;

			_pageContainer = parameters.PageContainer;

			_benefitIconActions = new Dictionary<SlotoClubBonusBenefitsType, System.Action>{
				{SlotoClubBonusBenefitsType.DoubleXp, DoubleXpIconAction},
				{SlotoClubBonusBenefitsType.SpecialBonus, SpecialBonusAction},
				{SlotoClubBonusBenefitsType.CashBack, CashbackAction},
				{SlotoClubBonusBenefitsType.SlotoCards, SlotoCardsAction},
				{SlotoClubBonusBenefitsType.ExclusivePaymentPage, ExclusivePpAction},
			};
		}
		protected override void OnInitialize ()
		{
			_benefitContainer =  UIFactory.CreateAndInitialize<SlotoClubBenefitsContainerView>();
			
			_benefitContainer.ShowBonusIconsStartAnim += ShowBonusBenefitsStartAnimation;
			
			_pageContainer.AddChild(_benefitContainer);
		}

		protected override void OnStart()
		{
			// Recreated on each start because OnStop sets it to null.
			_bonusBenefitsIcons = new List<SlotoClubBonusBenefitIconView>();

			InitMachineBenefits();
			InitBonusBenefits();
		}

		#region Init Benefits

		private void InitMachineBenefits()
		{
			CreateAndAddScroll();
			_benefitContainer.PlayMachineBenefitsStartAnimation();
		}

		private void InitBonusBenefits()
		{
			// Icons are created first so the count given to the start animation matches the icons
			// added.
			InitBonusBenefitsIcons();

			foreach (var icon in _bonusBenefitsIcons)
			{
				var bonusContainer =  CreateBonusBenefitContainer(icon);
				_benefitContainer.BonusesContainer.AddLayoutElementAsChild(bonusContainer);
			}

			_benefitContainer.PlayBonusBenefitsStartAnimation(_bonusBenefitsIcons.Count);
		}

		private void InitBonusBenefitsIcons()
		{
			foreach (var iconType in SlotoClubSettings.ClubArenaBonusBenefits)
			{
				_benefitIconActions[iconType]();
			}
		}

		#region Bonus Benefits

		/// <summary>
		/// Each action adds an icon only if the provider reports that benefit available, so
		/// unavailable benefits are left out of the row.
		/// </summary>
		private void DoubleXpIconAction()
		{
			if (_slotoClubModelRepositoryProvider.IsDoubleXpBonusAvailable)
				CreateBonusBenefitIcon(SlotoClubBonusBenefitsType.DoubleXp);
		}

		private void SpecialBonusAction()
		{
			// The tooltip gets the special bonus percentage from the provider.
			if (_slotoClubModelRepositoryProvider.IsSpecialBonusBoostAvailable)
				CreateBonusBenefitIcon(SlotoClubBonusBenefitsType.SpecialBonus)
					.SetSpecialBonusHintTooltipText(_slotoClubModelRepositoryProvider.SlotoClubSpecialBonusPercentage);
		}

		private void CashbackAction()
		{
			if (_slotoClubModelRepositoryProvider.IsCashBackBonusAvailable)
				CreateBonusBenefitIcon(SlotoClubBonusBenefitsType.CashBack);
		}

		private void SlotoCardsAction()
		{
			if (_slotoClubModelRepositoryProvider.IsSlotoCardsBenefitAvailable)
				CreateBonusBenefitIcon(SlotoClubBonusBenefitsType.SlotoCards)
					.SetSlotoCardsBenefitTooltipText(_slotoClubModelRepositoryProvider.SlotoCardsBenefitCardsCount, _slotoClubModelRepositoryProvider.TotalDaysInClub);
		}

		private void ExclusivePpAction()
		{
			if (_slotoClubModelRepositoryProvider.IsPaymentPageBenefitAvailable)
				CreateBonusBenefitIcon(SlotoClubBonusBenefitsType.ExclusivePaymentPage);
		}

		#endregion

		private SlotoClubBonusIconContainerView CreateBonusBenefitContainer(AbstractNode icon)
		{
			var icnContainer = UIFactory.CreateAndInitialize<SlotoClubBonusIconContainerView>();
			icnContainer.AddContent(icon);
			return icnContainer;
		}

		private SlotoClubBonusBenefitIconView CreateBonusBenefitIcon(SlotoClubBonusBenefitsType type)
		{
			var icn = UIFactory.CreateAndInitialize<SlotoClubBonusBenefitIconView>();
			icn.SetBonusType(type);
			// Icons show as unlocked only for club members; non-members see them locked.
			icn.IsUnlock = _slotoClubModelRepositoryProvider.InClub;
			
			icn.ShowNextIconStartAnim += ShowBonusBenefitsStartAnimation;
			
			_bonusBenefitsIcons.Add(icn);
			return icn;
		}

		/// <summary>
		/// With 3 icons, calls one to three show icons 0, 1 and 2, and each later call reports the
		/// page via PageShown.
		/// </summary>
		private void ShowBonusBenefitsStartAnimation()
		{
			if (_bonusBenefitsShowIndex < _bonusBenefitsIcons.Count)
			{
				_bonusBenefitsIcons[_bonusBenefitsShowIndex].ShowStartAnimation();
				_bonusBenefitsShowIndex++;
			}
			else
			{
				PageShown(SlotoClubArenaPage.Benefits);
			}
		}
		
		private void CreateAndAddScroll()
		{
			var benefitModels = GetBenefitModels();
			
			// With no usable machines, no table is created.
			if (!benefitModels.Any()) { return; }
			
			var groupContainer = _benefitContainer.MachinesContainer;
	            
			var wrappedModel = new WrappedListModel<SlotoClubBenefitModel>(benefitModels, benefitModels.Length);

			var dataBind = new DataViewBindingEx();
			dataBind.Bind<SlotoClubBenefitModel, SlotoClubBenefitIconView>();
			dataBind.RegisterViewFactory(UIFactory.CreateAndInitialize<SlotoClubBenefitIconView>);
			
			// Creates 4 item views in advance.
			dataBind.PreCacheItem<SlotoClubBenefitIconView>(4);

			var table = ModelViewUtils.CreateTableNode(groupContainer.Game, dataBind, groupContainer.BoundingRect.Size(), 1f); 
			table.DefaultColumnWidth = (int)(groupContainer.BoundingRect.Width / ColumnCount);
			table.DefaultRowResizeMode = ResizeMode.AutoResize;
			// This later assignment, based on the outer container's width, is the column width the
			// table keeps.
			table.DefaultColumnWidth = (int)(_benefitContainer.BoundingRect.Width / ColumnCount);
			table.DataModel = wrappedModel;

			table.Initialize();
			groupContainer.AddChild(table);
		}
		
		private SlotoClubBenefitModel[] GetBenefitModels()
		{
			_benefitIconsModel = new List<SlotoClubBenefitModel>();
			
			// Each club machine id is resolved through the games repository and built into a model
			// with the current membership. Empty and coming-soon models are skipped, and the
			// models are kept in a field so OnStop can unsubscribe their click handlers.
			foreach (var gameId in _slotoClubModelRepositoryProvider.ClubMachines)
			{
				var game = _gamesProvider.GamesRepository.GetById(gameId);
				
				var benefitModel = _slotoClubModelBuilder.BuildSlotoClubBenefit(game, _slotoClubModelRepositoryProvider.InClub);
				
				if (benefitModel.IsEmpty || benefitModel.IsComingSoon) continue;
				
				benefitModel.ClickBenefitIcon += OnBenefitIconClick;

				_benefitIconsModel.Add(benefitModel);
			}
			
			return _benefitIconsModel.ToArray();
		}
		
		/// <summary>
		/// The id is a game id and is looked up again in the repository to build the launch view
		/// model.
		/// </summary>
		private void OnBenefitIconClick(int id)
		{
			var game = _gamesProvider.GamesRepository.GetById(id);
			
			this.CreateAndAddController<GameLaunchController, Unit>(_controllerFactory,
				                                                  OverlayFactory, controller =>
			                                                  {
				                                                  controller.Game = _gameIconViewModelBuilder.Build(game);
						                                          controller.LaunchSource = GameLaunchSource.SlotoClubArena;
			                                                  });
		}
		
		#endregion
		
		protected override void OnStop()
		{
			// Unhooks the click handlers added in GetBenefitModels before the models are dropped.
			foreach (var icon in _benefitIconsModel)
			{
				icon.ClickBenefitIcon -= OnBenefitIconClick;
			}

			_benefitIconsModel = null;

			foreach (var icon in _bonusBenefitsIcons)
			{
				// Unhooked before disposal so a disposed icon cannot advance the animation chain.
				icon.ShowNextIconStartAnim -= ShowBonusBenefitsStartAnimation;
				icon.Dispose();
			}

			_bonusBenefitsIcons = null;
		}
		
		protected override void OnDispose()
		{
			// Removes the container subscription made in OnInitialize, then detaches the container
			// from the page.
			_benefitContainer.ShowBonusIconsStartAnim -= ShowBonusBenefitsStartAnimation;
			
			_pageContainer.RemoveChild(_benefitContainer);
		}
	}
}
