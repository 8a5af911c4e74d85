/*
 * Builds a lookup table from string keys to component registrations for the slot engine. Each
 * value is a tuple holding a flag of 0 or 1, a primary type, an optional second type and an
 * optional array of types. A key is usually the simple name of its primary type, but some keys add
 * a namespace-style prefix, a suffix or a type argument, or are unrelated short words. Both static
 * methods build a new dictionary on every call and keep no shared state. CreateFeatureMatrixAdded
 * returns an empty table, so its result adds no entries to anything it is merged with.
 */
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BonusGame;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BRITEVEX.Machines.Slots.Components.BonusGame.Detectors;
using BRITEVEX.Machines.Slots.Components.BonusGame.Rewards;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;
using BRITEVEX.Machines.Slots.Components.Calendar;
using BRITEVEX.Machines.Slots.Components.Collections;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Components.EventStream;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using BRITEVEX.Machines.Slots.Components.FakeReels;
using BRITEVEX.Machines.Slots.Components.FriendScoreboard;
using BRITEVEX.Machines.Slots.Components.HigherMaxBet;
using BRITEVEX.Machines.Slots.Components.Jackpot;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.PayTable;
using BRITEVEX.Machines.Slots.Components.PersonalJackpots;
using BRITEVEX.Machines.Slots.Components.PetBook;
using BRITEVEX.Machines.Slots.Components.PetStore;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.Promotions.Common;
using BRITEVEX.Machines.Slots.Components.Promotions.FastCash;
using BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels;
using BRITEVEX.Machines.Slots.Components.Promotions.LucyScratchCard;
using BRITEVEX.Machines.Slots.Components.Promotions.NashvilleNightsPromo;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Components.Promotions.SuperFreeSpins;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using BRITEVEX.Machines.Slots.Components.ScaleSettings;
using BRITEVEX.Machines.Slots.Components.Segmentation;
using BRITEVEX.Machines.Slots.Components.Sounds;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound;
using BRITEVEX.Machines.Slots.Components.StartBonusFreeSpin;
using BRITEVEX.Machines.Slots.Components.StateMachine;
using BRITEVEX.Machines.Slots.Components.Tooltips;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.BetSelection;
using BRITEVEX.Machines.Slots.Games.Common.BetSelection.ProgressiveLock;
using BRITEVEX.Machines.Slots.Games.Common.Bonus;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Provider;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.DoubleIcons;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
using BRITEVEX.Machines.Slots.Games.Common.FeatureBet;
using BRITEVEX.Machines.Slots.Games.Common.FeatureBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication;
using BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator;
using BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents;
using BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Animations;
using BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.MinigameSet;
using BRITEVEX.Machines.Slots.Games.Common.PostponedEmotionSounds;
using BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.PreAnticipatingBehavior;
using BRITEVEX.Machines.Slots.Games.Common.SlotEventDispatcher;
using BRITEVEX.Machines.Slots.Games.Common.SlotState;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using System;
using System.Collections.Generic;
namespace BRITEVEX.Machines.SlotEngine
{
	using NInRowPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups.NInRowPopupComponent;
	using BackgroundSoundComponent = BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.BackgroundSoundComponent;
	using GameStateMachineComponent = BRITEVEX.Machines.Slots.Components.GameStateMachineComponent;
	using BonusAnimationComponent = BRITEVEX.Machines.Slots.Components.Actions.Animations.BonusAnimationComponent;
	using ScatterAnimationComponent = BRITEVEX.Machines.Slots.Components.Actions.Animations.ScatterAnimationComponent;
	using FreeSpinModeBetSelectionComponent = BRITEVEX.Machines.Slots.Components.FreeSpinMode.FreeSpinModeBetSelectionComponent;
	/// <summary>
	/// Holds only static factory methods and no fields, so nothing here depends on an instance or
	/// on the order in which the two methods are called.
	/// </summary>
	public class SlotComponentsFeatureMatrix
	{
		/// <summary>
		/// Each tuple is read as follows. Item1 is 0 or 1. Item2 is the primary type. Item3 is a
		/// second type or null, and Item4 is an array of types or null. In the shown entries, every
		/// entry with Item1 of 1 also sets Item3, and Item4 is set only where Item1 is 1. Item3 is
		/// set with Item1 of 0 only for the keys HmbDefaultStartGameControllerComponent,
		/// FixedFreeSpinsIndicatorComponent, DynamicPayTableComponent and
		/// FixedFreeSpinsBackgroundComponent. Keep these patterns in mind when adding an entry.
		/// </summary>
		public static Dictionary<string, Tuple<int, Type, Type, Type[]>> CreateFeatureMatrix()
		{
			// The dictionary uses the default string comparer, so keys match ordinally and are
			// case-sensitive. Dictionary.Add throws ArgumentException on a repeated key, so every
			// key literal in this method must be unique. If one is not, the whole method fails at
			// run time rather than at compile time. The same type may appear under several keys.
			Dictionary<string, Tuple<int, Type, Type, Type[]>> dictionary = new Dictionary<string, Tuple<int, Type, Type, Type[]>>();
			// This is the first entry with flag 1. It pairs the primary type with
			// PostponedConditionComponent as Item3 and has no array. The same Item3 appears again
			// under ExpandingWildsPostponedConditionComponent, and PostponedConditionComponent has
			// no key of its own. A type used as Item3 therefore need not be registered as a key.
			dictionary.Add("FeaturePostponedConditionComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(FeaturePostponedConditionComponent), typeof(PostponedConditionComponent), null));
			// The type is written with its full namespace because
			// BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent is not among the using
			// directives. In that namespace the namespace name and the type name are the same.
			dictionary.Add("ShowPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.ShowPopupComponent), null, null));
			// The key adds a "Component" suffix that the type name FeatureSlotComponentBase lacks.
			// A lookup by the bare type name will not reach this entry.
			dictionary.Add("FeatureSlotComponentBaseComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FeatureSlotComponentBase), null, null));
			// ReelConfigComponent is Item3 here and also for SymbolReelConfigComponent. It is also
			// registered under its own key further down, so one type can be both a primary entry
			// and the second type of other entries.
			dictionary.Add("MultiEngineReelConfigComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineReelConfigComponent), typeof(ReelConfigComponent), null));
			dictionary.Add("WelcomeSoundComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(WelcomeSoundComponent), null, null));
			// The keys of this entry and the next differ in the case of "FreeSpins" against
			// "Freespins" and in the V3 suffix. Because keys are case-sensitive, they stay
			// distinct even apart from the suffix.
			dictionary.Add("MultiEngineFreeSpinsBackgroundComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineFreeSpinsBackgroundComponent), null, null));
			dictionary.Add("MultiEngineFreespinsBackgroundComponentV3", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineFreespinsBackgroundComponentV3), null, null));
			dictionary.Add("OnlyFreeSpinsBackgroundSoundWithStatesComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(OnlyFreeSpinsBackgroundSoundWithStatesComponent), null, null));
			dictionary.Add("AutoSpinsBackgroundSoundWithStatesComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AutoSpinsBackgroundSoundWithStatesComponent), null, null));
			dictionary.Add("JackpotIndicationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(JackpotIndicationComponent), null, null));
			// The key "art" does not follow the type-name pattern used elsewhere. Only that exact
			// lowercase string reaches ArtEngineComponent. Item3 is written with its full
			// namespace because the FeatureManager.Contracts namespace is not imported.
			dictionary.Add("art", new Tuple<int, Type, Type, Type[]>(1, typeof(ArtEngineComponent), typeof(BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts.IFeatureProvider), null));
			dictionary.Add("AnticipationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AnticipationComponent), null, null));
			// IAnalyzeResponse is Item3 for this multi-engine builder and also for the key
			// FeatureBuilderComponent. Neither entry carries an array.
			dictionary.Add("MultiEngineFeatureBuilderComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineFeatureBuilderComponent), typeof(IAnalyzeResponse), null));
			dictionary.Add("MultiEngineBottomLineComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineBottomLineComponent), null, null));
			dictionary.Add("MinigameComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MinigameComponent), null, null));
			// IIgnoreBonusGame is shared as Item3 with the key StartBonusGameComponent. Both
			// entries have flag 1 and no array.
			dictionary.Add("BonusComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BonusComponent), typeof(IIgnoreBonusGame), null));
			// This is the first entry with an Item4 array. Like most arrays in the table, it
			// repeats Item3 as its only element.
			dictionary.Add("CompositeTotalBetShowLowBalancePopupComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(CompositeTotalBetShowLowBalancePopupComponent), typeof(ICompositeTotalBetShowLowBalancePopup), new Type[]
			{
				typeof(ICompositeTotalBetShowLowBalancePopup)
			}));
			// IMultiEngineIconEnumerator appears as both Item3 and the array element. The same
			// pair is used again under MultiEngineFakeReelsIconEnumeratorComponent.
			dictionary.Add("MultiEngineIconEnumeratorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineIconEnumeratorComponent), typeof(IMultiEngineIconEnumerator), new Type[]
			{
				typeof(IMultiEngineIconEnumerator)
			}));
			dictionary.Add("CompositeTotalBetValidatorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(CompositeTotalBetValidatorComponent), typeof(ICompositeTotalBetValidator), new Type[]
			{
				typeof(ICompositeTotalBetValidator)
			}));
			// Entries like this one carry flag 0 and only a primary type, with Item3 and Item4
			// both null. This is the most common shape in the table.
			dictionary.Add("MultiEngineStickyWildComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineStickyWildComponent), null, null));
			dictionary.Add("MultiEngineResponseHolderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineResponseHolderComponent), null, null));
			dictionary.Add("CashLinkJackpotComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(CashLinkJackpotComponent), null, null));
			// The second type is ReelsActionDataBuilderComponent, which also has its own flag-0
			// key further down. No array is given here.
			dictionary.Add("MultiEngineReelsActionDataBuilderComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineReelsActionDataBuilderComponent), typeof(ReelsActionDataBuilderComponent), null));
			dictionary.Add("ReelsActionSourceComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ReelsActionSourceComponent), null, null));
			// The array holds a concrete component type, ReelsAnimationBuilderComponent, rather
			// than an interface. Item4 is therefore not limited to interfaces.
			dictionary.Add("MultiEngineReelsAnimationBuilderComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineReelsAnimationBuilderComponent), typeof(ReelsAnimationBuilderComponent), new Type[]
			{
				typeof(ReelsAnimationBuilderComponent)
			}));
			// Item3 and the array are both IBetRange. Compare the key BetRangeComponent, where
			// Item3 is the primary type itself and only the array names IBetRange.
			dictionary.Add("StubBetRangeComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(StubBetRangeComponent), typeof(IBetRange), new Type[]
			{
				typeof(IBetRange)
			}));
			dictionary.Add("DataDrivenSpinAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DataDrivenSpinAnimationComponent), null, null));
			dictionary.Add("DataDrivenBonusAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DataDrivenBonusAnimationComponent), null, null));
			// Both types are written with the BRITEVEX.Machines.Networking namespace in full. The
			// key JackpotComponent therefore names the Networking.Components type, whatever other
			// JackpotComponent a using directive might bring in.
			dictionary.Add("JackpotComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BRITEVEX.Machines.Networking.Components.JackpotComponent), typeof(BRITEVEX.Machines.Networking.Interfaces.IJackpot), null));
			dictionary.Add("AnimationPlayerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AnimationPlayerComponent), null, null));
			// StartGameConfigComponent is paired with IStartGameConfig as Item3 and has no array.
			dictionary.Add("StartGameConfigComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(StartGameConfigComponent), typeof(IStartGameConfig), null));
			dictionary.Add("FeatureActivatorByEventComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components.FeatureActivatorByEventComponent), null, null));
			dictionary.Add("FeatureManagerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components.FeatureManagerComponent), null, null));
			dictionary.Add("StartSpinNotificationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StartSpinNotificationComponent), null, null));
			dictionary.Add("CollectiblesComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(CollectiblesComponent), null, null));
			dictionary.Add("PreloaderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(PreloaderComponent), null, null));
			// ICompositeTotalBet is the second type and the array element here. The same pair
			// appears under CompositeTotalBetComponent, so two keys register different primary
			// types against one contract.
			dictionary.Add("StubCompositeTotalBetComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(StubCompositeTotalBetComponent), typeof(ICompositeTotalBet), new Type[]
			{
				typeof(ICompositeTotalBet)
			}));
			// The type is written with its full namespace because the SpinActivityNotification
			// namespace is not among the using directives. The same applies to the
			// SlotActivitiesNotification entry that follows.
			dictionary.Add("SpinActivityNotificationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.SpinActivityNotification.SpinActivityNotificationComponent), null, null));
			dictionary.Add("SlotActivitiesNotificationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.SlotActivitiesNotificationComponent), null, null));
			dictionary.Add("FriendScoreboardNotificationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FriendScoreboardNotificationComponent), null, null));
			dictionary.Add("ManualExitComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ManualExitComponent), null, null));
			// The key adds a "Component" suffix that the type name HmbChainPriorityController
			// lacks. The same convention recurs for several Hmb types below.
			dictionary.Add("HmbChainPriorityControllerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(HmbChainPriorityController), null, null));
			// This entry has flag 0 but still sets Item3, to HmbConditionalStartGameController.
			// The key HmbDefaultStartGameControllerComponent2 maps the same primary type with
			// Item3 left null, so the two keys give different tuples for one type.
			dictionary.Add("HmbDefaultStartGameControllerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(HmbDefaultStartGameController), typeof(HmbConditionalStartGameController), null));
			// Item3 is written with the BRITEVEX.Machines.Bind namespace in full because that
			// namespace is not imported.
			dictionary.Add("HmbTrackerComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(HmbTracker), typeof(BRITEVEX.Machines.Bind.IHmbTracker), null));
			// The key GameFeatureRequestor below holds an identical tuple. Both the suffixed and
			// the unsuffixed name therefore resolve to the same flag, type and second type.
			dictionary.Add("GameFeatureRequestorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(GameFeatureRequestor), typeof(IGameFeatureRequestor), null));
			dictionary.Add("BetSystemSupportComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BetSystemSupportComponent), null, null));
			dictionary.Add("BalanceDeltaCalculatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.Balance.BalanceDeltaCalculatorComponent), null, null));
			// This key and the next both map to EndScatterCompositeEventHandler with flag 0. The
			// keys differ only by the "Component" suffix.
			dictionary.Add("EndScatterCompositeEventHandlerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(EndScatterCompositeEventHandler), null, null));
			dictionary.Add("EndScatterCompositeEventHandler", new Tuple<int, Type, Type, Type[]>(0, typeof(EndScatterCompositeEventHandler), null, null));
			dictionary.Add("MegaWinPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MegaWinPopupComponent), null, null));
			// MegaWinPopupComponent is Item3 here and for FreeFallMegaWinPopupComponent. It is
			// also registered under its own flag-0 key just above.
			dictionary.Add("MegaWinPopupWithJackpotComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MegaWinPopupWithJackpotComponent), typeof(MegaWinPopupComponent), null));
			dictionary.Add("ScreenLockComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ScreenLockComponent), null, null));
			dictionary.Add("AutoClosableHandlerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AutoClosableHandlerComponent), null, null));
			dictionary.Add("AutospinComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AutospinComponent), null, null));
			dictionary.Add("StartBonusCompositeComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StartBonusCompositeComponent), null, null));
			dictionary.Add("ShowLinesComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ShowLinesComponent), null, null));
			dictionary.Add("PostponedCompositePanelessEventHandlerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(PostponedCompositePanelessEventHandlerComponent), null, null));
			dictionary.Add("JackpotMinigameComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(JackpotMinigameComponent), null, null));
			// The type is written with its full namespace because BRITEVEX.Machines.LevelUp is not
			// imported.
			dictionary.Add("LevelUpPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.LevelUp.LevelUpPopupComponent), null, null));
			// NInRowPopupComponent resolves through the namespace-level alias to the LobbyPopups
			// type. The same alias serves the NInRowPopupComponent key and the
			// CustomIdsNInRowPopupComponent entry.
			dictionary.Add("MultiEngineNInRowPopupComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineNInRowPopupComponent), typeof(NInRowPopupComponent), null));
			dictionary.Add("MultiEngineXInRowPopupComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineXInRowPopupComponent), typeof(XInRowPopupComponent), null));
			// The key is named after FixedFreeSpinsIndicatorComponent, but that type is Item3.
			// Item2 is FreeSpinsIndicatorComponent, which also has its own key further down. Code
			// reading Item2 for this key gets the non-fixed type.
			dictionary.Add("FixedFreeSpinsIndicatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsIndicatorComponent), typeof(FixedFreeSpinsIndicatorComponent), null));
			dictionary.Add("GiftPopupsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(GiftPopupsComponent), null, null));
			// Flag 0 with a second type set. Item2 is DynamicPayTableComponent and Item3 is
			// DefaultPayTableComponent, which is itself registered under both
			// DefaultPayTableComponent and DefaultPayTableComponent2.
			dictionary.Add("DynamicPayTableComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DynamicPayTableComponent), typeof(DefaultPayTableComponent), null));
			// This entry follows the same shape as the fixed indicator entry above. Item2 is
			// FreeSpinsBackgroundComponent, Item3 is the fixed variant named by the key, and the
			// flag is 0.
			dictionary.Add("FixedFreeSpinsBackgroundComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsBackgroundComponent), typeof(FixedFreeSpinsBackgroundComponent), null));
			dictionary.Add("StickyWildsPromotionComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StickyWildsPromotionComponent), null, null));
			// IReelStateProvider is the second type for this key and for
			// FaceliftAverageBetDuringFsBottomPanelComponent. Neither entry has an array.
			dictionary.Add("FaceliftBottomPanelComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(FaceliftBottomPanelComponent), typeof(IReelStateProvider), null));
			dictionary.Add("FaceliftAverageBetDuringFsBottomPanelComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(FaceliftAverageBetDuringFsBottomPanelComponent), typeof(IReelStateProvider), null));
			// This is the only array with three elements. It lists ReelEngineComponent,
			// MultiEngineReelEngineComponent and IMultiEngineSwitcher, while Item3 holds only the
			// first of them.
			dictionary.Add("DefaultMultiEngineReelEngineComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(DefaultMultiEngineReelEngineComponent), typeof(ReelEngineComponent), new Type[]
			{
				typeof(ReelEngineComponent),
				typeof(MultiEngineReelEngineComponent),
				typeof(IMultiEngineSwitcher)
			}));
			dictionary.Add("MultiEngineFreeSpinGameFieldsSwitcherComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineFreeSpinGameFieldsSwitcherComponent), null, null));
			dictionary.Add("PetBookComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(PetBookComponent), null, null));
			dictionary.Add("PetStoreComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(PetStoreComponent), null, null));
			dictionary.Add("WildActivatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(WildActivatorComponent), null, null));
			// The key and the type keep the spelling "Mutli" as written, so a lookup spelled
			// "Multi" does not reach this entry. Item3 and the array both name
			// MultiEngineAnticipatorActivatorComponentBase.
			dictionary.Add("MutliEngineFakeAnticipatorActivatorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MutliEngineFakeAnticipatorActivatorComponent), typeof(MultiEngineAnticipatorActivatorComponentBase), new Type[]
			{
				typeof(MultiEngineAnticipatorActivatorComponentBase)
			}));
			dictionary.Add("PaytableSoundModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(PaytableSoundModelComponent), null, null));
			// BackgroundSoundComponent resolves through the namespace-level alias to the
			// Sounds.BackgroundSound type.
			dictionary.Add("BackgroundSoundComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BackgroundSoundComponent), null, null));
			dictionary.Add("MultiEngineReelSoundModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineReelSoundModelComponent), null, null));
			// MultiEngineLineModelComponent is Item3 and the array element here. It is also
			// registered under its own flag-0 key further down.
			dictionary.Add("MultiEngineNoWinLinesLineModelComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineNoWinLinesLineModelComponent), typeof(MultiEngineLineModelComponent), new Type[]
			{
				typeof(MultiEngineLineModelComponent)
			}));
			dictionary.Add("MultiEngineLineRendererComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineLineRendererComponent), null, null));
			// The type is written with the Promotions namespace in full. The other Promotions
			// entries below, for the initialize and repository components, are written the same
			// way.
			dictionary.Add("PromotionsSlotStopHandlerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.Promotions.PromotionsSlotStopHandlerComponent), null, null));
			dictionary.Add("LucyScratchCardPromotionComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(LucyScratchCardPromotionComponent), null, null));
			dictionary.Add("LucyOnReelsPromotionComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(LucyOnReelsPromotionComponent), null, null));
			dictionary.Add("LucyOnReelsPromotionIconInjectComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(LucyOnReelsPromotionIconInjectComponent), null, null));
			dictionary.Add("MultiEngineIconModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineIconModelComponent), null, null));
			// This is the second key paired with IMultiEngineIconEnumerator, with the same Item3
			// and array as MultiEngineIconEnumeratorComponent.
			dictionary.Add("MultiEngineFakeReelsIconEnumeratorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineFakeReelsIconEnumeratorComponent), typeof(IMultiEngineIconEnumerator), new Type[]
			{
				typeof(IMultiEngineIconEnumerator)
			}));
			dictionary.Add("PromotionsInitializeComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.Promotions.PromotionsInitializeComponent), null, null));
			dictionary.Add("ScatterMinigameRequestorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ScatterMinigameRequestorComponent), null, null));
			dictionary.Add("PostponedCustomEmotionSoundsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(PostponedCustomEmotionSoundsComponent), null, null));
			// FeatureBetBalanceComponent is written with its full Slots.Components.FeatureBet
			// namespace, which is not imported. The using directives import
			// Games.Common.FeatureBet instead.
			dictionary.Add("FeatureBetBalanceComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.FeatureBet.FeatureBetBalanceComponent), null, null));
			dictionary.Add("MachineAnalyticsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.Analytics.MachineAnalyticsComponent), null, null));
			dictionary.Add("IconReplacementComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(IconReplacementComponent), null, null));
			// GameStateMachineComponent resolves through the namespace-level alias to the
			// Slots.Components type. It is Item3 for three keys, but only this one also carries it
			// in an array.
			dictionary.Add("MultiEngineGameStateMachineWithFeatureManagerComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineGameStateMachineWithFeatureManagerComponent), typeof(GameStateMachineComponent), new Type[]
			{
				typeof(GameStateMachineComponent)
			}));
			dictionary.Add("DataDrivenRespinAnimationComponentBase", new Tuple<int, Type, Type, Type[]>(0, typeof(DataDrivenRespinAnimationComponentBase), null, null));
			dictionary.Add("HmbResourceComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(HmbResourceComponent), null, null));
			dictionary.Add("CreateSlotComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(CreateSlotComponent), null, null));
			dictionary.Add("ScreenScaleSettingsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ScreenScaleSettingsComponent), null, null));
			dictionary.Add("PromotionsRepositoryComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.Promotions.PromotionsRepositoryComponent), null, null));
			dictionary.Add("MultiEngineAnimIconRenderObjectComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineAnimIconRenderObjectComponent), null, null));
			dictionary.Add("MultiEngineIconRenderObjectComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineIconRenderObjectComponent), null, null));
			dictionary.Add("DefaultStartFreespinPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DefaultStartFreespinPopupComponent), null, null));
			dictionary.Add("EndFreespinsPopupForSlotEngineComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(EndFreespinsPopupForSlotEngineComponent), null, null));
			dictionary.Add("DataDrivenRegularSpinAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DataDrivenRegularSpinAnimationComponent), null, null));
			dictionary.Add("DataDrivenScatterAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DataDrivenScatterAnimationComponent), null, null));
			dictionary.Add("DataDrivenFreeSpinsAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DataDrivenFreeSpinsAnimationComponent), null, null));
			dictionary.Add("MultiEngineDefaultSlotStateComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineDefaultSlotStateComponent), null, null));
			dictionary.Add("PickerMinigameSetComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(PickerMinigameSetComponent), null, null));
			dictionary.Add("StartFixedFreespinsPopupForSlotEngineAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StartFixedFreespinsPopupForSlotEngineAnimationComponent), null, null));
			dictionary.Add("SpinStopEventStreamComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(SpinStopEventStreamComponent), null, null));
			// The key and the primary type both go through the GameStateMachineComponent alias.
			// This is the flag-0 registration of the same type that other entries use as Item3.
			dictionary.Add("GameStateMachineComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(GameStateMachineComponent), null, null));
			dictionary.Add("AnimIconRenderObjectComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AnimIconRenderObjectComponent), null, null));
			dictionary.Add("IconRenderObjectComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(IconRenderObjectComponent), null, null));
			dictionary.Add("LineRendererComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(LineRendererComponent), null, null));
			dictionary.Add("LineModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(LineModelComponent), null, null));
			dictionary.Add("MultiEngineLineModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineLineModelComponent), null, null));
			dictionary.Add("ReelSoundModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ReelSoundModelComponent), null, null));
			dictionary.Add("AnticipatorActivatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AnticipatorActivatorComponent), null, null));
			// ReelEngineComponent is registered here on its own. It is also Item3 for
			// DefaultMultiEngineReelEngineComponent, ExpandingWildsReelEngineComponent and
			// FreeFallReelEngineComponent.
			dictionary.Add("ReelEngineComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ReelEngineComponent), null, null));
			dictionary.Add("StickyWildWithPromoComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StickyWildWithPromoComponent), null, null));
			dictionary.Add("FreeSpinsBackgroundComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsBackgroundComponent), null, null));
			dictionary.Add("FreeSpinsIndicatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsIndicatorComponent), null, null));
			dictionary.Add("CustomFreeSpinsIndicatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(CustomFreeSpinsIndicatorComponent), null, null));
			dictionary.Add("CustomFreeSpinsIndicatorWithSingularComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(CustomFreeSpinsIndicatorWithSingularComponent), null, null));
			dictionary.Add("BothSidesFreeSpinsIndicatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BothSidesFreeSpinsIndicatorComponent), null, null));
			dictionary.Add("NInRowPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(NInRowPopupComponent), null, null));
			// This entry has flag 1 and uses the aliased NInRowPopupComponent, registered under
			// its own key just above, as Item3.
			dictionary.Add("CustomIdsNInRowPopupComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(CustomIdsNInRowPopupComponent), typeof(NInRowPopupComponent), null));
			dictionary.Add("EndSpinCompositeEventHandlerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(EndSpinCompositeEventHandlerComponent), null, null));
			dictionary.Add("DefaultBottomPanelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DefaultBottomPanelComponent), null, null));
			// This tuple is identical to the one under GameFeatureRequestorComponent. Because a
			// new Tuple is built for each Add, the two entries are equal in content but are
			// separate objects.
			dictionary.Add("GameFeatureRequestor", new Tuple<int, Type, Type, Type[]>(1, typeof(GameFeatureRequestor), typeof(IGameFeatureRequestor), null));
			// The "2" suffix lets DefaultPayTableComponent be registered a second time. The
			// unsuffixed key appears later, and Add would throw if both used the same string.
			dictionary.Add("DefaultPayTableComponent2", new Tuple<int, Type, Type, Type[]>(0, typeof(DefaultPayTableComponent), null, null));
			dictionary.Add("SlotStateComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(SlotStateComponent), null, null));
			dictionary.Add("TooltipEventDispatcherComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(TooltipEventDispatcherComponent), null, null));
			dictionary.Add("TooltipManagerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(TooltipManagerComponent), null, null));
			dictionary.Add("SlotoBattleBetComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(SlotoBattleBetComponent), null, null));
			dictionary.Add("FeatureBuilderComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(FeatureBuilderComponent), typeof(IAnalyzeResponse), null));
			dictionary.Add("ReelsAnimationBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ReelsAnimationBuilderComponent), null, null));
			dictionary.Add("ReelsActionDataBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ReelsActionDataBuilderComponent), null, null));
			dictionary.Add("DividedIconModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DividedIconModelComponent), null, null));
			// This entry names GameStateMachineComponent as Item3 without an array, unlike
			// MultiEngineGameStateMachineWithFeatureManagerComponent.
			dictionary.Add("DataDrivenStateMachineWithValidatorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(DataDrivenStateMachineWithValidatorComponent), typeof(GameStateMachineComponent), null));
			dictionary.Add("StartBonusGameComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(StartBonusGameComponent), typeof(IIgnoreBonusGame), null));
			dictionary.Add("EndBonusCompositeResponseEventHandler", new Tuple<int, Type, Type, Type[]>(0, typeof(EndBonusCompositeResponseEventHandler), null, null));
			dictionary.Add("SymbolReelConfigComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(SymbolReelConfigComponent), typeof(ReelConfigComponent), null));
			dictionary.Add("FeatureBetConstantLinesCalculatorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(FeatureBetConstantLinesCalculatorComponent), typeof(IFeatureBetCalculator), null));
			// ConstantsFeatureBetComponent pairs with IFeatureBet, and the calculator entry above
			// pairs with IFeatureBetCalculator. Both entries have flag 1 and no array.
			dictionary.Add("ConstantsFeatureBetComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(ConstantsFeatureBetComponent), typeof(IFeatureBet), null));
			// This entry has the same Item3 and array as StubCompositeTotalBetComponent, so both
			// keys carry ICompositeTotalBet.
			dictionary.Add("CompositeTotalBetComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(CompositeTotalBetComponent), typeof(ICompositeTotalBet), new Type[]
			{
				typeof(ICompositeTotalBet)
			}));
			dictionary.Add("CustomPathEndFreespinsPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(CustomPathEndFreespinsPopupComponent), null, null));
			dictionary.Add("FreeSpinsSoundWithStatesComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsSoundWithStatesComponent), null, null));
			dictionary.Add("TwinkIconAnimatorOnStopReelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(TwinkIconAnimatorOnStopReelComponent), null, null));
			dictionary.Add("FakeReelsIconEnumeratorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FakeReelsIconEnumeratorComponent), null, null));
			// Here Item3 is BetRangeComponent, the same as Item2, while the array names IBetRange.
			// For StubBetRangeComponent, by contrast, both Item3 and the array hold IBetRange.
			dictionary.Add("BetRangeComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BetRangeComponent), typeof(BetRangeComponent), new Type[]
			{
				typeof(IBetRange)
			}));
			// This key holds the same primary type as HmbDefaultStartGameControllerComponent, but
			// with flag 0 and Item3 null.
			dictionary.Add("HmbDefaultStartGameControllerComponent2", new Tuple<int, Type, Type, Type[]>(0, typeof(HmbDefaultStartGameController), null, null));
			dictionary.Add("ReferenceAnticipatorsActivatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ReferenceAnticipatorsActivatorComponent), null, null));
			dictionary.Add("BetSelectionWithFeatureBetPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BetSelectionWithFeatureBetPopupComponent), null, null));
			dictionary.Add("DefaultBetSelectionPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DefaultBetSelectionPopupComponent), null, null));
			// FreeSpinModeBetSelectionComponent resolves through the namespace-level alias to the
			// Slots.Components.FreeSpinMode type.
			dictionary.Add("FreeSpinModeBetSelectionComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinModeBetSelectionComponent), null, null));
			dictionary.Add("NextReelHighlightReelsActionDataBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(NextReelHighlightReelsActionDataBuilderComponent), null, null));
			// ReelsActionSourceComponent, registered earlier under its own key, is Item3 for this
			// entry.
			dictionary.Add("NextReelHighlightReelsActionSourceComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(NextReelHighlightReelsActionSourceComponent), typeof(ReelsActionSourceComponent), null));
			dictionary.Add("ReelConfigComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ReelConfigComponent), null, null));
			// Both BalanceComponent types are written with their full namespaces. This one is
			// under the plain key, and the FreeFallSlot one is under a key with the
			// "Slots.FreeFallSlot.Components." prefix.
			dictionary.Add("BalanceComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.BalanceComponent), null, null));
			dictionary.Add("EmotionsGameComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(EmotionsGameComponent), null, null));
			dictionary.Add("IconEnumeratorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(IconEnumeratorComponent), null, null));
			dictionary.Add("IconModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(IconModelComponent), null, null));
			dictionary.Add("ExpandingWildsActivatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ExpandingWildsActivatorComponent), null, null));
			dictionary.Add("ExpandingWildsReelEngineComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(ExpandingWildsReelEngineComponent), typeof(ReelEngineComponent), null));
			dictionary.Add("ActionPlanBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ActionPlanBuilderComponent), null, null));
			// Two different RegularSpinAnimationComponent types exist, so both are fully
			// qualified. This one is under the bare key, and the FreeFallSlot version uses a
			// namespace-style key prefix to stay distinct.
			dictionary.Add("RegularSpinAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.Animations.RegularSpinAnimationComponent), null, null));
			dictionary.Add("FreespinAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.Animations.FreespinAnimationComponent), null, null));
			// The key is a partial namespace path, not a bare name. Only that exact dotted string
			// reaches the FreeFallSlot animation type, and the bare key maps to the
			// Components.Animations type instead.
			dictionary.Add("Slots.FreeFallSlot.Components.Animations.RegularSpinAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations.RegularSpinAnimationComponent), null, null));
			dictionary.Add("Slots.FreeFallSlot.Components.Animations.FreespinAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.FreeFallSlot.Components.Animations.FreespinAnimationComponent), null, null));
			// BonusAnimationComponent resolves through the namespace-level alias to
			// Components.Actions.Animations. The key
			// Components.Actions.Animations.BonusAnimationComponent maps to the same type.
			dictionary.Add("BonusAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BonusAnimationComponent), null, null));
			// This entry uses the full Games.Common.FreeSpinsPopups namespace. The FreeFallSlot
			// StartFreeSpinsPopupComponent is registered under a separate prefixed key.
			dictionary.Add("StartFreeSpinsPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups.StartFreeSpinsPopupComponent), null, null));
			// ScatterAnimationComponent resolves through the namespace-level alias. It is also
			// registered under the Components.Actions.Animations-prefixed key.
			dictionary.Add("ScatterAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ScatterAnimationComponent), null, null));
			dictionary.Add("AdditionalStartFreespinPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AdditionalStartFreespinPopupComponent), null, null));
			dictionary.Add("FaceliftBottomPanelComponentOld", new Tuple<int, Type, Type, Type[]>(0, typeof(FaceliftBottomPanelComponentOld), null, null));
			dictionary.Add("EndFreespinPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(EndFreespinPopupComponent), null, null));
			dictionary.Add("EndFreespinsPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups.EndFreespinsPopupComponent), null, null));
			// IBottomPanelTotalWinSettable is both Item3 and the array element. This is the only
			// bottom-panel entry with an array.
			dictionary.Add("FaceliftScatterBottomPanelComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(FaceliftScatterBottomPanelComponent), typeof(IBottomPanelTotalWinSettable), new Type[]
			{
				typeof(IBottomPanelTotalWinSettable)
			}));
			// EndBonusCompositeEventHandler is also registered under
			// EndBonusCompositeEventHandlerComponent. The key
			// EndBonusCompositeResponseEventHandler names a different type.
			dictionary.Add("EndBonusCompositeEventHandler", new Tuple<int, Type, Type, Type[]>(0, typeof(EndBonusCompositeEventHandler), null, null));
			dictionary.Add("DefaultPayTableComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DefaultPayTableComponent), null, null));
			dictionary.Add("HmbChainPriorityFreefallController", new Tuple<int, Type, Type, Type[]>(0, typeof(HmbChainPriorityFreefallController), null, null));
			dictionary.Add("FreeSpinsInfiniteSoundComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsInfiniteSoundComponent), null, null));
			dictionary.Add("FreeSpinsRegularSoundComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsRegularSoundComponent), null, null));
			// NoWinLinesLineModelComponent is written in full from the NoWinLinesSlot namespace,
			// which is not imported. The MultiEngine variant named similarly above is a different
			// type.
			dictionary.Add("NoWinLinesLineModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.NoWinLinesSlot.Components.NoWinLinesLineModelComponent), null, null));
			dictionary.Add("FaceliftMaxBetTooltipMultiplierBottomPanelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FaceliftMaxBetTooltipMultiplierBottomPanelComponent), null, null));
			// The key begins with "SM.", which does not match the BRITEVEX namespace of the type.
			// Lookups must use this exact string, and the type itself comes from the imported
			// NoWinLines.Animations namespace.
			dictionary.Add("SM.Machines.Slots.Components.Actions.NoWinLines.Animations.RegularSpinAnimationWildsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(RegularSpinAnimationWildsComponent), null, null));
			dictionary.Add("SM.Machines.Slots.Components.Actions.NoWinLines.Animations.FreespinAnimationWildsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreespinAnimationWildsComponent), null, null));
			// This is a second key for the aliased BonusAnimationComponent, with a dotted prefix.
			// The tuple matches the one under BonusAnimationComponent.
			dictionary.Add("Components.Actions.Animations.BonusAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BonusAnimationComponent), null, null));
			dictionary.Add("Components.Actions.Animations.ScatterAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ScatterAnimationComponent), null, null));
			// This key and the next both map to HmbConditionalStartGameController with flag 0 and
			// no second type. The same type is also Item3 of
			// HmbDefaultStartGameControllerComponent.
			dictionary.Add("HmbConditionalStartGameController", new Tuple<int, Type, Type, Type[]>(0, typeof(HmbConditionalStartGameController), null, null));
			dictionary.Add("HmbConditionalStartGameControllerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(HmbConditionalStartGameController), null, null));
			dictionary.Add("StartSlotPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StartSlotPopupComponent), null, null));
			dictionary.Add("NoWinLinesTooltipComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.NoWinLinesSlot.Components.NoWinLinesTooltipComponent), null, null));
			dictionary.Add("RegularWildActionPlanBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(RegularWildActionPlanBuilderComponent), null, null));
			dictionary.Add("DoubleIconsActionPlanBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(DoubleIconsActionPlanBuilderComponent), null, null));
			dictionary.Add("FinishAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FinishAnimationComponent), null, null));
			dictionary.Add("RenderTargetWildActivatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(RenderTargetWildActivatorComponent), null, null));
			dictionary.Add("AllReelWildsNInRowPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AllReelWildsNInRowPopupComponent), null, null));
			dictionary.Add("FaceliftDisabledPanelSkipFeatureBottomPanelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FaceliftDisabledPanelSkipFeatureBottomPanelComponent), null, null));
			// PostponedConditionComponent appears as both Item3 and the array element. The earlier
			// FeaturePostponedConditionComponent entry names it only as Item3.
			dictionary.Add("ExpandingWildsPostponedConditionComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(ExpandingWildsPostponedConditionComponent), typeof(PostponedConditionComponent), new Type[]
			{
				typeof(PostponedConditionComponent)
			}));
			// This is the third key for EndBonusCompositeEventHandler, using the suffixed form.
			dictionary.Add("EndBonusCompositeEventHandlerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(EndBonusCompositeEventHandler), null, null));
			// ScreenScaleSettingsComponent, registered under its own key, is the second type here.
			// The key and type names keep the spelling "Foure" as written.
			dictionary.Add("ScreenScaleSettings4X3FoureReelsNotScaledComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(ScreenScaleSettings4X3FoureReelsNotScaledComponent), typeof(ScreenScaleSettingsComponent), null));
			dictionary.Add("FastCashPromotionInitializeComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FastCashPromotionInitializeComponent), null, null));
			dictionary.Add("AlternatingReelSoundModelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AlternatingReelSoundModelComponent), null, null));
			dictionary.Add("AnticipatorIconActivatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(AnticipatorIconActivatorComponent), null, null));
			dictionary.Add("FastCashPromotionStartFreeSpinPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FastCashPromotionStartFreeSpinPopupComponent), null, null));
			dictionary.Add("FastCashPromotionEndFreeSpinPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FastCashPromotionEndFreeSpinPopupComponent), null, null));
			dictionary.Add("FastCashPromotionComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FastCashPromotionComponent), null, null));
			dictionary.Add("HidingWildActivatorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(HidingWildActivatorComponent), null, null));
			dictionary.Add("OldExpandingWildActionPlanBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(OldExpandingWildActionPlanBuilderComponent), null, null));
			dictionary.Add("FreeSpinsRegularSoundWithStatesComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsRegularSoundWithStatesComponent), null, null));
			dictionary.Add("SuperFreeSpinsPromotionStartPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(SuperFreeSpinsPromotionStartPopupComponent), null, null));
			dictionary.Add("SuperFreeSpinsPromotionEndPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(SuperFreeSpinsPromotionEndPopupComponent), null, null));
			dictionary.Add("SuperFreeSpinsPromotionComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(SuperFreeSpinsPromotionComponent), null, null));
			dictionary.Add("SuperFreeSpinsPromotionMultiplierComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(SuperFreeSpinsPromotionMultiplierComponent), null, null));
			// This is the third entry pairing a state machine with the aliased
			// GameStateMachineComponent as Item3. Its key carries the FreeFallSlot namespace
			// prefix.
			dictionary.Add("Slots.FreeFallSlot.Components.GameStateMachineWithRecoveryComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(GameStateMachineWithRecoveryComponent), typeof(GameStateMachineComponent), null));



			// The prefixed key keeps this FreeFallSlot BalanceComponent apart from the
			// Slots.Components one under the plain key.
			dictionary.Add("Slots.FreeFallSlot.Components.BalanceComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.FreeFallSlot.Components.BalanceComponent), null, null));
			dictionary.Add("FreeFallEmotionsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeFallEmotionsComponent), null, null));


			// FreeFallReelEngineComponent pairs with ReelEngineComponent as Item3 and has no
			// array.
			dictionary.Add("FreeFallReelEngineComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(FreeFallReelEngineComponent), typeof(ReelEngineComponent), null));
			dictionary.Add("SimpleFreeFallActionPlanBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(SimpleFreeFallActionPlanBuilderComponent), null, null));
			// The key is a dotted namespace path, while the type resolves through the imported
			// FreeFallComponents.Animations namespace.
			dictionary.Add("Slots.Games.Common.FreeFallComponents.Animations.FreeFallRegularSpinAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeFallRegularSpinAnimationComponent), null, null));



			dictionary.Add("Slots.Games.Common.FreeFallComponents.Animations.FreeFallFreeSpinAnimationComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeFallFreeSpinAnimationComponent), null, null));
			// The key uses an "SM." prefix, and the type is written in full from the FreeFallSlot
			// popups namespace. This keeps it apart from the Games.Common
			// StartFreeSpinsPopupComponent.
			dictionary.Add("SM.Machines.Slots.FreeFallSlot.Components.PopupsComponents.StartFreeSpinsPopupComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.FreeFallSlot.Components.PopupsComponents.StartFreeSpinsPopupComponent), null, null));
			dictionary.Add("FaceliftFreeFallSkipBottomPanelComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FaceliftFreeFallSkipBottomPanelComponent), null, null));



			// This is the second key with MegaWinPopupComponent as Item3.
			dictionary.Add("FreeFallMegaWinPopupComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(FreeFallMegaWinPopupComponent), typeof(MegaWinPopupComponent), null));
			// This suffixed key maps to the same type as HmbChainPriorityFreefallController.
			dictionary.Add("HmbChainPriorityFreefallControllerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(HmbChainPriorityFreefallController), null, null));
			dictionary.Add("StartGameRequestorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StartGameRequestorComponent), null, null));


			dictionary.Add("FreeFallRespinRecoveryComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeFallRespinRecoveryComponent), null, null));
			// The FreeFallSlot StartGameRequestorComponent is written in full under a prefixed
			// key. The unqualified entry under StartGameRequestorComponent resolves through the
			// using directives.
			dictionary.Add("Slots.FreeFallSlot.Components.StartGameRequestorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.FreeFallSlot.Components.StartGameRequestorComponent), null, null));
			// This prefixed key maps to FreeFallRespinRecoveryComponent, the same type as the
			// FreeFallRespinRecoveryComponent key.
			dictionary.Add("Slots.FreeFallSlot.Components.RespinRecoveryComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeFallRespinRecoveryComponent), null, null));
			dictionary.Add("BonusBlinkActionPlanBuilderComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BonusBlinkActionPlanBuilderComponent), null, null));
			dictionary.Add("FreeSpinsLowSoundOnWinComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsLowSoundOnWinComponent), null, null));
			dictionary.Add("ScatterMinigameComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(ScatterMinigameComponent), null, null));
			dictionary.Add("StickyScatterPromotionInitializeComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StickyScatterPromotionInitializeComponent), null, null));
			dictionary.Add("FreeSpinsFromConfigIconEnumeratorComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(FreeSpinsFromConfigIconEnumeratorComponent), null, null));
			dictionary.Add("StickyScatterWildWithPromoComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StickyScatterWildWithPromoComponent), null, null));
			// The key spells the generic argument as text, angle brackets included. typeof here
			// names the closed generic type, so each type argument needs its own entry and exact
			// key.
			dictionary.Add("DefaultPromotionStartFreespinsPopupComponent<StickyScatterPromoRepository>", new Tuple<int, Type, Type, Type[]>(0, typeof(DefaultPromotionStartFreespinsPopupComponent<StickyScatterPromoRepository>), null, null));
			dictionary.Add("DefaultPromotionEndFreespinsPopupComponent<StickyScatterPromoRepository>", new Tuple<int, Type, Type, Type[]>(0, typeof(DefaultPromotionEndFreespinsPopupComponent<StickyScatterPromoRepository>), null, null));
			dictionary.Add("StickyScatterPromotionComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StickyScatterPromotionComponent), null, null));
			dictionary.Add("BasicPromotionPanelComponent<StickyScatterPromoRepository>", new Tuple<int, Type, Type, Type[]>(0, typeof(BasicPromotionPanelComponent<StickyScatterPromoRepository>), null, null));
			// This closed generic type uses NashvilleNightsPromoRepository, unlike the
			// StickyScatterPromoRepository entries above. The key spells the argument out in the
			// same way.
			dictionary.Add("PromotionsPayTableComponent<NashvilleNightsPromoRepository>", new Tuple<int, Type, Type, Type[]>(0, typeof(PromotionsPayTableComponent<NashvilleNightsPromoRepository>), null, null));
			dictionary.Add("CollectionsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(CollectionsComponent), null, null));
			// ITotalBetSegmentation is both Item3 and the array element. The progressive locker
			// entry that follows uses IProgressiveLock in the same way.
			dictionary.Add("SegmentationTotalBetComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(SegmentationTotalBetComponent), typeof(ITotalBetSegmentation), new Type[]
			{
				typeof(ITotalBetSegmentation)
			}));
			dictionary.Add("SegmentationTotalBetProgressiveLockerComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(SegmentationTotalBetProgressiveLockerComponent), typeof(IProgressiveLock), new Type[]
			{
				typeof(IProgressiveLock)
			}));
			dictionary.Add("PersonalJackpotsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(PersonalJackpotsComponent), null, null));
			dictionary.Add("CalendarComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(CalendarComponent), null, null));
			// MeritsComponent is written with its full Slots.Components.Merits namespace, which is
			// not imported.
			dictionary.Add("MeritsComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.Merits.MeritsComponent), null, null));
			dictionary.Add("BonusGameArtEngineComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BonusGameArtEngineComponent), null, null));
			// Item3 is the fully qualified FeatureManager.Contracts IFeature. This differs from
			// the "art" entry, which uses IFeatureProvider from the same namespace.
			dictionary.Add("BonusGameManagerComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BonusGameManagerComponent), typeof(BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts.IFeature), null));
			dictionary.Add("BonusGameStorageComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BonusGameStorageComponent), typeof(IBonusGameStorage), null));
			dictionary.Add("BonusGameFreeSpinsRewardComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BonusGameFreeSpinsRewardComponent), typeof(IBonusGameReward), null));
			// This key and the next two give IBonusGameDetector as Item3 to three different
			// detector types. Each has flag 1 and no array.
			dictionary.Add("BonusGameFeatureMessageDetectorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BonusGameFeatureMessageDetectorComponent), typeof(IBonusGameDetector), null));
			dictionary.Add("BonusGameSlotStartDetectorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BonusGameSlotStartDetectorComponent), typeof(IBonusGameDetector), null));
			dictionary.Add("BonusGamePostponedDetectorComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BonusGamePostponedDetectorComponent), typeof(IBonusGameDetector), null));
			dictionary.Add("StateMachineIdleResumeComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StateMachineIdleResumeComponent), null, null));
			dictionary.Add("MultiEngineFsBackgroundByModeIdComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(MultiEngineFsBackgroundByModeIdComponent), null, null));
			// Item3 is MultiEngineIconModelComponent, but the array holds IconModelComponent
			// instead of repeating Item3. It is the only array whose single element differs from
			// Item3.
			dictionary.Add("MultiEngineIconModelPerGameFieldComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(MultiEngineIconModelPerGameFieldComponent), typeof(MultiEngineIconModelComponent), new Type[]
			{
				typeof(IconModelComponent)
			}));
			dictionary.Add("EventBusDispatcherProxyComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(EventBusDispatcherProxyComponent), null, null));
			dictionary.Add("StopIconsAnimationReplacerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StopIconsAnimationReplacerComponent), null, null));
			dictionary.Add("StartBonusFreeSpinComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StartBonusFreeSpinComponent), null, null));
			// IBonusGameReward is also Item3 of BonusGameFreeSpinsRewardComponent, so two reward
			// types share one contract.
			dictionary.Add("BonusGameCoinsRewardComponent", new Tuple<int, Type, Type, Type[]>(1, typeof(BonusGameCoinsRewardComponent), typeof(IBonusGameReward), null));
			dictionary.Add("PersonalJackpotPanelManagerComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BRITEVEX.Machines.Slots.Components.PersonalJackpots.PersonalJackpotPanelManagerComponent), null, null));
			dictionary.Add("BetModeSwitcherComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(BetModeSwitcherComponent), null, null));
			dictionary.Add("StartExternalBonusGameComponent", new Tuple<int, Type, Type, Type[]>(0, typeof(StartExternalBonusGameComponent), null, null));
			// The dictionary is returned without being stored anywhere, so each caller gets its
			// own instance and may change it without affecting later calls.
			return dictionary;
		}

		/// <summary>
		/// Returns a new, empty dictionary of the same tuple shape as CreateFeatureMatrix. Code
		/// that combines the two tables therefore gains no entries and no duplicate-key conflicts
		/// from this method.
		/// </summary>
		public static Dictionary<string, Tuple<int, Type, Type, Type[]>> CreateFeatureMatrixAdded()
		{
			// The collection initializer lists no elements, so no Add calls run and no
			// ArgumentException can arise.
			return new Dictionary<string, Tuple<int, Type, Type, Type[]>>
			{ 
			};
		}
	}
}
