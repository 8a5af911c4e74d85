// ReSharper disable once CheckNamespace
namespace BRITEVEX.TextResources
{
    public static partial class AppResources
    {
        public static string CollectiblesPrizesAlbumLine2
        {
            get
            {
                return TranslateString(CollectiblesPrizesAlbumLine2Field);
            }
        }

        /// <summary>
        /// The literal below, not the property name, is the key handed to TranslateString. Renaming
        /// this property leaves lookups unchanged, while editing the string changes which key is
        /// looked up.
        /// </summary>
        public static string CollectiblesPrizesSecondAlbumLineField
        {
            get
            {
                return "CollectiblesPrizesSecondAlbumLine";
            }
        }
        /// <summary>
        /// Reads its key through CollectiblesPrizesSecondAlbumLineField instead of repeating the
        /// literal, so the two members stay in step if that literal is edited.
        /// </summary>
        public static string CollectiblesPrizesSecondAlbumLine
        {
            get
            {
                // Every read calls TranslateString again, because the getter keeps no copy of the
                // text. Two reads in a row therefore make two calls.
                return TranslateString(CollectiblesPrizesSecondAlbumLineField);
            }
        }

        /// <summary>
        /// Returns the same constant on every call and reads no state. As in each pair in this
        /// file, the key equals the property name with the Field suffix removed.
        /// </summary>
        public static string CollectiblesPrizesSetLine1Field
        {
            get
            {
                return "CollectiblesPrizesSetLine1";
            }
        }
        /// <summary>
        /// There is no null check, default or fallback here: whatever TranslateString returns for
        /// this key is what callers get.
        /// </summary>
        public static string CollectiblesPrizesSetLine1
        {
            get
            {
                return TranslateString(CollectiblesPrizesSetLine1Field);
            }
        }

        /// <summary>
        /// Because this is a property and not a const, the key cannot be used as an attribute
        /// argument or a switch case label. A caller needing that would have to copy the literal.
        /// </summary>
        public static string CollectiblesPrizesSetLine2Field
        {
            get
            {
                return "CollectiblesPrizesSetLine2";
            }
        }
        /// <summary>
        /// The getter takes no arguments, so it inserts no values into the text. Any counts or
        /// names the text needs must be filled in by the caller after it returns.
        /// </summary>
        public static string CollectiblesPrizesSetLine2
        {
            get
            {
                return TranslateString(CollectiblesPrizesSetLine2Field);
            }
        }

        /// <summary>
        /// The Title pair below uses a different literal. Nothing here builds one key from the
        /// other, so each must match its own entry.
        /// </summary>
        public static string CollectiblesReceiveCardsSharingField
        {
            get
            {
                return "CollectiblesReceiveCardsSharing";
            }
        }
        /// <summary>
        /// The translated text comes only from TranslateString. This getter adds no prefix, suffix
        /// or trimming to it.
        /// </summary>
        public static string CollectiblesReceiveCardsSharing
        {
            get
            {
                return TranslateString(CollectiblesReceiveCardsSharingField);
            }
        }

        /// <summary>
        /// The literal ends in Title while the key above does not. Both must be kept distinct, or
        /// both properties would pass the same key.
        /// </summary>
        public static string CollectiblesReceiveCardsSharingTitleField
        {
            get
            {
                return "CollectiblesReceiveCardsSharingTitle";
            }
        }
        /// <summary>
        /// Delegates to TranslateString with the key from CollectiblesReceiveCardsSharingTitleField
        /// and returns its result as is.
        /// </summary>
        public static string CollectiblesReceiveCardsSharingTitle
        {
            get
            {
                return TranslateString(CollectiblesReceiveCardsSharingTitleField);
            }
        }

        /// <summary>
        /// The key is a compile-time literal, so searching the code for this exact string finds
        /// every place it is spelled out by hand.
        /// </summary>
        public static string CollectiblesRulesAlbumExpiryDateField
        {
            get
            {
                return "CollectiblesRulesAlbumExpiryDate";
            }
        }
        /// <summary>
        /// The getter has no date parameter, so it cannot fill in an expiry date itself. Any date
        /// shown with this text has to be supplied by the caller.
        /// </summary>
        public static string CollectiblesRulesAlbumExpiryDate
        {
            get
            {
                return TranslateString(CollectiblesRulesAlbumExpiryDateField);
            }
        }

        /// <summary>
        /// This literal is returned unchanged on every call. Keep it character for character, since
        /// even a case change produces a different key string.
        /// </summary>
        public static string CollectiblesRulesTryToFinishTheAlbumField
        {
            get
            {
                return "CollectiblesRulesTryToFinishTheAlbum";
            }
        }
        /// <summary>
        /// Each access performs a fresh TranslateString call with
        /// CollectiblesRulesTryToFinishTheAlbumField. Nothing in this class remembers the previous
        /// result.
        /// </summary>
        public static string CollectiblesRulesTryToFinishTheAlbum
        {
            get
            {
                return TranslateString(CollectiblesRulesTryToFinishTheAlbumField);
            }
        }

        /// <summary>
        /// This is the base key of the group that follows. The three keys after it add
        /// _All_Star_Pack, _Free_Golden_Spin and _Wild_Card, and none of them is built from this
        /// one at run time.
        /// </summary>
        public static string CollectiblesSetCompleteBrandedTxtField
        {
            get
            {
                return "CollectiblesSetCompleteBrandedTxt";
            }
        }
        /// <summary>
        /// Returns TranslateString's answer for the base key. The suffixed variants below are
        /// separate properties, not arguments to this one.
        /// </summary>
        public static string CollectiblesSetCompleteBrandedTxt
        {
            get
            {
                return TranslateString(CollectiblesSetCompleteBrandedTxtField);
            }
        }

        /// <summary>
        /// The suffix is part of the literal itself. Nothing here concatenates it onto
        /// CollectiblesSetCompleteBrandedTxtField.
        /// </summary>
        public static string CollectiblesSetCompleteBrandedTxt_All_Star_PackField
        {
            get
            {
                return "CollectiblesSetCompleteBrandedTxt_All_Star_Pack";
            }
        }
        /// <summary>
        /// Passes the suffixed key to TranslateString, so choosing this text over the base one is
        /// the caller's decision.
        /// </summary>
        public static string CollectiblesSetCompleteBrandedTxt_All_Star_Pack
        {
            get
            {
                return TranslateString(CollectiblesSetCompleteBrandedTxt_All_Star_PackField);
            }
        }

        /// <summary>
        /// The underscores in this literal are part of the key and must stay exactly as written for
        /// the lookup string to match.
        /// </summary>
        public static string CollectiblesSetCompleteBrandedTxt_Free_Golden_SpinField
        {
            get
            {
                return "CollectiblesSetCompleteBrandedTxt_Free_Golden_Spin";
            }
        }
        /// <summary>
        /// A caller picks this property by name. The class offers no lookup that maps a prize kind
        /// to one of these variants.
        /// </summary>
        public static string CollectiblesSetCompleteBrandedTxt_Free_Golden_Spin
        {
            get
            {
                return TranslateString(CollectiblesSetCompleteBrandedTxt_Free_Golden_SpinField);
            }
        }

