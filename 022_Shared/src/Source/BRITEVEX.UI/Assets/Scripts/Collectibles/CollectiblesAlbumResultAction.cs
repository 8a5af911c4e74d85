/*
 * Two enums that both start at Nothing = 0, so an unset value means no action. The first holds
 * post-actions after opening an album, numbered 1 to 7; the second holds result actions, numbered
 * 1 to 11.
 */
namespace BRITEVEX.Shared.Collectibles
{
    public enum CollectiblesOpenAlbumPostAction
    {
        Nothing = 0,
        OpenCraftingPreviewPopup,
        OpenFirstAceSet,
        OpenAceSet,
        OpenFirstAceGame,
        OpenBrandedSet,
        OpenArchive,
        OpenGallery
    }

    public enum CollectiblesResultAction
    {
        Nothing = 0,
        BackToAlbums,
        ShowRules,
        ShowPrizes,
        ShowHistory,
        CloseAll,
        ShowCraftingPreview,
        ShowNews,
        ShowArchive,
        ShowGallery,
        CloseAllAfterWildCard,
        CloseAllAfterChoosePackage
    }

}
