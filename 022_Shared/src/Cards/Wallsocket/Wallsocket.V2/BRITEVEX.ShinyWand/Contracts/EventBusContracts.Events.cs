namespace BRITEVEX.ShinyWand.Contracts
{
    // ReSharper disable InconsistentNaming
    // ReSharper disable UnusedMember.Local
    static class EventBusContractsEvents
    {
        /// <summary>Command event of type [OpenShinyWandNotification]</summary>
        public const string OpenShinyWandNotification = "OpenShinyWand";
        
        /// <summary>Command event of type [GetUserStateNotification]</summary>
        public const string GetUserStateNotification = "GetUserState";
        
        /// <summary>Command event of type [UserStateUpdatedNotification]</summary>
        public const string UserStateUpdatedNotification = "UserStateUpdated";
        
        /// <summary>Command event of type [GetAlbumStateAndConfigNotification]</summary>
        public const string GetAlbumStateAndConfigNotification = "GetAlbumStateAndConfig";

        /// <summary>Command event of type [GalleryOpenedNotification]</summary>
        public const string GalleryOpenedNotification = "GalleryOpened";
    }
    // ReSharper restore InconsistentNaming
    // ReSharper restore UnusedMember.Local
}
