/*
 * Exposes localized UI text as static string properties built in pairs. A ...Field property
 * returns the literal lookup key, and the property without that suffix passes the key to
 * TranslateString each time it is read, so no text is cached here. The static Translator starts as
 * a new Translator whose dictionary is empty. TextResourceService.Initialize replaces it with the
 * shared instance once translations.json has been parsed. Translator.GetString returns a key
 * unchanged when its dictionary has no entry for it, which is what every key gets before
 * initialization.
 */
namespace BRITEVEX.TextResources
{
    public static partial class AppResources
    {
        /// <summary>
        /// Only code inside this assembly can reassign this, as TextResourceService.Initialize does
        /// after loading. The initial value is a different object from the container's Translator
        /// singleton. Setting translations on that singleton therefore has no effect here until the
        /// assignment is made.
        /// </summary>
        public static ITranslator Translator { get; internal set; } = new Translator();

                /// <summary>
                /// Expression-bodied, so each read performs a new lookup. Code that stores the
                /// returned string keeps the text of that moment and will not see a later
                /// dictionary, which matters for strings read during startup before Initialize
                /// completes.
                /// </summary>
                public static string TriviaSpecialQuestion_LevelBoom =>
                    TranslateString(TriviaSpecialQuestion_LevelBoomField);

        /// <summary>
        /// The literal is the dictionary key and must match the key in translations.json character
        /// for character. The property name plays no part in lookup, so renaming the property is
        /// harmless while editing the string breaks the match. In every pair here the literal
        /// equals the property name minus its Field suffix.
        /// </summary>
        public static string TriviaSpecialQuestion_MegaBonanzaField =>
            "TriviaSpecialQuestion_MegaBonanza";

                /// <summary>
                /// This accessor reads the key through its Field sibling rather than repeating the
                /// literal, so the key text lives in one place.
                /// </summary>
                public static string TriviaSpecialQuestion_MegaBonanza =>
                    TranslateString(TriviaSpecialQuestion_MegaBonanzaField);

        public static string TriviaSpecialQuestion_SlotoCardsField =>
            "TriviaSpecialQuestion_SlotoCards";

                public static string TriviaSpecialQuestion_SlotoCards =>
                    TranslateString(TriviaSpecialQuestion_SlotoCardsField);

        public static string TriviaSpecialQuestion_StarDiceField =>
            "TriviaSpecialQuestion_StarDice";

                public static string TriviaSpecialQuestion_StarDice =>
                    TranslateString(TriviaSpecialQuestion_StarDiceField);

        /// <summary>
        /// Pairs are ordered by ordinal comparison of their keys, where uppercase letters precede
        /// '_' and '_' precedes lowercase. Trophies_ comes before TrophyMachine because 'i'
        /// precedes 'y', and TrophyMachineRefreshGame comes before TrophyMachine_WinLine... because
        /// 'R' precedes '_'.
        /// </summary>
        public static string Trophies_Locked_DescField =>
            "Trophies_Locked_Desc";

                public static string Trophies_Locked_Desc =>
                    TranslateString(Trophies_Locked_DescField);

        public static string TrophyMachineRefreshGameField =>
            "TrophyMachineRefreshGame";

                public static string TrophyMachineRefreshGame =>
                    TranslateString(TrophyMachineRefreshGameField);

        public static string TrophyMachineSomethingHappenedField =>
            "TrophyMachineSomethingHappened";

                public static string TrophyMachineSomethingHappened =>
                    TranslateString(TrophyMachineSomethingHappenedField);

        /// <summary>
        /// Singular and plural wordings are separate keys, and no property here takes a count, so
        /// the caller must pick the ..._Singular or ..._Plural accessor itself. Each form needs its
        /// own entry in translations.json; otherwise GetString yields the key name for that form
        /// only.
        /// </summary>
        public static string TrophyMachine_WinLineBlastPickPluralField =>
            "TrophyMachine_WinLineBlastPickPlural";

                public static string TrophyMachine_WinLineBlastPickPlural =>
                    TranslateString(TrophyMachine_WinLineBlastPickPluralField);

        public static string TrophyMachine_WinLineBlastPickSingularField =>
            "TrophyMachine_WinLineBlastPickSingular";

