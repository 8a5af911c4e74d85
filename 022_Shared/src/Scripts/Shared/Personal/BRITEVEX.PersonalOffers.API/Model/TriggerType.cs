namespace BRITEVEX.PersonalOffers.API.Model
{
    public enum TriggerType : int
    {
        Unknown = -1, //it can be used as a default value; must be no linked with the Trigger type in the 3rd Game

        UserClosePaymentPage = 1, //by default must be set for the trigger with ID 1 (1)
        RunOutOfMoney = 2, //by default must be set for the trigger with ID 2 (2)
        UserLogin = 3, //by default must be set for the trigger with ID 3 (3)
        UserCloseLevelUpDialog = 4, //by default must be set for the trigger with ID 4 (4)
        TimeFromLogin = 5, //by default must be set for the trigger with ID 5 (5)
        RunOutOfCoins = 6, //by default must be set for the trigger with ID 6 (6)
        After5ThSpin = 7, //by default must be set for the trigger with ID 7 (7)
        SpecialBonus = 8, //by default must be set for the trigger with ID 8 (8)
        ReturnToLobby = 9, //by default must be set for the trigger with ID 9 (9)
        BeforeTournamentEnds = 10, //by default must be set for the trigger with ID 10 (10)
        BeforeLevelUp = 11, //by default must be set for the trigger with ID 11 (11)
        InAppOffer = 31, //by default must be set for the trigger with ID 31 (31)
        WonXBigWinsYMin = 32, //by default must be set for the trigger with ID 32 (32)
        WonXMegaWinsYMin = 33, //by default must be set for the trigger with ID 33 (33)
        WonXJackpotsWinsYMin = 34, //by default must be set for the trigger with ID 34 (34)
        BetIncreaseXTimesYMin = 35, //by default must be set for the trigger with ID 35 (35)
        LostXBalanceYMin = 36, //by default must be set for the trigger with ID 36 (36)
        DecreasedBetXTimesYMin = 37, //by default must be set for the trigger with ID 37 (37)
        DidntPurchaseXTime = 38, //by default must be set for the trigger with ID 38 (38)
        LeveledXTimes = 39, //by default must be set for the trigger with ID 39 (39)
        FinishedDailyDash = 40, //by default must be set for the trigger with ID 40 (40)
        FinishedSuperDash = 41, //by default must be set for the trigger with ID 41 (41)
        DidntCompleteTransaction = 42, //by default must be set for the trigger with ID 42 (42)
        SpentXSecPaymentPage = 43, //by default must be set for the trigger with ID 43 (43)
        DidntCompletePiggyTransaction = 44, //by default must be set for the trigger with ID 44 (44)
        SpentXSecPiggyPaymentPage = 45, //by default must be set for the trigger with ID 45 (45)
        XSecFromEnterMachine = 46, //by default must be set for the trigger with ID 46 (46)
        DidntCompletePOTransaction = 47, //by default must be set for the trigger with ID 47 (47)
        CardSetComplete = 48, //by default must be set for the trigger with ID 48 (48)
        OpenPaymentPage = 49,

        // value chosen
        ChipsNotEnoughForCurrentBet = RunOutOfCoins,
        ChipsNotEnoughForMinBet = RunOutOfMoney,
        FailedPurchase = DidntCompleteTransaction,
    }
}