        /// <summary>
        /// This is the last suffixed variant of the branded set-complete key. Like the others, it
        /// is a fixed literal returned unchanged on every call.
        /// </summary>
        public static string CollectiblesSetCompleteBrandedTxt_Wild_CardField
        {
            get
            {
                return "CollectiblesSetCompleteBrandedTxt_Wild_Card";
            }
        }
        /// <summary>
        /// Forwards the _Wild_Card key to TranslateString and passes back whatever comes out, with
        /// no processing.
        /// </summary>
        public static string CollectiblesSetCompleteBrandedTxt_Wild_Card
        {
            get
            {
                return TranslateString(CollectiblesSetCompleteBrandedTxt_Wild_CardField);
            }
        }

        /// <summary>
        /// The key mixes underscores and camel case as written. It is a plain literal, so no naming
        /// convention is enforced by code.
        /// </summary>
        public static string CollectiblesSetComplete_Bonus_Collect_ErrorField
        {
            get
            {
                return "CollectiblesSetComplete_Bonus_Collect_Error";
            }
        }
        /// <summary>
        /// Returns the translated text for this key. Any formatting or display of the error is left
        /// to whoever reads it.
        /// </summary>
        public static string CollectiblesSetComplete_Bonus_Collect_Error
        {
            get
            {
                return TranslateString(CollectiblesSetComplete_Bonus_Collect_ErrorField);
            }
        }

        /// <summary>
        /// The same constant is returned on each call. The value is immutable, since C# strings
        /// cannot be changed after creation.
        /// </summary>
        public static string CollectiblesSetPopupWasTextField
        {
            get
            {
                return "CollectiblesSetPopupWasText";
            }
        }
        /// <summary>
        /// Looks up this key on every read through TranslateString, with no stored copy in between.
        /// </summary>
        public static string CollectiblesSetPopupWasText
        {
            get
            {
                return TranslateString(CollectiblesSetPopupWasTextField);
            }
        }

        /// <summary>
        /// This key is a shorter sibling of CollectiblesReceiveCardsSharingField above. They are
        /// distinct literals and are looked up independently.
        /// </summary>
        public static string CollectiblesSharingField
        {
            get
            {
                return "CollectiblesSharing";
            }
        }
        /// <summary>
        /// The result is whatever TranslateString returns for CollectiblesSharingField. This getter
        /// cannot fail on its own apart from that call.
        /// </summary>
        public static string CollectiblesSharing
        {
            get
            {
                return TranslateString(CollectiblesSharingField);
            }
        }

        /// <summary>
        /// The value matches the property name minus Field. Keeping that rule lets a maintainer
        /// find the translated property from the key and back.
        /// </summary>
        public static string CollectiblesSharingTitleField
        {
            get
            {
                return "CollectiblesSharingTitle";
            }
        }
        /// <summary>
        /// Passes the title key to TranslateString. The body text and the title come from two
        /// separate calls if both are read.
        /// </summary>
        public static string CollectiblesSharingTitle
        {
            get
            {
                return TranslateString(CollectiblesSharingTitleField);
            }
        }

        /// <summary>
        /// The literal carries three name segments joined by underscores. They are not split or
        /// parsed anywhere in this class.
        /// </summary>
        public static string Collectibles_BigCard_AskBtnShareToolTipField
        {
            get
            {
                return "Collectibles_BigCard_AskBtnShareToolTip";
            }
        }
        /// <summary>
        /// Every read forwards this key unchanged to TranslateString and returns the result
        /// directly.
        /// </summary>
        public static string Collectibles_BigCard_AskBtnShareToolTip
        {
            get
            {
                return TranslateString(Collectibles_BigCard_AskBtnShareToolTipField);
            }
        }

        /// <summary>
        /// This key and the EveryWedge key below share the Collectibles_CraftingPreview_ChooseCard
        /// prefix but are two unrelated literals to this code.
        /// </summary>
        public static string Collectibles_CraftingPreview_ChooseCardDynamicTextField
        {
            get
            {
                return "Collectibles_CraftingPreview_ChooseCardDynamicText";
            }
        }
        /// <summary>
        /// The getter takes no arguments, so any dynamic part of the displayed text has to be
        /// supplied by the caller. Nothing is substituted here.
        /// </summary>
        public static string Collectibles_CraftingPreview_ChooseCardDynamicText
        {
            get
            {
                return TranslateString(Collectibles_CraftingPreview_ChooseCardDynamicTextField);
            }
        }

        /// <summary>
        /// This is a distinct key from the Dynamic one above. Swapping the two literals would swap
        /// which text each property returns.
        /// </summary>
        public static string Collectibles_CraftingPreview_ChooseCardEveryWedgeTextField
        {
            get
            {
                return "Collectibles_CraftingPreview_ChooseCardEveryWedgeText";
            }
        }
        /// <summary>
        /// The result is forwarded straight from TranslateString, with no caching between reads.
        /// </summary>
        public static string Collectibles_CraftingPreview_ChooseCardEveryWedgeText
        {
            get
            {
                return TranslateString(Collectibles_CraftingPreview_ChooseCardEveryWedgeTextField);
            }
        }

