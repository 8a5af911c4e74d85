#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Common;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Common;
using PaymentPageTemplate.API.Controller.Benefits.Events;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using PaymentPageTemplate.DynamicAssets;
using PaymentPageTemplate.DynamicAssets.DynamicIcons;
using PaymentPageTemplate.View.Benefits.Customizer;
using SYDENOR.Common.Model;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.View;
using BRITEVEX.Shared.API.Model.Gifts;
using XLog;
using TextAlign = SYDENOR.Common.UI.Controls.V3.TextAlign;

#endregion

namespace PaymentPageTemplate.View.Benefits {
    [SceneResource(
        "PaymentPageTemplate/sceneBenefitItem.object",
        ScreenConstructor.SharedCM,
        ContentSystem.Scenes.SceneVersion.Version3)]
    public class PaymentPageTemplateBenefitsHolderView : UIControlV3, IPaymentPageTemplateBenefitsHolderView
    {
        #region Consts

        public const string GiftCard1 = "ShowCard1";
        public const string GiftCard2 = "ShowCard2";
        public const string GiftCard3 = "ShowCard3";
        public const string GiftCard4 = "ShowCard4";
        public const string GiftCard5 = "ShowCard5";
        public const string GiftCard6 = "ShowCard6";
        public const string GiftCardMgap = "ShowCardMGAP";
        private const string EmptyIconState = "ContainerIcons";

        private const int MinBenefitsInOneHolder = 1;
        private const int MaxBenefitsInOneHolder = 3;

        #endregion

        #region Log

        private static readonly Logger Log = LogManager.Default.GetLogger(@"PaymentPageTemplateBenefitsHolderView");

        #endregion

        #region Fields

        private readonly Dictionary<SkuId, IPaymentPageTemplateBenefitCustomizer> _benefitsCustomizers;
        private readonly Dictionary<int, string> _giftCardStatesMap;
        private readonly DynamicAssetsRepository _assetsRepository;
        private readonly WebImageLoader _loader;
        private readonly IUIFactory _uiFactory;

        private PaymentPageTemplateBenefitText _benefit0TemplateText;
        private PaymentPageTemplateBenefitText _benefit1TemplateText;

        private ControlNode[] _iconNodes;
        private BitmapTextNode[] _benefitAmountsTexts;
        private BitmapTextNode[][] _benefitTextLines;
        private AbstractNode[] _allContent;

        #endregion

        public PaymentPageTemplateBenefitsHolderView(ContainerNode rootNode, IHierarchicContentManager contentManager, 
            DynamicAssetsRepository assetsRepository, WebImageLoader loader, IUIFactory uiFactory) : base(rootNode, contentManager) {
            _assetsRepository = assetsRepository;
            _loader = loader;
            _uiFactory = uiFactory;
            _benefitsCustomizers = new Dictionary<SkuId, IPaymentPageTemplateBenefitCustomizer> {
                {SkuId.SlotoCards, new PaymentPageTemplateBenefitSlotoCardsCustomizer(this)},
                {SkuId.ShinyCard, new PaymentPageTemplateBenefitShinyCardsCustomizer(this)},
                {SkuId.SlotoClubPoints, new PaymentPageTemplateBenefitSlotoClubPointsCustomizer(this)},
                {SkuId.SnakesDiceRoll, new PaymentPageTemplateBenefitSnakesDiceRollCustomizer(this)},
                {SkuId.TrsPoints, new PaymentPageTemplateBenefitTrsPointsCustomizer(this)},
                {SkuId.TwoHrPower, new PaymentPageTemplateBenefitTwoHrPowerCustomizer(this)},
                {SkuId.CollectAll, new PaymentPageTemplateBenefitCollectAllCustomizer(this)},
                {SkuId.GiftCard, new PaymentPageTemplateBenefitGiftCardCustomizer(this)},
                {SkuId.ExtraPicks, new PaymentPageTemplateBenefitExtraPicksCustomizer(this)},
                {SkuId.StampIt, new PaymentPageTemplateBenefitStampCustomizer(this)},
                {SkuId.Leprechaun, new PaymentPageTemplateBenefitLeprechaunCustomizer(this)},
                {SkuId.DoorsExtraTickets, new PaymentPageTemplateBenefitDoorsTicketsCustomizer(this)},
                {SkuId.Hints, new PaymentPageTemplateHiddenObjectHintsBenefitCustomizer(this)},
                {SkuId.HiddenObjectTimeBooster, new PaymentPageTemplateHiddenObjectTimeBoostersBenefitCustomizer(this)},
                {SkuId.SlotoBucks, new PaymentPageTemplateSlotoBucksBenefitCustomizer(this)}
            };
            _giftCardStatesMap = new Dictionary<int, string> {
                {CouponKind.GiftAfterPurchaseOption1.Id, GiftCard1},
                {CouponKind.GiftAfterPurchaseOption2.Id, GiftCard2},
                {CouponKind.GiftAfterPurchaseOption3.Id, GiftCard3},
                {CouponKind.GiftAfterPurchaseOption4.Id, GiftCard4},
                {CouponKind.GiftAfterPurchaseOption5.Id, GiftCard5},
                {CouponKind.GiftAfterPurchaseOption6.Id, GiftCard6},
                {CouponKind.GifrCardMGAP.Id, GiftCardMgap}
            };
        }

