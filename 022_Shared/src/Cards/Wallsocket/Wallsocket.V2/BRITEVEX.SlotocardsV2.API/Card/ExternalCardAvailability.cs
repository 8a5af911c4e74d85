namespace BRITEVEX.SlotoCardsV2.API.Card
{
    /// <summary>
    /// Represents options for card visualization.
    /// </summary>
    public enum ExternalCardAvailability
    {
        /// <summary>
        /// In this state card will be shown instantly in current state and will be automatically updated to actual state.
        /// </summary>
        Current,

        /// <summary>
        /// In this state card will be open from shirt to it's actual version.
        /// </summary>
        Open,

        /// <summary>
        /// In this state card will be open from shirt to it's actual version but without opening animation.
        /// </summary>
        OpenWithoutAnimation,

        /// <summary>
        /// In this state card will be shown as closed and will not be automatically updated to actual state.
        /// In this state open card command wil be ignored.
        /// </summary>
        Closed
    }
}