                public static string TrophyMachine_WinLineBlastPickSingular =>
                    TranslateString(TrophyMachine_WinLineBlastPickSingularField);

        public static string TrophyMachine_WinLineDiceRollPluralField =>
            "TrophyMachine_WinLineDiceRollPlural";

                public static string TrophyMachine_WinLineDiceRollPlural =>
                    TranslateString(TrophyMachine_WinLineDiceRollPluralField);

        public static string TrophyMachine_WinLineDiceRollSingularField =>
            "TrophyMachine_WinLineDiceRollSingular";

                public static string TrophyMachine_WinLineDiceRollSingular =>
                    TranslateString(TrophyMachine_WinLineDiceRollSingularField);

        public static string TrophyMachine_WinLineGemsPluralField =>
            "TrophyMachine_WinLineGemsPlural";

                public static string TrophyMachine_WinLineGemsPlural =>
                    TranslateString(TrophyMachine_WinLineGemsPluralField);

        public static string TrophyMachine_WinLineGemsSingularField =>
            "TrophyMachine_WinLineGemsSingular";

                public static string TrophyMachine_WinLineGemsSingular =>
                    TranslateString(TrophyMachine_WinLineGemsSingularField);

        public static string TrophyMachine_WinLineGoldCardPluralField =>
            "TrophyMachine_WinLineGoldCardPlural";

                public static string TrophyMachine_WinLineGoldCardPlural =>
                    TranslateString(TrophyMachine_WinLineGoldCardPluralField);

        public static string TrophyMachine_WinLineGoldCardSingularField =>
            "TrophyMachine_WinLineGoldCardSingular";

                public static string TrophyMachine_WinLineGoldCardSingular =>
                    TranslateString(TrophyMachine_WinLineGoldCardSingularField);

        public static string TrophyMachine_WinLineHintPluralField =>
            "TrophyMachine_WinLineHintPlural";

                public static string TrophyMachine_WinLineHintPlural =>
                    TranslateString(TrophyMachine_WinLineHintPluralField);

        public static string TrophyMachine_WinLineHintSingularField =>
            "TrophyMachine_WinLineHintSingular";

                public static string TrophyMachine_WinLineHintSingular =>
                    TranslateString(TrophyMachine_WinLineHintSingularField);

        public static string TrophyMachine_WinLineLevelBoomPluralField =>
            "TrophyMachine_WinLineLevelBoomPlural";

                public static string TrophyMachine_WinLineLevelBoomPlural =>
                    TranslateString(TrophyMachine_WinLineLevelBoomPluralField);

        public static string TrophyMachine_WinLineLevelBoomSingularField =>
            "TrophyMachine_WinLineLevelBoomSingular";

                public static string TrophyMachine_WinLineLevelBoomSingular =>
                    TranslateString(TrophyMachine_WinLineLevelBoomSingularField);

        public static string TrophyMachine_WinLineMegaBonanzaPluralField =>
            "TrophyMachine_WinLineMegaBonanzaPlural";

                public static string TrophyMachine_WinLineMegaBonanzaPlural =>
                    TranslateString(TrophyMachine_WinLineMegaBonanzaPluralField);

        public static string TrophyMachine_WinLineMegaBonanzaSingularField =>
            "TrophyMachine_WinLineMegaBonanzaSingular";

                public static string TrophyMachine_WinLineMegaBonanzaSingular =>
                    TranslateString(TrophyMachine_WinLineMegaBonanzaSingularField);

        /// <summary>
        /// Unlike the surrounding win-line keys, this one has a single form with no Singular/Plural
        /// split.
        /// </summary>
        public static string TrophyMachine_WinLineOtherField =>
            "TrophyMachine_WinLineOther";

                public static string TrophyMachine_WinLineOther =>
                    TranslateString(TrophyMachine_WinLineOtherField);

        public static string TrophyMachine_WinLineSlotoCardsPackPluralField =>
            "TrophyMachine_WinLineSlotoCardsPackPlural";

                public static string TrophyMachine_WinLineSlotoCardsPackPlural =>
                    TranslateString(TrophyMachine_WinLineSlotoCardsPackPluralField);