        #region IPaymentPageTemplateBenefitsHolderView

        public AbstractNode Node => this;

        public void WithSlotoClubSeparator() {
            Rectangles_SlotoRectangle();
        }

        /// <summary>
        /// Добавить текстовые компоненты в плейсхолдеры существующих компонентов
        /// </summary>
        protected override void OnInitialize() {
            base.OnInitialize();

            _benefit0TemplateText = _uiFactory.CreateAndInitialize<PaymentPageTemplateBenefitText>();
            _benefit1TemplateText = _uiFactory.CreateAndInitialize<PaymentPageTemplateBenefitText>();
            _benefit0BenefitTextPlace.AddChild(_benefit0TemplateText);
            _benefit1BenefitTextPlace.AddChild(_benefit1TemplateText);
            
            _iconNodes = new[] {_benefit0BenefitsContainer, _benefit1BenefitsContainer};
            _benefitAmountsTexts = new [] {_benefit0PointsAmount, _benefit1PointsAmount};
            _benefitTextLines = new[] {
                new[] {
                    _benefit0TemplateText.GetLine0(),
                    _benefit0TemplateText.GetLine1(),
                    _benefit0TemplateText.GetLine2()
                },
                new[] {
                    _benefit1TemplateText.GetLine0(),
                    _benefit1TemplateText.GetLine1(),
                    _benefit1TemplateText.GetLine2()
                }
            };
            _allContent = _benefitAmountsTexts.Cast<AbstractNode>().Concat(_benefitTextLines[0])
                .Concat(_benefitTextLines[1]).Concat(_iconNodes).ToArray();
        }

        /// <summary>
        /// Скрыть все компоненты до инициализации 
        /// </summary>
        public void Reset() {
            foreach (var content in _allContent) {
                content.Hidden = true;
            }
        }

        public void SetBenefits(PaymentPageTemplateBenefitModel[] benefits, PaymentPageTemplateBenefitViewType viewType = PaymentPageTemplateBenefitViewType.Undefined) {
            if (benefits == null || benefits.Length < MinBenefitsInOneHolder || benefits.Length > MaxBenefitsInOneHolder) {
                Log.Error($@"Benefit amount {benefits?.Length} is not supported");
                return;
            }

            SetBenefitsAmount(benefits.Length);

            for (var i = 0; i < benefits.Length; i++) {
                var vType = viewType == PaymentPageTemplateBenefitViewType.Undefined
                    ? (PaymentPageTemplateBenefitViewType)benefits.Length
                    : viewType;
                SetIconAndInfoByBenefit(benefits[i], i, vType);
            }
        }

        /// <summary>
        /// Устанавливает иконку из стейтов компонента
        /// </summary>
        /// <param name="positionId"> Идентификатор компонента</param>
        /// <param name="iconType"> Тип иконки из модели </param>
        public IPaymentPageTemplateBenefitsHolderView SetIcon(int positionId, PaymentPageTemplateBenefitIconType iconType) {
            string stateName;
            WebImageNode dynamicIcon;
            var isDynamicIcon = TryGetDynamicIcon(iconType, out stateName, out dynamicIcon);
            if (!isDynamicIcon) {
                IconsStatesMap.TryGetValue(iconType, out stateName);   
            }
            if (stateName == null) {
                Log.Error($"Benefit type {iconType} is not supported as benefit.");
                return this;
            } 

            var container = positionId == 0 ? _benefit0BenefitsContainer : _benefit1BenefitsContainer;
            if (isDynamicIcon) {
                SetDynamicIcon(positionId, dynamicIcon);
            }
            container.StateMachine.SendEvent(new ParamEvent<string>(stateName));
            
            if (positionId < 0 || positionId >= _iconNodes.Length) {
                Log.Error($"The position ID {positionId} for benefit icon OUT OF RANGE.");
                return this;
            }
            _iconNodes[positionId].Hidden = false;
            return this;
        }

