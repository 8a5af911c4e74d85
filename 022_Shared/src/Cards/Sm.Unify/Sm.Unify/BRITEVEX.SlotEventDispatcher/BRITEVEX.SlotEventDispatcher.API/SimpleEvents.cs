namespace BRITEVEX.SlotEventDispatcher
{
    /// <summary>
    ///   <para>Ids of the slot's simple events (SimpleEventWithId), the same strings the machines' CommonConstants give.</para>
    /// </summary>
    public static class SimpleEvents
    {
        /// <summary>The bet range's selected index, as the slot starts (the data: the index).</summary>
        public const string InitBetRangeSelectedIndexEvent = "InitBetRangeSelectedIndexEvent";

        /// <summary>The bet range's selected index changed (the data: the index).</summary>
        public const string BetRangeSelectedIndexChangedEvent = "BetRangeSelectedIndexChangedEvent";

        /// <summary>The merits' holder moves to another position (the data: the position's number).</summary>
        public const string ChangeMeritsPosition = "ChangeMeritsPosition";
    }
}