        public static string TrophyMachine_WinLineSlotoCardsPackSingularField =>
            "TrophyMachine_WinLineSlotoCardsPackSingular";

                public static string TrophyMachine_WinLineSlotoCardsPackSingular =>
                    TranslateString(TrophyMachine_WinLineSlotoCardsPackSingularField);

        public static string TrophyMachine_WinLineSlotoClubPointsPluralField =>
            "TrophyMachine_WinLineSlotoClubPointsPlural";

                public static string TrophyMachine_WinLineSlotoClubPointsPlural =>
                    TranslateString(TrophyMachine_WinLineSlotoClubPointsPluralField);

        public static string TrophyMachine_WinLineSlotoClubPointsSingularField =>
            "TrophyMachine_WinLineSlotoClubPointsSingular";

                public static string TrophyMachine_WinLineSlotoClubPointsSingular =>
                    TranslateString(TrophyMachine_WinLineSlotoClubPointsSingularField);

        public static string TrophyMachine_WinLineStarDicePluralField =>
            "TrophyMachine_WinLineStarDicePlural";

                public static string TrophyMachine_WinLineStarDicePlural =>
                    TranslateString(TrophyMachine_WinLineStarDicePluralField);

        public static string TrophyMachine_WinLineStarDiceSingularField =>
            "TrophyMachine_WinLineStarDiceSingular";

                public static string TrophyMachine_WinLineStarDiceSingular =>
                    TranslateString(TrophyMachine_WinLineStarDiceSingularField);

        public static string TrophyMachine_WinLineTrainTicketPluralField =>
            "TrophyMachine_WinLineTrainTicketPlural";

                public static string TrophyMachine_WinLineTrainTicketPlural =>
                    TranslateString(TrophyMachine_WinLineTrainTicketPluralField);

        public static string TrophyMachine_WinLineTrainTicketSingularField =>
            "TrophyMachine_WinLineTrainTicketSingular";

                public static string TrophyMachine_WinLineTrainTicketSingular =>
                    TranslateString(TrophyMachine_WinLineTrainTicketSingularField);

        public static string TrophyMachine_WinLineWildCardPluralField =>
            "TrophyMachine_WinLineWildCardPlural";

                public static string TrophyMachine_WinLineWildCardPlural =>
                    TranslateString(TrophyMachine_WinLineWildCardPluralField);

        public static string TrophyMachine_WinLineWildCardSingularField =>
            "TrophyMachine_WinLineWildCardSingular";

                public static string TrophyMachine_WinLineWildCardSingular =>
                    TranslateString(TrophyMachine_WinLineWildCardSingularField);

        /// <summary>
        /// The with-name and without-name variants are separate keys. Neither accessor takes
        /// arguments, so any name handling and the choice between them rest with the caller.
        /// </summary>
        public static string TrsInfoTooltipWithNameField =>
            "TrsInfoTooltipWithName";

                public static string TrsInfoTooltipWithName =>
                    TranslateString(TrsInfoTooltipWithNameField);

        public static string TrsInfoTooltipWithoutNameField =>
            "TrsInfoTooltipWithoutName";

                public static string TrsInfoTooltipWithoutName =>
                    TranslateString(TrsInfoTooltipWithoutNameField);

        public static string TurboSpecialBonus1HrTooltipTextField =>
            "TurboSpecialBonus1HrTooltipText";

                public static string TurboSpecialBonus1HrTooltipText =>
                    TranslateString(TurboSpecialBonus1HrTooltipTextField);

        public static string TurboSpecialBonusTooltipTextField =>
            "TurboSpecialBonusTooltipText";

                public static string TurboSpecialBonusTooltipText =>
                    TranslateString(TurboSpecialBonusTooltipTextField);

        /// <summary>
        /// GetString throws only for a null key, and every key literal here is non-null. A missing
        /// entry for this or any other key therefore yields the key name instead of an exception.
        /// </summary>
        public static string UnknownItunesStoreErrorField =>
            "UnknownItunesStoreError";

                public static string UnknownItunesStoreError =>
                    TranslateString(UnknownItunesStoreErrorField);