        /// <summary>
        /// This is the first of a run of Collectibles_ReceivedPackagePopup_Ace keys. Each has its
        /// own literal and none is computed from a shared prefix.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceDefaultField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceDefault";
            }
        }
        /// <summary>
        /// A caller chooses among these Ace properties by name. This class has no selector that
        /// takes a source or an index.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceDefault
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceDefaultField);
            }
        }

        /// <summary>
        /// The literal is returned unchanged. Editing it changes the key passed by
        /// Collectibles_ReceivedPackagePopup_AceLevelUp.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceLevelUpField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceLevelUp";
            }
        }
        /// <summary>
        /// Calls TranslateString with the LevelUp key on each read and stores nothing.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceLevelUp
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceLevelUpField);
            }
        }

        /// <summary>
        /// The value equals the property name minus the Field suffix, following the rule used for
        /// every pair here.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceLottoBonusField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceLottoBonus";
            }
        }
        /// <summary>
        /// This getter only forwards its key. What TranslateString does when the key has no entry
        /// decides what callers see.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceLottoBonus
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceLottoBonusField);
            }
        }

        /// <summary>
        /// The literal is fixed at build time. Callers that need the raw key, for example to pass
        /// it elsewhere, read this property instead of the translated one.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceMissionsField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceMissions";
            }
        }
        /// <summary>
        /// Returns the translated Missions text with no extra formatting applied.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceMissions
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceMissionsField);
            }
        }

        /// <summary>
        /// The word inside this literal is kept exactly as written, since the key must match
        /// character for character.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceSlotoClubField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceSlotoClub";
            }
        }
        /// <summary>
        /// Each read makes its own TranslateString call with this key.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceSlotoClub
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceSlotoClubField);
            }
        }

        /// <summary>
        /// This literal is the longest of the Ace group. Length has no effect here, because the
        /// string is passed through whole.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceSnakesAndLaddersField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceSnakesAndLadders";
            }
        }
        /// <summary>
        /// Forwards the key to TranslateString and returns its result unchanged.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceSnakesAndLadders
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceSnakesAndLaddersField);
            }
        }

        /// <summary>
        /// This is a separate key from the other Ace entries. Removing it would not affect lookups
        /// for its neighbours.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceSpinMachineField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceSpinMachine";
            }
        }
        /// <summary>
        /// Returns TranslateString's answer for the SpinMachine key on every access.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceSpinMachine
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceSpinMachineField);
            }
        }

        /// <summary>
        /// The literal is returned on each call, so the key never changes while the program runs.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceTournamaniaField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceTournamania";
            }
        }
        /// <summary>
        /// The getter has no fallback, so a null or empty result from TranslateString reaches the
        /// caller as is.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceTournamania
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceTournamaniaField);
            }
        }

        /// <summary>
        /// This is the last of the Ace keys in this run. Like each of them, it maps one property to
        /// one literal.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceTriviaField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_AceTrivia";
            }
        }
        /// <summary>
        /// Looks up the Trivia key on each read, with no stored value.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_AceTrivia
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_AceTriviaField);
            }
        }

        /// <summary>
        /// Unlike the entries above, this key has no Ace segment. It is still looked up the same
        /// way, with the same call.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_ChallengesField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_Challenges";
            }
        }
        /// <summary>
        /// Returns the translated text for the Challenges key directly.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_Challenges
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_ChallengesField);
            }
        }

        /// <summary>
        /// The key is returned verbatim on each call.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_DashBarField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_DashBar";
            }
        }
        /// <summary>
        /// Each access forwards Collectibles_ReceivedPackagePopup_DashBarField to TranslateString.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_DashBar
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_DashBarField);
            }
        }

        /// <summary>
        /// This is one more fixed key in the ReceivedPackagePopup group. Nothing iterates over the
        /// group, so each property must be referenced by name.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_HeroPackField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_HeroPack";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for the HeroPack key without change.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_HeroPack
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_HeroPackField);
            }
        }

        /// <summary>
        /// This key differs from CollectiblesSetCompleteBrandedTxt_Wild_CardField above. The two
        /// wild card texts are separate entries with separate literals.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_WildCardField
        {
            get
            {
                return "Collectibles_ReceivedPackagePopup_WildCard";
            }
        }
        /// <summary>
        /// Passes the WildCard key to TranslateString on every read.
        /// </summary>
        public static string Collectibles_ReceivedPackagePopup_WildCard
        {
            get
            {
                return TranslateString(Collectibles_ReceivedPackagePopup_WildCardField);
            }
        }

        /// <summary>
        /// This literal begins with Collections rather than Collectibles. The prefix is part of the
        /// key and must stay as written.
        /// </summary>
        public static string Collections_RewardErrorPopup_TextField
        {
            get
            {
                return "Collections_RewardErrorPopup_Text";
            }
        }
        /// <summary>
        /// Returns the translated error text. This getter raises no error itself and adds nothing
        /// to the text.
        /// </summary>
        public static string Collections_RewardErrorPopup_Text
        {
            get
            {
                return TranslateString(Collections_RewardErrorPopup_TextField);
            }
        }

        /// <summary>
        /// The key is returned as is. The name segments inside it are used as they stand and are
        /// not interpreted anywhere here.
        /// </summary>
        public static string ComeToPlayRenvatraField
        {
            get
            {
                return "ComeToPlayRenvatra";
            }
        }
        /// <summary>
        /// Calls TranslateString with this key on each read.
        /// </summary>
        public static string ComeToPlayRenvatra
        {
            get
            {
                return TranslateString(ComeToPlayRenvatraField);
            }
        }

        /// <summary>
        /// Here the key keeps underscores between words. The literal, not any naming rule, decides
        /// the string passed on.
        /// </summary>
        public static string Come_Back_TomorrowField
        {
            get
            {
                return "Come_Back_Tomorrow";
            }
        }
        /// <summary>
        /// The getter takes no time or date argument, so the text cannot reflect when the player
        /// may return unless the caller adds that.
        /// </summary>
        public static string Come_Back_Tomorrow
        {
            get
            {
                return TranslateString(Come_Back_TomorrowField);
            }
        }

        /// <summary>
        /// This is a distinct key from CompleteFreeSpinsSharingTitleField below. Each of the two is
        /// looked up on its own.
        /// </summary>
        public static string CompleteFreeSpinsSharingField
        {
            get
            {
                return "CompleteFreeSpinsSharing";
            }
        }
        /// <summary>
        /// Forwards the sharing key to TranslateString and returns its output.
        /// </summary>
        public static string CompleteFreeSpinsSharing
        {
            get
            {
                return TranslateString(CompleteFreeSpinsSharingField);
            }
        }

        /// <summary>
        /// The literal adds Title to the key above. Both must stay distinct for the body and the
        /// title to differ.
        /// </summary>
        public static string CompleteFreeSpinsSharingTitleField
        {
            get
            {
                return "CompleteFreeSpinsSharingTitle";
            }
        }
        /// <summary>
        /// Each read calls TranslateString afresh with the title key.
        /// </summary>
        public static string CompleteFreeSpinsSharingTitle
        {
            get
            {
                return TranslateString(CompleteFreeSpinsSharingTitleField);
            }
        }

        /// <summary>
        /// The same literal is returned on every call, with no state involved.
        /// </summary>
        public static string ContestPrizeGiftTitleField
        {
            get
            {
                return "ContestPrizeGiftTitle";
            }
        }
        /// <summary>
        /// Returns the translated text for ContestPrizeGiftTitleField, unchanged.
        /// </summary>
        public static string ContestPrizeGiftTitle
        {
            get
            {
                return TranslateString(ContestPrizeGiftTitleField);
            }
        }

        /// <summary>
        /// The key is paired with the ContestWinSharingTitle key below. Neither literal is derived
        /// from the other.
        /// </summary>
        public static string ContestWinSharingField
        {
            get
            {
                return "ContestWinSharing";
            }
        }
        /// <summary>
        /// Forwards to TranslateString on each access, with no caching.
        /// </summary>
        public static string ContestWinSharing
        {
            get
            {
                return TranslateString(ContestWinSharingField);
            }
        }

        /// <summary>
        /// The literal ends in Title. Editing it would change only the title lookup and leave
        /// ContestWinSharing alone.
        /// </summary>
        public static string ContestWinSharingTitleField
        {
            get
            {
                return "ContestWinSharingTitle";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for the title key directly.
        /// </summary>
        public static string ContestWinSharingTitle
        {
            get
            {
                return TranslateString(ContestWinSharingTitleField);
            }
        }

        /// <summary>
        /// This literal has three underscore-joined segments. They are kept whole and never split.
        /// </summary>
        public static string Contest_AceIndication_TooltipTextField
        {
            get
            {
                return "Contest_AceIndication_TooltipText";
            }
        }
        /// <summary>
        /// The result goes back to the caller exactly as TranslateString produced it.
        /// </summary>
        public static string Contest_AceIndication_TooltipText
        {
            get
            {
                return TranslateString(Contest_AceIndication_TooltipTextField);
            }
        }

        /// <summary>
        /// The literal keeps its spelling exactly, since it is the key. The ToolTip key below
        /// extends this same string with a suffix.
        /// </summary>
        public static string Crafting_BenefitForCompletAlbumField
        {
            get
            {
                return "Crafting_BenefitForCompletAlbum";
            }
        }
        /// <summary>
        /// Each read forwards this key to TranslateString.
        /// </summary>
        public static string Crafting_BenefitForCompletAlbum
        {
            get
            {
                return TranslateString(Crafting_BenefitForCompletAlbumField);
            }
        }

        /// <summary>
        /// This literal is the one above plus ToolTip. The suffix is written out in full, not
        /// appended at run time.
        /// </summary>
        public static string Crafting_BenefitForCompletAlbumToolTipField
        {
            get
            {
                return "Crafting_BenefitForCompletAlbumToolTip";
            }
        }
        /// <summary>
        /// Returns the translated tooltip text. Any display timing is up to the caller.
        /// </summary>
        public static string Crafting_BenefitForCompletAlbumToolTip
        {
            get
            {
                return TranslateString(Crafting_BenefitForCompletAlbumToolTipField);
            }
        }

        /// <summary>
        /// The getter takes no percentage value. A number shown alongside this text must be
        /// inserted by the caller.
        /// </summary>
        public static string Crafting_BenefitPercentField
        {
            get
            {
                return "Crafting_BenefitPercent";
            }
        }
        /// <summary>
        /// Forwards the key and returns the translation without inserting any value.
        /// </summary>
        public static string Crafting_BenefitPercent
        {
            get
            {
                return TranslateString(Crafting_BenefitPercentField);
            }
        }

        /// <summary>
        /// The Plural and Singular star keys are separate. Because these getters take no count,
        /// picking one by quantity is left to the caller, for example the singular key for 1 and
        /// the plural key for 2.
        /// </summary>
        public static string Crafting_PluralStarsField
        {
            get
            {
                return "Crafting_PluralStars";
            }
        }
        /// <summary>
        /// Returns TranslateString's text for the plural key.
        /// </summary>
        public static string Crafting_PluralStars
        {
            get
            {
                return TranslateString(Crafting_PluralStarsField);
            }
        }

        /// <summary>
        /// The literal is returned unchanged on each call.
        /// </summary>
        public static string Crafting_Preview_CoinsField
        {
            get
            {
                return "Crafting_Preview_Coins";
            }
        }
        /// <summary>
        /// The getter accepts no coin amount, so any amount has to be added by the caller.
        /// </summary>
        public static string Crafting_Preview_Coins
        {
            get
            {
                return TranslateString(Crafting_Preview_CoinsField);
            }
        }

        /// <summary>
        /// This is a separate key from Crafting_Preview_StarsField below. The range and single
        /// forms are different literals.
        /// </summary>
        public static string Crafting_Preview_RangeStarsField
        {
            get
            {
                return "Crafting_Preview_RangeStars";
            }
        }
        /// <summary>
        /// Takes no bounds, so the low and high values of any range are the caller's job.
        /// </summary>
        public static string Crafting_Preview_RangeStars
        {
            get
            {
                return TranslateString(Crafting_Preview_RangeStarsField);
            }
        }

        /// <summary>
        /// The literal is returned as written on every access.
        /// </summary>
        public static string Crafting_Preview_StarsField
        {
            get
            {
                return "Crafting_Preview_Stars";
            }
        }
        /// <summary>
        /// Calls TranslateString with this key each time it is read.
        /// </summary>
        public static string Crafting_Preview_Stars
        {
            get
            {
                return TranslateString(Crafting_Preview_StarsField);
            }
        }

        /// <summary>
        /// This key is distinct from Crafting_Preview_StarsField even though both mention stars.
        /// Each reaches TranslateString separately.
        /// </summary>
        public static string Crafting_Preview_YouHaveStarsField
        {
            get
            {
                return "Crafting_Preview_YouHaveStars";
            }
        }
        /// <summary>
        /// Returns the translated text as is, with no count filled in here.
        /// </summary>
        public static string Crafting_Preview_YouHaveStars
        {
            get
            {
                return TranslateString(Crafting_Preview_YouHaveStarsField);
            }
        }

        /// <summary>
        /// The literal is kept character for character, since any change gives a different key
        /// string.
        /// </summary>
        public static string Crafting_SelectedCart_WinUpField
        {
            get
            {
                return "Crafting_SelectedCart_WinUp";
            }
        }
        /// <summary>
        /// Forwards this key to TranslateString on each read.
        /// </summary>
        public static string Crafting_SelectedCart_WinUp
        {
            get
            {
                return TranslateString(Crafting_SelectedCart_WinUpField);
            }
        }

        /// <summary>
        /// This is the singular counterpart of Crafting_PluralStarsField. Choosing between the two
        /// happens outside these getters.
        /// </summary>
        public static string Crafting_SingularStarField
        {
            get
            {
                return "Crafting_SingularStar";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for the singular key.
        /// </summary>
        public static string Crafting_SingularStar
        {
            get
            {
                return TranslateString(Crafting_SingularStarField);
            }
        }

        /// <summary>
        /// The key has a SkinV2 variant two pairs below. Both exist side by side, and nothing here
        /// picks one based on a skin.
        /// </summary>
        public static string Crafting_ToolTipFirstLineField
        {
            get
            {
                return "Crafting_ToolTipFirstLine";
            }
        }
        /// <summary>
        /// Each read makes a fresh TranslateString call.
        /// </summary>
        public static string Crafting_ToolTipFirstLine
        {
            get
            {
                return TranslateString(Crafting_ToolTipFirstLineField);
            }
        }

        /// <summary>
        /// The literal is the first-line key plus SkinV2. Which of the two a caller reads decides
        /// which text is shown.
        /// </summary>
        public static string Crafting_ToolTipFirstLineSkinV2Field
        {
            get
            {
                return "Crafting_ToolTipFirstLineSkinV2";
            }
        }
        /// <summary>
        /// Forwards the SkinV2 key and returns the translation unchanged.
        /// </summary>
        public static string Crafting_ToolTipFirstLineSkinV2
        {
            get
            {
                return TranslateString(Crafting_ToolTipFirstLineSkinV2Field);
            }
        }

        /// <summary>
        /// This is the second-line key. It is separate from the first line, so the two lines are
        /// looked up independently.
        /// </summary>
        public static string Crafting_ToolTipSecondLineField
        {
            get
            {
                return "Crafting_ToolTipSecondLine";
            }
        }
        /// <summary>
        /// Returns the translated second line directly.
        /// </summary>
        public static string Crafting_ToolTipSecondLine
        {
            get
            {
                return TranslateString(Crafting_ToolTipSecondLineField);
            }
        }

        /// <summary>
        /// This is the SkinV2 variant of the second-line key, again a separate literal.
        /// </summary>
        public static string Crafting_ToolTipSecondLineSkinV2Field
        {
            get
            {
                return "Crafting_ToolTipSecondLineSkinV2";
            }
        }
        /// <summary>
        /// Calls TranslateString with the SkinV2 second-line key on every access.
        /// </summary>
        public static string Crafting_ToolTipSecondLineSkinV2
        {
            get
            {
                return TranslateString(Crafting_ToolTipSecondLineSkinV2Field);
            }
        }

        /// <summary>
        /// This key differs from Crafting_SelectedCart_WinUpField above, which ends in WinUp
        /// without To. They are distinct strings.
        /// </summary>
        public static string Crafting_Wheel_WinUpToField
        {
            get
            {
                return "Crafting_Wheel_WinUpTo";
            }
        }
        /// <summary>
        /// Takes no amount, so any upper bound shown must be supplied by the caller.
        /// </summary>
        public static string Crafting_Wheel_WinUpTo
        {
            get
            {
                return TranslateString(Crafting_Wheel_WinUpToField);
            }
        }

        /// <summary>
        /// The literal is returned on each call without change.
        /// </summary>
        public static string Crafting_Wheel_YouWonCoinsField
        {
            get
            {
                return "Crafting_Wheel_YouWonCoins";
            }
        }
        /// <summary>
        /// Returns the translated text. Any coin count has to be added by whoever displays it.
        /// </summary>
        public static string Crafting_Wheel_YouWonCoins
        {
            get
            {
                return TranslateString(Crafting_Wheel_YouWonCoinsField);
            }
        }

        /// <summary>
        /// The currency keys that follow are plain literals. Nothing here chooses one by locale or
        /// platform, so callers read the one they need by name.
        /// </summary>
        public static string CurrencyCodeEuroField
        {
            get
            {
                return "CurrencyCodeEuro";
            }
        }
        /// <summary>
        /// Forwards the euro code key to TranslateString and returns the result.
        /// </summary>
        public static string CurrencyCodeEuro
        {
            get
            {
                return TranslateString(CurrencyCodeEuroField);
            }
        }

        /// <summary>
        /// The language segment inside the literal is part of the key itself. No culture value is
        /// read to build it.
        /// </summary>
        public static string CurrencyCodeForEnRenvatraField
        {
            get
            {
                return "CurrencyCodeForEnRenvatra";
            }
        }
        /// <summary>
        /// Each read calls TranslateString afresh, so the getter keeps no per-language copy.
        /// </summary>
        public static string CurrencyCodeForEnRenvatra
        {
            get
            {
                return TranslateString(CurrencyCodeForEnRenvatraField);
            }
        }

        /// <summary>
        /// This key differs from the En one only in its language segment.
        /// </summary>
        public static string CurrencyCodeForJaRenvatraField
        {
            get
            {
                return "CurrencyCodeForJaRenvatra";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for this key unchanged.
        /// </summary>
        public static string CurrencyCodeForJaRenvatra
        {
            get
            {
                return TranslateString(CurrencyCodeForJaRenvatraField);
            }
        }

        /// <summary>
        /// This is another fixed literal. Adding a language would need a new pair, since keys are
        /// not composed from parts.
        /// </summary>
        public static string CurrencyCodeForRuRenvatraField
        {
            get
            {
                return "CurrencyCodeForRuRenvatra";
            }
        }
        /// <summary>
        /// Forwards the key on each access.
        /// </summary>
        public static string CurrencyCodeForRuRenvatra
        {
            get
            {
                return TranslateString(CurrencyCodeForRuRenvatraField);
            }
        }

        /// <summary>
        /// This literal follows the same pattern as the three above, with its own segment.
        /// </summary>
        public static string CurrencyCodeForTwRenvatraField
        {
            get
            {
                return "CurrencyCodeForTwRenvatra";
            }
        }
        /// <summary>
        /// Returns the translated text directly.
        /// </summary>
        public static string CurrencyCodeForTwRenvatra
        {
            get
            {
                return TranslateString(CurrencyCodeForTwRenvatraField);
            }
        }

        /// <summary>
        /// The currency-for-web keys are separate literals and are not derived from the currency
        /// code keys above.
        /// </summary>
        public static string CurrencyForWebMailruField
        {
            get
            {
                return "CurrencyForWebMailru";
            }
        }
        /// <summary>
        /// Calls TranslateString with this key on every read.
        /// </summary>
        public static string CurrencyForWebMailru
        {
            get
            {
                return TranslateString(CurrencyForWebMailruField);
            }
        }

        /// <summary>
        /// The literal is returned unchanged on each call.
        /// </summary>
        public static string CurrencyForWebOdnoklassnikiField
        {
            get
            {
                return "CurrencyForWebOdnoklassniki";
            }
        }
        /// <summary>
        /// Forwards the key and hands back TranslateString's result.
        /// </summary>
        public static string CurrencyForWebOdnoklassniki
        {
            get
            {
                return TranslateString(CurrencyForWebOdnoklassnikiField);
            }
        }

        /// <summary>
        /// This is a fixed key string. Editing it changes only this lookup.
        /// </summary>
        public static string CurrencyForWebVkontakteField
        {
            get
            {
                return "CurrencyForWebVkontakte";
            }
        }
        /// <summary>
        /// Each access makes its own TranslateString call.
        /// </summary>
        public static string CurrencyForWebVkontakte
        {
            get
            {
                return TranslateString(CurrencyForWebVkontakteField);
            }
        }

        /// <summary>
        /// The literal is returned as written.
        /// </summary>
        public static string CurrencyForWebYahooJapanField
        {
            get
            {
                return "CurrencyForWebYahooJapan";
            }
        }
        /// <summary>
        /// Returns the translated value without change.
        /// </summary>
        public static string CurrencyForWebYahooJapan
        {
            get
            {
                return TranslateString(CurrencyForWebYahooJapanField);
            }
        }

        /// <summary>
        /// The currency sign keys start here. The getter does not produce a symbol itself; the text
        /// comes only from TranslateString.
        /// </summary>
        public static string CurrencySignDollarField
        {
            get
            {
                return "CurrencySignDollar";
            }
        }
        /// <summary>
        /// Forwards the dollar sign key and returns whatever TranslateString gives.
        /// </summary>
        public static string CurrencySignDollar
        {
            get
            {
                return TranslateString(CurrencySignDollarField);
            }
        }

        /// <summary>
        /// This sign key is separate from CurrencyCodeEuroField above. Code and sign are two
        /// different lookups.
        /// </summary>
        public static string CurrencySignEuroField
        {
            get
            {
                return "CurrencySignEuro";
            }
        }
        /// <summary>
        /// Returns the translated euro sign text.
        /// </summary>
        public static string CurrencySignEuro
        {
            get
            {
                return TranslateString(CurrencySignEuroField);
            }
        }

        /// <summary>
        /// This sign key mirrors CurrencyCodeForEnRenvatraField but is its own literal, so the two
        /// can differ.
        /// </summary>
        public static string CurrencySignForEnRenvatraField
        {
            get
            {
                return "CurrencySignForEnRenvatra";
            }
        }
        /// <summary>
        /// Each read calls TranslateString with this key.
        /// </summary>
        public static string CurrencySignForEnRenvatra
        {
            get
            {
                return TranslateString(CurrencySignForEnRenvatraField);
            }
        }

        /// <summary>
        /// The literal differs from the En sign key only in its language segment.
        /// </summary>
        public static string CurrencySignForJaRenvatraField
        {
            get
            {
                return "CurrencySignForJaRenvatra";
            }
        }
        /// <summary>
        /// Returns TranslateString's result unchanged.
        /// </summary>
        public static string CurrencySignForJaRenvatra
        {
            get
            {
                return TranslateString(CurrencySignForJaRenvatraField);
            }
        }

        /// <summary>
        /// This is a fixed sign key and is not built from a culture name.
        /// </summary>
        public static string CurrencySignForRuRenvatraField
        {
            get
            {
                return "CurrencySignForRuRenvatra";
            }
        }
        /// <summary>
        /// Forwards the key on each access.
        /// </summary>
        public static string CurrencySignForRuRenvatra
        {
            get
            {
                return TranslateString(CurrencySignForRuRenvatraField);
            }
        }

        /// <summary>
        /// The literal is returned as is.
        /// </summary>
        public static string CurrencySignForTwRenvatraField
        {
            get
            {
                return "CurrencySignForTwRenvatra";
            }
        }
        /// <summary>
        /// Returns the translated sign text directly.
        /// </summary>
        public static string CurrencySignForTwRenvatra
        {
            get
            {
                return TranslateString(CurrencySignForTwRenvatraField);
            }
        }

        /// <summary>
        /// This sign key parallels CurrencyForWebMailruField above but is a separate literal.
        /// </summary>
        public static string CurrencySignForWebMailruField
        {
            get
            {
                return "CurrencySignForWebMailru";
            }
        }
        /// <summary>
        /// Calls TranslateString with this key on every read.
        /// </summary>
        public static string CurrencySignForWebMailru
        {
            get
            {
                return TranslateString(CurrencySignForWebMailruField);
            }
        }

        /// <summary>
        /// The literal is returned unchanged on each call.
        /// </summary>
        public static string CurrencySignForWebOdnoklassnikiField
        {
            get
            {
                return "CurrencySignForWebOdnoklassniki";
            }
        }
        /// <summary>
        /// Forwards the key and returns the result.
        /// </summary>
        public static string CurrencySignForWebOdnoklassniki
        {
            get
            {
                return TranslateString(CurrencySignForWebOdnoklassnikiField);
            }
        }

        /// <summary>
        /// This sign key has no matching currency-for-web key above. Sign and currency keys are not
        /// paired by code.
        /// </summary>
        public static string CurrencySignForWebSpilGamesField
        {
            get
            {
                return "CurrencySignForWebSpilGames";
            }
        }
        /// <summary>
        /// Each access makes a new TranslateString call.
        /// </summary>
        public static string CurrencySignForWebSpilGames
        {
            get
            {
                return TranslateString(CurrencySignForWebSpilGamesField);
            }
        }

        /// <summary>
        /// This is a fixed key, returned verbatim.
        /// </summary>
        public static string CurrencySignForWebVkontakteField
        {
            get
            {
                return "CurrencySignForWebVkontakte";
            }
        }
        /// <summary>
        /// Returns TranslateString's answer for this key.
        /// </summary>
        public static string CurrencySignForWebVkontakte
        {
            get
            {
                return TranslateString(CurrencySignForWebVkontakteField);
            }
        }

        /// <summary>
        /// The literal is returned as written.
        /// </summary>
        public static string CurrencySignForWebYahooJapanField
        {
            get
            {
                return "CurrencySignForWebYahooJapan";
            }
        }
        /// <summary>
        /// Forwards the key and passes back the translation.
        /// </summary>
        public static string CurrencySignForWebYahooJapan
        {
            get
            {
                return TranslateString(CurrencySignForWebYahooJapanField);
            }
        }

        /// <summary>
        /// The Ruble, TaiwanDollar and Yen keys below are named by currency rather than by
        /// language. Each is still a separate literal.
        /// </summary>
        public static string CurrencySignRubleField
        {
            get
            {
                return "CurrencySignRuble";
            }
        }
        /// <summary>
        /// Returns the translated ruble sign text unchanged.
        /// </summary>
        public static string CurrencySignRuble
        {
            get
            {
                return TranslateString(CurrencySignRubleField);
            }
        }

        /// <summary>
        /// This literal is returned on every call.
        /// </summary>
        public static string CurrencySignTaiwanDollarField
        {
            get
            {
                return "CurrencySignTaiwanDollar";
            }
        }
        /// <summary>
        /// Calls TranslateString with this key each time it is read.
        /// </summary>
        public static string CurrencySignTaiwanDollar
        {
            get
            {
                return TranslateString(CurrencySignTaiwanDollarField);
            }
        }

        /// <summary>
        /// The yen sign key is one more independent literal.
        /// </summary>
        public static string CurrencySignYenField
        {
            get
            {
                return "CurrencySignYen";
            }
        }
        /// <summary>
        /// Returns TranslateString's result directly.
        /// </summary>
        public static string CurrencySignYen
        {
            get
            {
                return TranslateString(CurrencySignYenField);
            }
        }

        /// <summary>
        /// This key differs from the one in the next pair only by the s after Spin:
        /// freeSpinRemaining versus freeSpinsRemaining. Dropping or adding that letter switches
        /// which text is fetched.
        /// </summary>
        public static string Custom_freeSpinRemainingTxt_FreeSpinField
        {
            get
            {
                return "Custom_freeSpinRemainingTxt_FreeSpin";
            }
        }
        /// <summary>
        /// The getter takes no count, so picking this key or the freeSpins one, for example for 1
        /// versus 5 remaining, is up to the caller.
        /// </summary>
        public static string Custom_freeSpinRemainingTxt_FreeSpin
        {
            get
            {
                return TranslateString(Custom_freeSpinRemainingTxt_FreeSpinField);
            }
        }

        /// <summary>
        /// This is the freeSpins form of the key above, a separate literal.
        /// </summary>
        public static string Custom_freeSpinsRemainingTxt_FreeSpinField
        {
            get
            {
                return "Custom_freeSpinsRemainingTxt_FreeSpin";
            }
        }
        /// <summary>
        /// Forwards this key to TranslateString on every read.
        /// </summary>
        public static string Custom_freeSpinsRemainingTxt_FreeSpin
        {
            get
            {
                return TranslateString(Custom_freeSpinsRemainingTxt_FreeSpinField);
            }
        }

        /// <summary>
        /// The literal is returned unchanged.
        /// </summary>
        public static string Customer_SupportField
        {
            get
            {
                return "Customer_Support";
            }
        }
        /// <summary>
        /// Returns the translated text with nothing added.
        /// </summary>
        public static string Customer_Support
        {
            get
            {
                return TranslateString(Customer_SupportField);
            }
        }

        /// <summary>
        /// The line0 and line1 keys are two literals. Nothing here builds them from a line number,
        /// so both must be read by name.
        /// </summary>
        public static string Daily_Missions_AllCompleted_line0Field
        {
            get
            {
                return "Daily_Missions_AllCompleted_line0";
            }
        }
        /// <summary>
        /// Each read calls TranslateString with the line0 key.
        /// </summary>
        public static string Daily_Missions_AllCompleted_line0
        {
            get
            {
                return TranslateString(Daily_Missions_AllCompleted_line0Field);
            }
        }

        /// <summary>
        /// This is the line1 key. Callers combine the two lines themselves if they need both.
        /// </summary>
        public static string Daily_Missions_AllCompleted_line1Field
        {
            get
            {
                return "Daily_Missions_AllCompleted_line1";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for line1.
        /// </summary>
        public static string Daily_Missions_AllCompleted_line1
        {
            get
            {
                return TranslateString(Daily_Missions_AllCompleted_line1Field);
            }
        }

        /// <summary>
        /// The literal is kept exactly as spelled, since it is the key passed on.
        /// </summary>
        public static string Daily_Missions_AllreadyCollectedErrorPopupField
        {
            get
            {
                return "Daily_Missions_AllreadyCollectedErrorPopup";
            }
        }
        /// <summary>
        /// Forwards the key and returns the translation unchanged.
        /// </summary>
        public static string Daily_Missions_AllreadyCollectedErrorPopup
        {
            get
            {
                return TranslateString(Daily_Missions_AllreadyCollectedErrorPopupField);
            }
        }

        /// <summary>
        /// This is a fixed literal, returned on each call.
        /// </summary>
        public static string Daily_Missions_BunchOfPrizesField
        {
            get
            {
                return "Daily_Missions_BunchOfPrizes";
            }
        }
        /// <summary>
        /// Each access makes a fresh TranslateString call.
        /// </summary>
        public static string Daily_Missions_BunchOfPrizes
        {
            get
            {
                return TranslateString(Daily_Missions_BunchOfPrizesField);
            }
        }

        /// <summary>
        /// Txt0 through Txt6 are seven separate literals. No member here takes an index, so a
        /// caller holding a number must map it to one of these properties itself.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt0Field
        {
            get
            {
                return "Daily_Missions_CompletedItemTxt0";
            }
        }
        /// <summary>
        /// Returns the translated text for Txt0.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt0
        {
            get
            {
                return TranslateString(Daily_Missions_CompletedItemTxt0Field);
            }
        }

        /// <summary>
        /// This is the second of the numbered keys, index 1.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt1Field
        {
            get
            {
                return "Daily_Missions_CompletedItemTxt1";
            }
        }
        /// <summary>
        /// Forwards the Txt1 key to TranslateString.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt1
        {
            get
            {
                return TranslateString(Daily_Missions_CompletedItemTxt1Field);
            }
        }

        /// <summary>
        /// This is numbered key 2, an independent literal.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt2Field
        {
            get
            {
                return "Daily_Missions_CompletedItemTxt2";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for Txt2.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt2
        {
            get
            {
                return TranslateString(Daily_Missions_CompletedItemTxt2Field);
            }
        }

        /// <summary>
        /// This is numbered key 3.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt3Field
        {
            get
            {
                return "Daily_Missions_CompletedItemTxt3";
            }
        }
        /// <summary>
        /// Calls TranslateString with the Txt3 key on each read.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt3
        {
            get
            {
                return TranslateString(Daily_Missions_CompletedItemTxt3Field);
            }
        }

        /// <summary>
        /// This is numbered key 4.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt4Field
        {
            get
            {
                return "Daily_Missions_CompletedItemTxt4";
            }
        }
        /// <summary>
        /// Returns the translated Txt4 text.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt4
        {
            get
            {
                return TranslateString(Daily_Missions_CompletedItemTxt4Field);
            }
        }

        /// <summary>
        /// This is numbered key 5.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt5Field
        {
            get
            {
                return "Daily_Missions_CompletedItemTxt5";
            }
        }
        /// <summary>
        /// Forwards the Txt5 key on every access.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt5
        {
            get
            {
                return TranslateString(Daily_Missions_CompletedItemTxt5Field);
            }
        }

        /// <summary>
        /// Numbered key 6 is the last of the seven, so an index of 7 has no property here.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt6Field
        {
            get
            {
                return "Daily_Missions_CompletedItemTxt6";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for Txt6.
        /// </summary>
        public static string Daily_Missions_CompletedItemTxt6
        {
            get
            {
                return TranslateString(Daily_Missions_CompletedItemTxt6Field);
            }
        }

        /// <summary>
        /// The line0 and line1 error text keys are separate literals, read independently.
        /// </summary>
        public static string Daily_Missions_ErrorPopupText_line0Field
        {
            get
            {
                return "Daily_Missions_ErrorPopupText_line0";
            }
        }
        /// <summary>
        /// Each read forwards the line0 key.
        /// </summary>
        public static string Daily_Missions_ErrorPopupText_line0
        {
            get
            {
                return TranslateString(Daily_Missions_ErrorPopupText_line0Field);
            }
        }

        /// <summary>
        /// This is the line1 key for the same error text.
        /// </summary>
        public static string Daily_Missions_ErrorPopupText_line1Field
        {
            get
            {
                return "Daily_Missions_ErrorPopupText_line1";
            }
        }
        /// <summary>
        /// Returns the translated line1 text unchanged.
        /// </summary>
        public static string Daily_Missions_ErrorPopupText_line1
        {
            get
            {
                return TranslateString(Daily_Missions_ErrorPopupText_line1Field);
            }
        }

        /// <summary>
        /// The literal is returned on each call.
        /// </summary>
        public static string Daily_Missions_ExpiredField
        {
            get
            {
                return "Daily_Missions_Expired";
            }
        }
        /// <summary>
        /// Forwards the key and hands back the result.
        /// </summary>
        public static string Daily_Missions_Expired
        {
            get
            {
                return TranslateString(Daily_Missions_ExpiredField);
            }
        }

        /// <summary>
        /// This is a fixed key string.
        /// </summary>
        public static string Daily_Missions_GetExtraSpinsField
        {
            get
            {
                return "Daily_Missions_GetExtraSpins";
            }
        }
        /// <summary>
        /// Takes no spin count, so any number must be added by the caller.
        /// </summary>
        public static string Daily_Missions_GetExtraSpins
        {
            get
            {
                return TranslateString(Daily_Missions_GetExtraSpinsField);
            }
        }

        /// <summary>
        /// The literal is returned unchanged.
        /// </summary>
        public static string Daily_Missions_Gift_NameField
        {
            get
            {
                return "Daily_Missions_Gift_Name";
            }
        }
        /// <summary>
        /// Calls TranslateString with this key each time.
        /// </summary>
        public static string Daily_Missions_Gift_Name
        {
            get
            {
                return TranslateString(Daily_Missions_Gift_NameField);
            }
        }

        /// <summary>
        /// This is one key with no numbered variants, unlike the CompletedItemTxt series.
        /// </summary>
        public static string Daily_Missions_LockedItemTxtField
        {
            get
            {
                return "Daily_Missions_LockedItemTxt";
            }
        }
        /// <summary>
        /// Returns the translated text directly.
        /// </summary>
        public static string Daily_Missions_LockedItemTxt
        {
            get
            {
                return TranslateString(Daily_Missions_LockedItemTxtField);
            }
        }

        /// <summary>
        /// The complete and default title keys below are separate literals. Choosing between them
        /// is up to the caller.
        /// </summary>
        public static string Daily_Missions_Points_title_completeField
        {
            get
            {
                return "Daily_Missions_Points_title_complete";
            }
        }
        /// <summary>
        /// Forwards the complete-title key to TranslateString.
        /// </summary>
        public static string Daily_Missions_Points_title_complete
        {
            get
            {
                return TranslateString(Daily_Missions_Points_title_completeField);
            }
        }

        /// <summary>
        /// This is the default counterpart of the key above.
        /// </summary>
        public static string Daily_Missions_Points_title_defaultField
        {
            get
            {
                return "Daily_Missions_Points_title_default";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for the default title.
        /// </summary>
        public static string Daily_Missions_Points_title_default
        {
            get
            {
                return TranslateString(Daily_Missions_Points_title_defaultField);
            }
        }

        /// <summary>
        /// The Active and Locked description keys are distinct literals.
        /// </summary>
        public static string Daily_Missions_PowerChallengeActiveDescField
        {
            get
            {
                return "Daily_Missions_PowerChallengeActiveDesc";
            }
        }
        /// <summary>
        /// Each read calls TranslateString with the Active key.
        /// </summary>
        public static string Daily_Missions_PowerChallengeActiveDesc
        {
            get
            {
                return TranslateString(Daily_Missions_PowerChallengeActiveDescField);
            }
        }

        /// <summary>
        /// This is the Locked form of the description key.
        /// </summary>
        public static string Daily_Missions_PowerChallengeLockedDescField
        {
            get
            {
                return "Daily_Missions_PowerChallengeLockedDesc";
            }
        }
        /// <summary>
        /// Returns the translated Locked description.
        /// </summary>
        public static string Daily_Missions_PowerChallengeLockedDesc
        {
            get
            {
                return TranslateString(Daily_Missions_PowerChallengeLockedDescField);
            }
        }

        /// <summary>
        /// Like the other line0 and line1 keys, these two are read separately by name.
        /// </summary>
        public static string Daily_Missions_RewardErrorPopup_line0Field
        {
            get
            {
                return "Daily_Missions_RewardErrorPopup_line0";
            }
        }
        /// <summary>
        /// Forwards the line0 key on every access.
        /// </summary>
        public static string Daily_Missions_RewardErrorPopup_line0
        {
            get
            {
                return TranslateString(Daily_Missions_RewardErrorPopup_line0Field);
            }
        }

        /// <summary>
        /// This is the line1 key for the reward error text.
        /// </summary>
        public static string Daily_Missions_RewardErrorPopup_line1Field
        {
            get
            {
                return "Daily_Missions_RewardErrorPopup_line1";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for line1.
        /// </summary>
        public static string Daily_Missions_RewardErrorPopup_line1
        {
            get
            {
                return TranslateString(Daily_Missions_RewardErrorPopup_line1Field);
            }
        }

        /// <summary>
        /// The digit is part of the literal, not a value inserted at run time.
        /// </summary>
        public static string Daily_Missions_Reward_5_Star_AceField
        {
            get
            {
                return "Daily_Missions_Reward_5_Star_Ace";
            }
        }
        /// <summary>
        /// Returns the translated text for this key unchanged.
        /// </summary>
        public static string Daily_Missions_Reward_5_Star_Ace
        {
            get
            {
                return TranslateString(Daily_Missions_Reward_5_Star_AceField);
            }
        }

        /// <summary>
        /// This is another Reward key, a separate literal.
        /// </summary>
        public static string Daily_Missions_Reward_Ace_PackField
        {
            get
            {
                return "Daily_Missions_Reward_Ace_Pack";
            }
        }
        /// <summary>
        /// Each access makes its own TranslateString call.
        /// </summary>
        public static string Daily_Missions_Reward_Ace_Pack
        {
            get
            {
                return TranslateString(Daily_Missions_Reward_Ace_PackField);
            }
        }

        /// <summary>
        /// The literal is returned as written.
        /// </summary>
        public static string Daily_Missions_Reward_GameManiaForField
        {
            get
            {
                return "Daily_Missions_Reward_GameManiaFor";
            }
        }
        /// <summary>
        /// Takes no argument, so any game name that follows For must be supplied by the caller.
        /// </summary>
        public static string Daily_Missions_Reward_GameManiaFor
        {
            get
            {
                return TranslateString(Daily_Missions_Reward_GameManiaForField);
            }
        }

        /// <summary>
        /// This is a fixed reward key.
        /// </summary>
        public static string Daily_Missions_Reward_LevelBoomBoosterField
        {
            get
            {
                return "Daily_Missions_Reward_LevelBoomBooster";
            }
        }
        /// <summary>
        /// Forwards the key and returns the translation.
        /// </summary>
        public static string Daily_Missions_Reward_LevelBoomBooster
        {
            get
            {
                return TranslateString(Daily_Missions_Reward_LevelBoomBoosterField);
            }
        }

        /// <summary>
        /// The literal is returned unchanged on each call.
        /// </summary>
        public static string Daily_Missions_Reward_MegaBonanzaBoosterField
        {
            get
            {
                return "Daily_Missions_Reward_MegaBonanzaBooster";
            }
        }
        /// <summary>
        /// Returns TranslateString's result for this key directly.
        /// </summary>
        public static string Daily_Missions_Reward_MegaBonanzaBooster
        {
            get
            {
                return TranslateString(Daily_Missions_Reward_MegaBonanzaBoosterField);
            }
        }

        /// <summary>
        /// Like every Field property in this class, this returns a constant key equal to its name
        /// minus the Field suffix. Editing the literal changes the key used for this reward text.
        /// </summary>
        public static string Daily_Missions_Reward_SlotoCardsField
        {
            get
            {
                return "Daily_Missions_Reward_SlotoCards";
            }
        }
    }
}
