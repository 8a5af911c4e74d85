namespace BRITEVEX.GameNRE.Model {
    public enum FeaturesType {
        None = 0,
        MiniGame = 1,
        BonusGame = 2,
        FreeSpins = 3,
        Coins = 4,
        RandomWild = 5,
        WinMultiplier = 6,
        ChangeIcon = 7,
        ReelStrips = 8,
        GrowingIcon = 9,
        CatchingFrame = 10,
        JackPot = 11,
        NextGameFieldZones = 12,
        PrizePool = 13,
        ChangedProgress = 14,
        Checkpoint = 15,
        FinishedProgressive = 16,
        Combination = 17,
        Multiplier = 18,
        Respin = 19,
        FinishedRespin = 20,
        MoveIcon = 21,
        GameFields = 22,
        JackPotFeature = 23,
        AverageTotalBetReset = 24,
        PrizePoolReset = 25,
        FreeSpinsModeId = 26,
        DelayedPrizePool = 27,
        ProgressReset = 29,
        AverageBetId = 31,
        ResetedProgressive = 32,
        PersonalJackpotWon = 35,
        DelayedJackpot = 37,
        MinTotalBet = 1000,
        FeatureBet = 1001,
        Progressive = 1002,
        AverageTotalBet = 1003,
        JackpotType = 1004,
        CollectingItem = 1005,
        JackpotBetRanges = 1006,
        SmartTotalBets = 1007,
        Carts = 38,
        ExternalGame = 39,
        DynamicTextIcon = 40,
        BingoRandomEvent = 41,
        PositionTracker = 42,
        PositionTrackerMovesAwarded = 43,
        SuperWin = 44,
        ExternalCollections = 46,
        // The EXTERNAL_COLLECTION trigger's win type under the name CollectionsComponent gives it.
        Collection = ExternalCollections,
        DelayedPersonalJackpot = 47,
        BlastIconFeature = 48,
        LastBetInfo = 49,
        RemoteBonusGame = 50,
        DelayedFreeSpins = 51,
        AppliedRespins = 52,
        SwapIcons = 53,
        DeltaWin = 54,
        Booster = 56,
        AverageTotalBetValue = 58,
        PayLines = 59,

        // The names callers give the values above. The server sends a win type as a number or a name that
        // NreFeatureTriggerConverter reads with '_' dropped and case ignored, so these are the same values.
        FREE_SPINS = FreeSpins,
        FreeSpin = FreeSpins,
        BONUS_GAME = BonusGame,
        Minigame = MiniGame,
        COINS = Coins,
        MULTIPLIER = Multiplier,
        CHECKPOINT = Checkpoint,
        JACKPOT = JackPot,
        Jackpot = JackPot,
        GAME_FIELDS = GameFields,
        EXTERNAL_GAME = ExternalGame,
        BLAST_ICON_FEATURE = BlastIconFeature,
        MIN_TOTAL_BET = MinTotalBet,
        PROGRESSIVE = Progressive,
        JACKPOT_TYPE = JackpotType,
        COLLECTING_ITEM = CollectingItem,
        // CommonConstants.FeatureType.TypeMap pairs Progressive with the server's "PROGRESSIVE_FEATURE".
        PROGRESSIVE_FEATURE = Progressive,
        ProgressiveFeature = Progressive,
        // NreFeaturesTriggerExtensions reads these for the values it names (GetFreeSpinsModeIdValues,
        // GetReelStripsValues, GetMoveIconValues, GetPositionTrackerValues, GetNextGameFieldZonesValues,
        // GetJackPotTypeValues); the others with the value types the converter gives (NreProgressFinishedInfo, NreGameFields).
        FREE_SPIN_MODE_ID = FreeSpinsModeId,
        FreespinModeId = FreeSpinsModeId,
        ReelStrip = ReelStrips,
        SwitchReel = MoveIcon,
        Position = PositionTracker,
        FreeSpinsMultiplier = NextGameFieldZones,
        JackpotMultiplierFormula = JackpotType,
        ProgressFinished = FinishedProgressive,
        MULTI_ENGINE = GameFields,
        // MinTotalBetCollection reads the config's minimum total bets (ConfigToFeatureMessageConverter's "minTotalBet")
        // under this name.
        Int64Selection = MinTotalBet,

        // The machines' spin response models (JackpotModel, ProgressiveModel, RespinModel) name these win types
        // after what they read: the jackpot's award type, progressive and multiplier in the config triggers, the
        // won jackpot ids, a progressive's step, its checkpoints and their prizes, the respin's end.
        JackpotAwardType = JackpotType,
        // SegmentedMultipliersReelsJackpotModelInfoFactory: a progressive's award (the jackpot's award type) in the config triggers.
        PROGRESSIVE_AWARD = JackpotType,
        JackpotProgressive = Progressive,
        MultValue = Multiplier,
        JackpotWon = JackPot,
        ProgressStep = ChangedProgress,
        CheckpointsGroup = Checkpoint,
        Prize = PrizePool,
        FeatureModeTrigger = FinishedRespin,

        // The config triggers ConfigToFeatureMessageConverter builds from the start-game config: a value key or a sub config
        // gives the win type whose TypeMap name is the sub config's feature type (FEATURE_BET, PROGRESSIVE_FEATURE, JACKPOT,
        // CHECKPOINT) or the one the readers take (JackpotComponent: the jackpot's averageTotalBetId as AverageTotalBet;
        // JackpotWinChanceTooltip: the JACKPOT_BET_RANGES config's featureRanges as JackpotBetRanges).
        AVERAGE_TOTAL_BET_ID = AverageTotalBet,
        PROGRESSIVE_ID = Progressive,
        JACKPOT_ID = JackPot,
        FEATURE_BET_ID = FeatureBet,
        CHECKPOINT_TRACK = Checkpoint,
        FEATURE_RANGES = JackpotBetRanges,
        // JackpotWinAnticipationDataBuilder: the won jackpot, whose first value is an NrePersonalJackpotWon.
        PROGRESSIVE_WON = PersonalJackpotWon,

        // Win types whose first value is the id of what they start, as a mini game's (NreFeaturesTriggerExtensions'
        // GetIdByWinType): value chosen: no file of the sources gives it.
        Drop = 60,
        Lever = 61,
        // IsLastRespinCommand: the trigger that resets a feature after its last respin (read by name, as "FEATURE_RESET");
        // value chosen: no file of the sources gives it.
        FeatureReset = 62,

        // The older jackpot win types IsMachineJackpotPredicate reads (a jackpot shared with the neighbours, and
        // FancyCats 370's): value chosen: no file of the sources gives it.
        JackpotForNeighbors = 63,
        NoMatchWinCoordinates = 64,

        // The prize pool's reset as JackpotComponent names it (it reads NrePrizePoolReset values).
        JackpotPrizeReset = PrizePoolReset,

        // Win types single machines' data builders read (medals' merits, Queen of Hearts' bonus intro, the cash wheel's
        // result spin, personal jackpots, repeat win, sticky wild icons):
        // value chosen: no file of the sources gives it.
        Merit = 65,
        BonusGameIntro = 66,
        BonusCashWheelResultSpin = 67,
        PERSONAL_JACKPOTS = 68,
        RepeatWin = 69,
        IconWinStickyFeature = 70,

        // The spin lock feature CustomTotalWinInfoPresenter looks for among a response's features:
        // value chosen: no file of the sources gives it.
        SpinLock = 71,
        // A player's contribution to a progressive jackpot's prize pool (GetPrizePoolByJackpotIndex reads the jackpot's
        // prize pool through it): value chosen: no file of the sources gives it.
        Contribution = 72,

        // A bonus game started by a progressive jackpot (BonusGameFeatureMessageDetectorComponent takes the external
        // game infos of its values, as of EXTERNAL_GAME's; the server's name "PROGRESSIVE_JACKPOT" is read by name):
        // value chosen: no file of the sources gives it.
        ProgressiveJackpot = 76,
        PROGRESSIVE_JACKPOT = ProgressiveJackpot,

        // The roaming wild's moves (RoamingWildDataBuilder takes the MOVING_ICON triggers of this win type):
        // value chosen: no file of the sources gives it.
        ROAMING_WILD = 77,
        // The progressive's win types the Clash feature reads (ClashFeatureHelper, ClashBattleChangeValuesMonstersDataBuilder:
        // a progressive reset by a random transition, the checkpoint set of a multiplier and its value; the server sends
        // them by name, read with '_' dropped): value chosen: no file of the sources gives it.
        ProgressiveRandomTransitionToK = 90,
        ProgressiveSetsCheckpointMultiplierSet = 91,
        ProgressiveSetsCheckpointMultiplierValue = 92,
        PROGRESSIVE_RANDOM_TRANSITION_TO_K = ProgressiveRandomTransitionToK,
        PROGRESSIVE_SETS_CHECKPOINT_MULTIPLIER_SET = ProgressiveSetsCheckpointMultiplierSet,
        PROGRESSIVE_SETS_CHECKPOINT_MULTIPLIER_VALUE = ProgressiveSetsCheckpointMultiplierValue,

        // The win types the spin activity notification predicates look for (IsBonusPredicate: a user's bonus;
        // IsProgressiveFinishedPredicate: a progressive's grand jackpot, its bonus and the bonus' accrual):
        // value chosen: no file of the sources gives it.
        Bonus = 93,
        GrandJackpot = 94,
        ProgressiveBonus = 95,
        ProgressiveBonusAccrual = 96,

        // A jackpot checkpoint's prize as JackpotDataBuilderBase reads it: a win in coins, or a multiplier of the total bet
        // (the server's "WIN", "TOTAL_BET_MULTIPLIER"): value chosen: no file of the sources gives it.
        Win = 97,
        TotalBetMultiplier = 98,

        // The cash link's grand jackpot (CoinsGrabFeatureDataBuilderOld takes the progressive's user jackpot trigger of
        // this win type): value chosen: no file of the sources gives it.
        CashLinkJackpot0 = 99,
        // The triggers the extended state machine's feature managers take (BonusFeatureManagers: a feature the user
        // activated; ExternalBonusFeatureManagers: a bonus game of another machine), named in FeatureTypes:
        // value chosen: no file of the sources gives it.
        FeatureActiveTrigger = 103, // (99 is CashLinkJackpot0's)
        ExternalBonusFeatureTrigger = 100,
        // The config trigger that holds a bet range's feature bet (FeatureBetComponent sums its values for the range):
        // value chosen: no file of the sources gives it.
        FeatureTrigger = 101,
        // The moves of sticky icons (RoamingStickyWildWithMultipliersDataBuilder takes the MOVING_ICON triggers of this
        // win type, as RoamingWildDataBuilder takes ROAMING_WILD's): value chosen: no file of the sources gives it.
        StickyIcons = 102,
        // A wild's win (JackpotIconsWinlinesDataBuilder animates the jackpot icons on the lines when the spin has a trigger of
        // this win type): value chosen: no file of the sources gives it.
        WildWin = 104,
        // The progressive's reset as the progressive data builders name it (CalaveraProgressiveDataBuilder reads its
        // NreProgressReset values, as GetProgressResetValues reads ProgressReset's).
        PROGRESSIVE_RESET = ProgressReset,
        // A checkpoint's trail prize (CinderellaProgressiveDataBuilder takes the coins of the checkpoints of this win type
        // with GetCoinsValues, which reads Coins' values): the coins' win type.
        Trail = Coins,
        // A checkpoint's multiplier threshold (IndianEagleProgressiveDataBuilder reads a double from the checkpoint's
        // config trigger; the server's name "MULTIPLIER_THRESHOLD" is read with '_' dropped):
        // value chosen: no file of the sources gives it.
        MultiplierThreshold = 105,
        MULTIPLIER_THRESHOLD = MultiplierThreshold,
        // The config trigger of a progressive jackpot's bet coefficient (JackpotIndicationDataBuilderOld takes the
        // multiplier of the PROGRESSIVE_FEATURE trigger's UPDATE_COEF triggers): value chosen: no file of the sources gives it.
        UPDATE_COEF = 106,
    }
}
