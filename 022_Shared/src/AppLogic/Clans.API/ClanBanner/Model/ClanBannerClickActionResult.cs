namespace BRITEVEX.Clans.API.ClanBanner.Model
{
    /// <summary>
    /// Enumeration representing the possible navigation destinations from a clan-related feature,
    /// such as a clan banner within a user interface.
    /// </summary>
    public enum ClanBannerClickActionResult
    {
        /// <summary>
        /// Represents the absence of a defined action or state within the context
        /// of clan banner navigation. Used to indicate that no specific navigation
        /// behavior or destination has been assigned.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Represents the action of closing the clan arena within the clan banner navigation.
        /// </summary>
        CloseClanArena = 1,
        
        /// <summary>
        /// Represents the action of opening the clan wall in the clan banner navigation.
        /// </summary>
        /// <remarks>
        /// This value indicates that the navigation from a clan-related feature, such as a clan banner, should direct the user to the clan wall within the application.
        /// </remarks>
        OpenWall = 2
    }
}