        public static string UnlockAtLevelField =>
            "UnlockAtLevel";

                public static string UnlockAtLevel =>
                    TranslateString(UnlockAtLevelField);

        /// <summary>
        /// Upper_X sorts before Upper_X_Exclamation because, in ordinal order, a key that is a
        /// prefix of another comes first.
        /// </summary>
        public static string Upper_XField =>
            "Upper_X";

                public static string Upper_X =>
                    TranslateString(Upper_XField);

        public static string Upper_X_ExclamationField =>
            "Upper_X_Exclamation";

                public static string Upper_X_Exclamation =>
                    TranslateString(Upper_X_ExclamationField);

        public static string VerifyFailLessField =>
            "VerifyFailLess";

                public static string VerifyFailLess =>
                    TranslateString(VerifyFailLessField);

        public static string VerifyFailMoreField =>
            "VerifyFailMore";

                public static string VerifyFailMore =>
                    TranslateString(VerifyFailMoreField);

        public static string WallOopsPopupBodyField =>
            "WallOopsPopupBody";

                public static string WallOopsPopupBody =>
                    TranslateString(WallOopsPopupBodyField);

        public static string WallTextItemAdminRoleField =>
            "WallTextItemAdminRole";

                public static string WallTextItemAdminRole =>
                    TranslateString(WallTextItemAdminRoleField);

        /// <summary>
        /// Within each pair Plural precedes Singular only because 'P' sorts before 'S'; the order
        /// carries no meaning for lookup.
        /// </summary>
        public static string Wall_CardsTradeArena_Ask_LimitationPluralTextField =>
            "Wall_CardsTradeArena_Ask_LimitationPluralText";

                public static string Wall_CardsTradeArena_Ask_LimitationPluralText =>
                    TranslateString(Wall_CardsTradeArena_Ask_LimitationPluralTextField);

        public static string Wall_CardsTradeArena_Ask_LimitationSingularTextField =>
            "Wall_CardsTradeArena_Ask_LimitationSingularText";

                public static string Wall_CardsTradeArena_Ask_LimitationSingularText =>
                    TranslateString(Wall_CardsTradeArena_Ask_LimitationSingularTextField);

        public static string Wall_InviteJoin_SlotoCardField =>
            "Wall_InviteJoin_SlotoCard";

                public static string Wall_InviteJoin_SlotoCard =>
                    TranslateString(Wall_InviteJoin_SlotoCardField);

        /// <summary>
        /// WelcomeScreen_... sorts ahead of Welcome_bonus_splash_text because 'S' (code 83)
        /// precedes '_' (code 95). The key's mixed-case segment must be kept exactly, since the
        /// deserialized dictionary compares keys case-sensitively.
        /// </summary>
        public static string WelcomeScreen_renvatraPlayersNumberTextField =>
            "WelcomeScreen_renvatraPlayersNumberText";

                public static string WelcomeScreen_renvatraPlayersNumberText =>
                    TranslateString(WelcomeScreen_renvatraPlayersNumberTextField);

        public static string Welcome_bonus_splash_textField =>
            "Welcome_bonus_splash_text";

                public static string Welcome_bonus_splash_text =>
                    TranslateString(Welcome_bonus_splash_textField);

        public static string WheelOfStarsMaintenanceField =>
            "WheelOfStarsMaintenance";

                public static string WheelOfStarsMaintenance =>
                    TranslateString(WheelOfStarsMaintenanceField);

        public static string WildCardRewardField =>
            "WildCardReward";

                public static string WildCardReward =>
                    TranslateString(WildCardRewardField);

        public static string WildCardRewardCollectField =>
            "WildCardRewardCollect";

                public static string WildCardRewardCollect =>
                    TranslateString(WildCardRewardCollectField);

        /// <summary>
        /// WinToRank precedes Winner_upperCase because ordinal order puts uppercase 'T' (84) before
        /// lowercase 'n' (110), unlike an alphabetical sort that ignores case.
        /// </summary>
        public static string WinToRankField =>
            "WinToRank";

                public static string WinToRank =>
                    TranslateString(WinToRankField);

        public static string Winner_upperCaseField =>
            "Winner_upperCase";

