/*
 * Supplies common UI text strings: maintenance and update notices, error and oops titles in
 * several punctuation and casing variants, button captions, store and download prompts, login
 * failure texts and account messages. Every member is a read-only string property, so
 * implementations decide where each text comes from and callers cannot replace any of them through
 * this interface.
 */
using Evtero.Ext;

namespace BRITEVEX.CommonViews.Init
{
    public interface ICommonTextResources
    {
        string MaintenanceDuringMovingBetweenDataCenters { get; }
        string MakingGameBetter { get; }
        string UpdateInProgress { get; }
        string DownloadingUpdate { get; }

        string BlockedRequestNotification { get; }
        string PleaseTryAgainEMark { get; }
        string OkButtonTxt { get; }

        string AnErrorOccurred { get; }
        string OopsTitle { get; }
        string OopsEMarkTitle { get; }
        string OopsEMarkUpperTitle { get; }
        string OopsWithDotsTitle { get; }
        string SpaceOopsDotsTitle { get; }

        string PleaseUpdateToPlay { get; }
        string OpenStoreButtonTxt { get; }
        string SendLogButtonTxt { get; }

        string UpdateApplicationTitle { get; }
        string DoYouWantDownload { get; }
        string OpenAppStoreButtonTxt { get; }

        string ApplicationIsNotSupportedMore { get; }
        string DownloadButtonTxt { get; }
        string FacebookLoginExceptionButton { get; }
        string FacebookLoginException { get; }

        string SomethingWentWrongText { get; }
        string AccountHasBeenDisabled { get; }
        string AttentionTitle { get; }
    }
}