        /// <summary>
        /// Устанавливает иконку гифт карты из стейтов компонента
        /// </summary>
        /// <param name="positionId"> Идентификатор компонента</param>
        /// <param name="giftCardId"> Идентификатор типа гифт карты из CouponKind</param>
        public IPaymentPageTemplateBenefitsHolderView SetGiftCardIcon(int positionId, int giftCardId) {
            SetIcon(positionId, PaymentPageTemplateBenefitIconType.GiftCard);
            
            var container = positionId == 0 ? _benefit0BenefitsContainergiftContainer : _benefit1BenefitsContainergiftContainer;
            _giftCardStatesMap.TryGetValue(giftCardId, out var stateName);
            
            if (stateName == null) {
                Log.Error($"The Gift Card coupon kind with ID {giftCardId} is not supported as icon state in Payment Page Facelift benefit");
                return this;
            } 
            container.StateMachine.SendEvent(new ParamEvent<string>(stateName));
            return this;
        }

        /// <summary>
        /// Устанавливает текст по его лайну из моделей награды(одна награда - одна модель)
        /// </summary>
        /// <param name="positionId"> Идентификатор компонента</param>
        /// <param name="lineId"> Идентификатор лайна(первый, второй или третий текстовый компонент)</param>
        /// <param name="text"> Текст </param>
        public IPaymentPageTemplateBenefitsHolderView SetText(int positionId,
            PaymentPageTemplateBenefitTextLineId lineId, string text) {
            if (positionId < 0 || positionId >= _benefitTextLines.Length) {
                Log.Error($"The position ID {positionId} of benefit text node OUT OF RANGE.");
                return this;
            }

            var line = _benefitTextLines[positionId][(int) lineId];
            if (line != null) {
                line.TextLineRenderer.Text = text;
                line.Hidden = false;
            }
            return this;
        }