                public static string Winner_upperCase =>
                    TranslateString(Winner_upperCaseField);

        public static string XHunt_OfferTextField =>
            "XHunt_OfferText";

                public static string XHunt_OfferText =>
                    TranslateString(XHunt_OfferTextField);

        /// <summary>
        /// The day, days and time-only timer texts are three independent keys. Picking among them
        /// is the caller's job, as nothing here inspects a time value.
        /// </summary>
        public static string XHunt_Timer_DayOnlyField =>
            "XHunt_Timer_DayOnly";

                public static string XHunt_Timer_DayOnly =>
                    TranslateString(XHunt_Timer_DayOnlyField);

        public static string XHunt_Timer_DaysOnlyField =>
            "XHunt_Timer_DaysOnly";

                public static string XHunt_Timer_DaysOnly =>
                    TranslateString(XHunt_Timer_DaysOnlyField);

        public static string XHunt_Timer_TimeOnlyField =>
            "XHunt_Timer_TimeOnly";

                public static string XHunt_Timer_TimeOnly =>
                    TranslateString(XHunt_Timer_TimeOnlyField);

        /// <summary>
        /// Five X_blastExtraPicks keys cover the amount, singular, plural and
        /// capitalized-with-number variants. Capitalization lives in the translated text itself,
        /// since these accessors return whatever the dictionary holds without changing case.
        /// </summary>
        public static string X_blastExtraPicksAmountField =>
            "X_blastExtraPicksAmount";

                public static string X_blastExtraPicksAmount =>
                    TranslateString(X_blastExtraPicksAmountField);

        public static string X_blastExtraPicksPluralField =>
            "X_blastExtraPicksPlural";

                public static string X_blastExtraPicksPlural =>
                    TranslateString(X_blastExtraPicksPluralField);

        public static string X_blastExtraPicksPluralFirstCapitalWithNumberField =>
            "X_blastExtraPicksPluralFirstCapitalWithNumber";

                public static string X_blastExtraPicksPluralFirstCapitalWithNumber =>
                    TranslateString(X_blastExtraPicksPluralFirstCapitalWithNumberField);

        public static string X_blastExtraPicksSingularField =>
            "X_blastExtraPicksSingular";

                public static string X_blastExtraPicksSingular =>
                    TranslateString(X_blastExtraPicksSingularField);

        public static string X_blastExtraPicksSingularFirstCapitalWithNumberField =>
            "X_blastExtraPicksSingularFirstCapitalWithNumber";

                public static string X_blastExtraPicksSingularFirstCapitalWithNumber =>
                    TranslateString(X_blastExtraPicksSingularFirstCapitalWithNumberField);

        /// <summary>
        /// Keys are exposed as static properties, not const fields, so they cannot be used as case
        /// labels, attribute arguments or default parameter values. Compare against them with == or
        /// string.Equals instead.
        /// </summary>
        public static string YesField =>
            "Yes";

                public static string Yes =>
                    TranslateString(YesField);

        public static string YouWereNotChargedField =>
            "YouWereNotCharged";

                public static string YouWereNotCharged =>
                    TranslateString(YouWereNotChargedField);

        /// <summary>
        /// YouWereNotCharged comes before You_Got_... and YourPurchaseIsInProcess because 'W'
        /// precedes '_' and '_' precedes 'r' in ordinal order.
        /// </summary>
        public static string You_Got_CoinsField =>
            "You_Got_Coins";

                public static string You_Got_Coins =>
                    TranslateString(You_Got_CoinsField);

        public static string You_Got_Sloto_BucksField =>
            "You_Got_Sloto_Bucks";

                public static string You_Got_Sloto_Bucks =>
                    TranslateString(You_Got_Sloto_BucksField);

        /// <summary>
        /// A new entry needs both halves, the ...Field key property and its accessor, placed at its
        /// ordinal position. It also needs an entry under the same key in translations.json, or the
        /// text shown will be the key itself.
        /// </summary>
        public static string YourPurchaseIsInProcessField =>
            "YourPurchaseIsInProcess";

                public static string YourPurchaseIsInProcess =>
                    TranslateString(YourPurchaseIsInProcessField);

    }
}