        /// <summary>
        /// Устанавливает текст для количества добавленных бонусов по конкретному позиционадже
        /// </summary>
        /// <param name="positionId"> Идентификатор компонента</param>
        /// <param name="amount"> Строка для отображения количества бонусов в игре(trs points)</param>
        public IPaymentPageTemplateBenefitsHolderView SetAmount(int positionId, string amount) {
            if (positionId < 0 || positionId >= _benefitAmountsTexts.Length) {
                Log.Error($"The position ID {positionId} for benefit amount text OUT OF RANGE.");
                return this;
            }
            
            var amountNode = _benefitAmountsTexts[positionId];
            amountNode.TextLineRenderer.Text = amount;
            amountNode.Hidden = false;
            return this;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Устанавливает количество комфортных ячеек с наградой
        /// </summary>
        /// <param name="amount">Количество комфортных ячеек с наградой</param>
        private void SetBenefitsAmount(int amount) {
            switch (amount) {
                case 1:
                    BenefitItem_OneBenefit();
                    break;
                case 2:
                    BenefitItem_TwoBenefits();
                    break;
                default:
                    Log.Error($@"Benefits amount {amount} doesn`t supported by holder.");
                    break;
            }
            Reset();
        }

        private void SetIconAndInfoByBenefit(PaymentPageTemplateBenefitModel benefitItem, int positionId,
            PaymentPageTemplateBenefitViewType viewType) {
            IPaymentPageTemplateBenefitCustomizer customizer;
            if (_benefitsCustomizers.TryGetValue(benefitItem.SkuId, out customizer)) {
                customizer.Customize(benefitItem, _benefit0TemplateText, viewType, positionId);
            }
        }

        /// <summary>
        /// Попробовать достать иконку(набор стейтов общего компонента), иначе вернуть false
        /// </summary>
        /// <param name="iconType">Тип иконки из модели</param>
        /// <param name="stateName">Название стейта компонента</param>
        /// <returns> Найдена ли иконка по типу или же нет</returns>
        private bool TryGetDynamicIcon(PaymentPageTemplateBenefitIconType iconType, out string stateName, out WebImageNode dynamicIcon) {
            stateName = null;
            dynamicIcon = null;

            var result = DynamicIconsName.DefaultDynamicIconsMap.TryGetValue(iconType, out var iconName);
            if (result) {
                var url = _assetsRepository.GetAsset<string>(iconName);
                if (string.IsNullOrEmpty(url)) {
                    return false;
                }
                dynamicIcon = new WebImageNode(Game, _loader) {
                    Url = url
                };
                stateName = EmptyIconState;
                return true;
            }
            return false;
        }

        private void SetDynamicIcon(int positionId, WebImageNode dynamicIcon) {
            var container = positionId == 0 ? _benefit0BenefitsContainerplaceIconsContainer : _benefit1BenefitsContainerplaceIconsContainer;
            dynamicIcon.Id = "dynamic_icon_" + Guid.NewGuid();
            foreach (var node in container.Children.Where(p => p.Id.Contains("dynamic_icon")).ToList()) {
                container.RemoveChild(node);
            }
            container.AddChild(dynamicIcon);
        }

        #endregion
        #region StateMachine Senders

        /// <summary>
        /// Set new state to node. New state = oneBenefit
        /// </summary>
        public void BenefitItem_OneBenefit() => _benefitItem.PostStateMachineEvent(@"oneBenefit");

        /// <summary>
        /// Set new state to node. New state = twoBenefits
        /// </summary>
        public void BenefitItem_TwoBenefits() => _benefitItem.PostStateMachineEvent(@"twoBenefits");

        /// <summary>
        /// Set new state to node. New state = SlotoCards
        /// </summary>
        public void Benefit0BenefitsContainer_SlotoCards() => _benefit0BenefitsContainer.PostStateMachineEvent(@"SlotoCards");

        /// <summary>
        /// Set new state to node. New state = SnakesDiceRoll
        /// </summary>
        public void Benefit0BenefitsContainer_SnakesDiceRoll() => _benefit0BenefitsContainer.PostStateMachineEvent(@"SnakesDiceRoll");

        /// <summary>
        /// Set new state to node. New state = RaffleTickets
        /// </summary>
        public void Benefit0BenefitsContainer_RaffleTickets() => _benefit0BenefitsContainer.PostStateMachineEvent(@"RaffleTickets");

        /// <summary>
        /// Set new state to node. New state = RaffleTicketsGold
        /// </summary>
        public void Benefit0BenefitsContainer_RaffleTicketsGold() => _benefit0BenefitsContainer.PostStateMachineEvent(@"RaffleTicketsGold");

        /// <summary>
        /// Set new state to node. New state = TrsPoints
        /// </summary>
        public void Benefit0BenefitsContainer_TrsPoints() => _benefit0BenefitsContainer.PostStateMachineEvent(@"TrsPoints");

        /// <summary>
        /// Set new state to node. New state = SlotoClubPoints
        /// </summary>
        public void Benefit0BenefitsContainer_SlotoClubPoints() => _benefit0BenefitsContainer.PostStateMachineEvent(@"SlotoClubPoints");

        /// <summary>
        /// Set new state to node. New state = GiftCards
        /// </summary>
        public void Benefit0BenefitsContainer_GiftCards() => _benefit0BenefitsContainer.PostStateMachineEvent(@"GiftCards");

        /// <summary>
        /// Set new state to node. New state = TwoHrPower
        /// </summary>
        public void Benefit0BenefitsContainer_TwoHrPower() => _benefit0BenefitsContainer.PostStateMachineEvent(@"TwoHrPower");

        /// <summary>
        /// Set new state to node. New state = CollectAll
        /// </summary>
        public void Benefit0BenefitsContainer_CollectAll() => _benefit0BenefitsContainer.PostStateMachineEvent(@"CollectAll");

        /// <summary>
        /// Set new state to node. New state = ExtraPicks
        /// </summary>
        public void Benefit0BenefitsContainer_ExtraPicks() => _benefit0BenefitsContainer.PostStateMachineEvent(@"ExtraPicks");
        
        /// <summary>
        /// Set new state to node. New state = ContainerIcons
        /// </summary>
        public void Benefit0BenefitsContainer_ContainerIcons() => _benefit0BenefitsContainer.PostStateMachineEvent(EmptyIconState);

        /// <summary>
        /// Set new state to node. New state = StampIt
        /// </summary>
        public void Benefit0BenefitsContainer_StampIt() => _benefit0BenefitsContainer.PostStateMachineEvent(@"StampIt");

        /// <summary>
        /// Set new state to node. New state = StampItGolden
        /// </summary>
        public void Benefit0BenefitsContainer_StampItGolden() => _benefit0BenefitsContainer.PostStateMachineEvent(@"StampItGolden");
        
        /// <summary>
        /// Set new state to node. New state = HeroPack
        /// </summary>
        public void Benefit0BenefitsContainer_HeroPack() => _benefit0BenefitsContainer.PostStateMachineEvent(@"HeroPack");

        /// <summary>
        /// Set new state to node. New state = SlotoTales
        /// </summary>
        public void Benefit0BenefitsContainer_SlotoTales() => _benefit0BenefitsContainer.PostStateMachineEvent(@"SlotoTales");

        /// <summary>
        /// Set new state to node. New state = leprechaun
        /// </summary>
        public void Benefit0BenefitsContainer_Leprechaun() => _benefit0BenefitsContainer.PostStateMachineEvent(@"leprechaun");

        /// <summary>
        /// Set new state to node. New state = doorsTickets
        /// </summary>
        public void Benefit0BenefitsContainer_DoorsTickets() => _benefit0BenefitsContainer.PostStateMachineEvent(@"doorsTickets");

        /// <summary>
        /// Set new state to node. New state = HiddenObjectHints
        /// </summary>
        public void Benefit0BenefitsContainer_HiddenObjectHints() => _benefit0BenefitsContainer.PostStateMachineEvent(@"HiddenObjectHints");

        /// <summary>
        /// Set new state to node. New state = HiddenObjectTimeBoosters
        /// </summary>
        public void Benefit0BenefitsContainer_HiddenObjectTimeBoosters() => _benefit0BenefitsContainer.PostStateMachineEvent(@"HiddenObjectTimeBoosters");

        /// <summary>
        /// Set new state to node. New state = XHunt
        /// </summary>
        public void Benefit0BenefitsContainer_XHunt() => _benefit0BenefitsContainer.PostStateMachineEvent(@"XHunt");

        public void Benefit0BenefitsContainer_SlotoBucks() => _benefit0BenefitsContainer.PostStateMachineEvent(@"SlotoBucks");

        /// <summary>
        /// Set new state to node. New state = ShinyCards
        /// </summary>
        public void Benefit0BenefitsContainer_ShinyCards() => _benefit0BenefitsContainer.PostStateMachineEvent(@"ShinyCards");

        /// <summary>
        /// Set new state to node. New state = Fallback
        /// </summary>
        public void Benefit0BenefitsContainertrsContainer_Fallback() => _benefit0BenefitsContainertrsContainer.PostStateMachineEvent(@"Fallback");

        /// <summary>
        /// Set new state to node. New state = Bronze
        /// </summary>
        public void Benefit0BenefitsContainertrsContainer_Bronze() => _benefit0BenefitsContainertrsContainer.PostStateMachineEvent(@"Bronze");

        /// <summary>
        /// Set new state to node. New state = Silver
        /// </summary>
        public void Benefit0BenefitsContainertrsContainer_Silver() => _benefit0BenefitsContainertrsContainer.PostStateMachineEvent(@"Silver");

        /// <summary>
        /// Set new state to node. New state = Gold
        /// </summary>
        public void Benefit0BenefitsContainertrsContainer_Gold() => _benefit0BenefitsContainertrsContainer.PostStateMachineEvent(@"Gold");

        /// <summary>
        /// Set new state to node. New state = Platinum
        /// </summary>
        public void Benefit0BenefitsContainertrsContainer_Platinum() => _benefit0BenefitsContainertrsContainer.PostStateMachineEvent(@"Platinum");

        /// <summary>
        /// Set new state to node. New state = Diamond
        /// </summary>
        public void Benefit0BenefitsContainertrsContainer_Diamond() => _benefit0BenefitsContainertrsContainer.PostStateMachineEvent(@"Diamond");

        /// <summary>
        /// Set new state to node. New state = Royal Diamond
        /// </summary>
        public void Benefit0BenefitsContainertrsContainer_RoyalDiamond() => _benefit0BenefitsContainertrsContainer.PostStateMachineEvent(@"Royal Diamond");

        /// <summary>
        /// Set new state to node. New state = Black Diamond
        /// </summary>
        public void Benefit0BenefitsContainertrsContainer_BlackDiamond() => _benefit0BenefitsContainertrsContainer.PostStateMachineEvent(@"Black Diamond");

        /// <summary>
        /// Set new state to node. New state = ShowCard1
        /// </summary>
        public void Benefit0BenefitsContainergiftContainer_ShowCard1() => _benefit0BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard1");

        /// <summary>
        /// Set new state to node. New state = ShowCard2
        /// </summary>
        public void Benefit0BenefitsContainergiftContainer_ShowCard2() => _benefit0BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard2");

        /// <summary>
        /// Set new state to node. New state = ShowCard3
        /// </summary>
        public void Benefit0BenefitsContainergiftContainer_ShowCard3() => _benefit0BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard3");

        /// <summary>
        /// Set new state to node. New state = ShowCard4
        /// </summary>
        public void Benefit0BenefitsContainergiftContainer_ShowCard4() => _benefit0BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard4");

        /// <summary>
        /// Set new state to node. New state = ShowCard5
        /// </summary>
        public void Benefit0BenefitsContainergiftContainer_ShowCard5() => _benefit0BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard5");

        /// <summary>
        /// Set new state to node. New state = ShowCard6
        /// </summary>
        public void Benefit0BenefitsContainergiftContainer_ShowCard6() => _benefit0BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard6");

        /// <summary>
        /// Set new state to node. New state = ShowCardMGAP
        /// </summary>
        public void Benefit0BenefitsContainergiftContainer_ShowCardMGAP() => _benefit0BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCardMGAP");

        /// <summary>
        /// Set new state to node. New state = normalRectangle
        /// </summary>
        public void Rectangles_NormalRectangle() => _rectangles.PostStateMachineEvent(@"normalRectangle");

        /// <summary>
        /// Set new state to node. New state = slotoRectangle
        /// </summary>
        public void Rectangles_SlotoRectangle() => _rectangles.PostStateMachineEvent(@"slotoRectangle");

        /// <summary>
        /// Set new state to node. New state = SlotoCards
        /// </summary>
        public void Benefit1BenefitsContainer_SlotoCards() => _benefit1BenefitsContainer.PostStateMachineEvent(@"SlotoCards");

        /// <summary>
        /// Set new state to node. New state = SnakesDiceRoll
        /// </summary>
        public void Benefit1BenefitsContainer_SnakesDiceRoll() => _benefit1BenefitsContainer.PostStateMachineEvent(@"SnakesDiceRoll");

        /// <summary>
        /// Set new state to node. New state = RaffleTickets
        /// </summary>
        public void Benefit1BenefitsContainer_RaffleTickets() => _benefit1BenefitsContainer.PostStateMachineEvent(@"RaffleTickets");

        /// <summary>
        /// Set new state to node. New state = RaffleTicketsGold
        /// </summary>
        public void Benefit1BenefitsContainer_RaffleTicketsGold() => _benefit1BenefitsContainer.PostStateMachineEvent(@"RaffleTicketsGold");

        /// <summary>
        /// Set new state to node. New state = TrsPoints
        /// </summary>
        public void Benefit1BenefitsContainer_TrsPoints() => _benefit1BenefitsContainer.PostStateMachineEvent(@"TrsPoints");

        /// <summary>
        /// Set new state to node. New state = SlotoClubPoints
        /// </summary>
        public void Benefit1BenefitsContainer_SlotoClubPoints() => _benefit1BenefitsContainer.PostStateMachineEvent(@"SlotoClubPoints");

        /// <summary>
        /// Set new state to node. New state = GiftCards
        /// </summary>
        public void Benefit1BenefitsContainer_GiftCards() => _benefit1BenefitsContainer.PostStateMachineEvent(@"GiftCards");

        /// <summary>
        /// Set new state to node. New state = TwoHrPower
        /// </summary>
        public void Benefit1BenefitsContainer_TwoHrPower() => _benefit1BenefitsContainer.PostStateMachineEvent(@"TwoHrPower");

        /// <summary>
        /// Set new state to node. New state = CollectAll
        /// </summary>
        public void Benefit1BenefitsContainer_CollectAll() => _benefit1BenefitsContainer.PostStateMachineEvent(@"CollectAll");

        /// <summary>
        /// Set new state to node. New state = ExtraPicks
        /// </summary>
        public void Benefit1BenefitsContainer_ExtraPicks() => _benefit1BenefitsContainer.PostStateMachineEvent(@"ExtraPicks");
        
        /// <summary>
        /// Set new state to node. New state = ContainerIcons
        /// </summary>
        public void Benefit1BenefitsContainer_ContainerIcons() => _benefit1BenefitsContainer.PostStateMachineEvent(EmptyIconState);

        /// <summary>
        /// Set new state to node. New state = StampIt
        /// </summary>
        public void Benefit1BenefitsContainer_StampIt() => _benefit1BenefitsContainer.PostStateMachineEvent(@"StampIt");

        /// <summary>
        /// Set new state to node. New state = StampItGolden
        /// </summary>
        public void Benefit1BenefitsContainer_StampItGolden() => _benefit1BenefitsContainer.PostStateMachineEvent(@"StampItGolden");
        
        /// <summary>
        /// Set new state to node. New state = HeroPack
        /// </summary>
        public void Benefit1BenefitsContainer_HeroPack() => _benefit1BenefitsContainer.PostStateMachineEvent(@"HeroPack");

        /// <summary>
        /// Set new state to node. New state = SlotoTales
        /// </summary>
        public void Benefit1BenefitsContainer_SlotoTales() => _benefit1BenefitsContainer.PostStateMachineEvent(@"SlotoTales");

        /// <summary>
        /// Set new state to node. New state = leprechaun
        /// </summary>
        public void Benefit1BenefitsContainer_Leprechaun() => _benefit1BenefitsContainer.PostStateMachineEvent(@"leprechaun");

        /// <summary>
        /// Set new state to node. New state = doorsTickets
        /// </summary>
        public void Benefit1BenefitsContainer_DoorsTickets() => _benefit1BenefitsContainer.PostStateMachineEvent(@"doorsTickets");

        /// <summary>
        /// Set new state to node. New state = HiddenObjectHints
        /// </summary>
        public void Benefit1BenefitsContainer_HiddenObjectHints() => _benefit1BenefitsContainer.PostStateMachineEvent(@"HiddenObjectHints");

        /// <summary>
        /// Set new state to node. New state = HiddenObjectTimeBoosters
        /// </summary>
        public void Benefit1BenefitsContainer_HiddenObjectTimeBoosters() => _benefit1BenefitsContainer.PostStateMachineEvent(@"HiddenObjectTimeBoosters");

        /// <summary>
        /// Set new state to node. New state = XHunt
        /// </summary>
        public void Benefit1BenefitsContainer_XHunt() => _benefit1BenefitsContainer.PostStateMachineEvent(@"XHunt");

        public void Benefit1BenefitsContainer_SlotoBucks() => _benefit1BenefitsContainer.PostStateMachineEvent(@"SlotoBucks");

        /// <summary>
        /// Set new state to node. New state = ShinyCards
        /// </summary>
        public void Benefit1BenefitsContainer_ShinyCards() => _benefit1BenefitsContainer.PostStateMachineEvent(@"ShinyCards");

        /// <summary>
        /// Set new state to node. New state = Fallback
        /// </summary>
        public void Benefit1BenefitsContainertrsContainer_Fallback() => _benefit1BenefitsContainertrsContainer.PostStateMachineEvent(@"Fallback");

        /// <summary>
        /// Set new state to node. New state = Bronze
        /// </summary>
        public void Benefit1BenefitsContainertrsContainer_Bronze() => _benefit1BenefitsContainertrsContainer.PostStateMachineEvent(@"Bronze");

        /// <summary>
        /// Set new state to node. New state = Silver
        /// </summary>
        public void Benefit1BenefitsContainertrsContainer_Silver() => _benefit1BenefitsContainertrsContainer.PostStateMachineEvent(@"Silver");

        /// <summary>
        /// Set new state to node. New state = Gold
        /// </summary>
        public void Benefit1BenefitsContainertrsContainer_Gold() => _benefit1BenefitsContainertrsContainer.PostStateMachineEvent(@"Gold");

        /// <summary>
        /// Set new state to node. New state = Platinum
        /// </summary>
        public void Benefit1BenefitsContainertrsContainer_Platinum() => _benefit1BenefitsContainertrsContainer.PostStateMachineEvent(@"Platinum");

        /// <summary>
        /// Set new state to node. New state = Diamond
        /// </summary>
        public void Benefit1BenefitsContainertrsContainer_Diamond() => _benefit1BenefitsContainertrsContainer.PostStateMachineEvent(@"Diamond");

        /// <summary>
        /// Set new state to node. New state = Royal Diamond
        /// </summary>
        public void Benefit1BenefitsContainertrsContainer_RoyalDiamond() => _benefit1BenefitsContainertrsContainer.PostStateMachineEvent(@"Royal Diamond");

        /// <summary>
        /// Set new state to node. New state = Black Diamond
        /// </summary>
        public void Benefit1BenefitsContainertrsContainer_BlackDiamond() => _benefit1BenefitsContainertrsContainer.PostStateMachineEvent(@"Black Diamond");

        /// <summary>
        /// Set new state to node. New state = ShowCard1
        /// </summary>
        public void Benefit1BenefitsContainergiftContainer_ShowCard1() => _benefit1BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard1");

        /// <summary>
        /// Set new state to node. New state = ShowCard2
        /// </summary>
        public void Benefit1BenefitsContainergiftContainer_ShowCard2() => _benefit1BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard2");

        /// <summary>
        /// Set new state to node. New state = ShowCard3
        /// </summary>
        public void Benefit1BenefitsContainergiftContainer_ShowCard3() => _benefit1BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard3");

        /// <summary>
        /// Set new state to node. New state = ShowCard4
        /// </summary>
        public void Benefit1BenefitsContainergiftContainer_ShowCard4() => _benefit1BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard4");

        /// <summary>
        /// Set new state to node. New state = ShowCard5
        /// </summary>
        public void Benefit1BenefitsContainergiftContainer_ShowCard5() => _benefit1BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard5");

        /// <summary>
        /// Set new state to node. New state = ShowCard6
        /// </summary>
        public void Benefit1BenefitsContainergiftContainer_ShowCard6() => _benefit1BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCard6");

        /// <summary>
        /// Set new state to node. New state = ShowCardMGAP
        /// </summary>
        public void Benefit1BenefitsContainergiftContainer_ShowCardMGAP() => _benefit1BenefitsContainergiftContainer.PostStateMachineEvent(@"ShowCardMGAP");

        #endregion

        #region Components

        public ControlNode _benefitItem;

        public ContainerNode _benefit0;

        public ControlNode _rectangles;

        public ContainerNode _benefit1;

        public ControlNode _benefit0BenefitsContainer;

        public ControlNode _benefit1BenefitsContainer;

        public BitmapTextNode _benefit0PointsAmount;

        public BitmapTextNode _benefit1PointsAmount;

        public ContainerNode _benefit0BenefitTextPlace;

        public ContainerNode _benefit1BenefitTextPlace;

        public ControlNode _benefit0BenefitsContainertrsContainer;

        public ControlNode _benefit1BenefitsContainertrsContainer;

        public ControlNode _benefit0BenefitsContainergiftContainer;

        public ControlNode _benefit1BenefitsContainergiftContainer;

        #region placeIconsContainer

        public ContainerNode _benefit0BenefitsContainerplaceIconsContainer;
        public ContainerNode _benefit1BenefitsContainerplaceIconsContainer;

        #endregion

        protected override void InitializeComponents() {
            _benefitItem = _sceneObject.FindById<ControlNode>(@"benefitItem");
            _benefit0 = _benefitItem.FindById<ContainerNode>(@"Benefit0");
            _rectangles = _benefitItem.FindById<ControlNode>(@"Rectangles");
            _benefit1 = _benefitItem.FindById<ContainerNode>(@"Benefit1");
            _benefit0BenefitsContainer = _benefit0.FindById<ControlNode>(@"BenefitsContainer");
            _benefit1BenefitsContainer = _benefit1.FindById<ControlNode>(@"BenefitsContainer");
            _benefit0PointsAmount = _benefit0.FindById<BitmapTextNode>(@"PointsAmount");
            _benefit1PointsAmount = _benefit1.FindById<BitmapTextNode>(@"PointsAmount");
            _benefit0BenefitTextPlace = _benefit0.FindById<ContainerNode>(@"BenefitTextPlace");
            _benefit1BenefitTextPlace = _benefit1.FindById<ContainerNode>(@"BenefitTextPlace");
            _benefit0BenefitsContainertrsContainer = _benefit0BenefitsContainer.FindById<ControlNode>(@"trsContainer");
            _benefit1BenefitsContainertrsContainer = _benefit1BenefitsContainer.FindById<ControlNode>(@"trsContainer");
            _benefit0BenefitsContainergiftContainer = _benefit0BenefitsContainer.FindById<ControlNode>(@"giftContainer");
            _benefit1BenefitsContainergiftContainer = _benefit1BenefitsContainer.FindById<ControlNode>(@"giftContainer");
            _benefit0BenefitsContainerplaceIconsContainer = _benefit0BenefitsContainer.FindById<ContainerNode>(@"placeIconsContainer");
            _benefit1BenefitsContainerplaceIconsContainer = _benefit1BenefitsContainer.FindById<ContainerNode>(@"placeIconsContainer");
            base.InitializeComponents();
        }

        #endregion

        #region Icons State Maps

        private static readonly Dictionary<PaymentPageTemplateBenefitIconType, string> IconsStatesMap = new Dictionary<PaymentPageTemplateBenefitIconType, string> {
                {PaymentPageTemplateBenefitIconType.SlotoCards, @"SlotoCards"},
                {PaymentPageTemplateBenefitIconType.ShinyCards, @"ShinyCards"},
                {PaymentPageTemplateBenefitIconType.SnakesDiceRoll, @"SnakesDiceRoll"},
                {PaymentPageTemplateBenefitIconType.RaffleTikets, @"RaffleTickets"},
                {PaymentPageTemplateBenefitIconType.RaffleTiketsGold, @"RaffleTicketsGold"},
                {PaymentPageTemplateBenefitIconType.TrsPoints, @"TrsPoints"},
                {PaymentPageTemplateBenefitIconType.SlotoClubPoints, @"SlotoClubPoints"},
                {PaymentPageTemplateBenefitIconType.GiftCard, @"GiftCards"},
                {PaymentPageTemplateBenefitIconType.TwoHrPower, @"TwoHrPower"},
                {PaymentPageTemplateBenefitIconType.CollectAll, @"CollectAll"},
                {PaymentPageTemplateBenefitIconType.ExtraPicks, @"ExtraPicks"},
                {PaymentPageTemplateBenefitIconType.StampIt, @"StampIt"},
                {PaymentPageTemplateBenefitIconType.HeroPack, @"HeroPack"}, 
                {PaymentPageTemplateBenefitIconType.Leprechaun, @"leprechaun"}, 
                {PaymentPageTemplateBenefitIconType.DoorsTickets, @"doorsTickets"}, 
                {PaymentPageTemplateBenefitIconType.HiddenObjectHints, @"HiddenObjectHints"}, 
                {PaymentPageTemplateBenefitIconType.HiddenObjectTimeBoosters, @"HiddenObjectTimeBoosters"},
                {PaymentPageTemplateBenefitIconType.GoldenStamp, @"StampItGolden"},
                {PaymentPageTemplateBenefitIconType.SlotoBucks, @"SlotoBucks"},
            };
        #endregion
    }
}
