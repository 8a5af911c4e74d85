/*
 * State of the user's permission to download assets: an async Init, an event for a granted
 * permission, a cancel call, and flags plus remaining megabytes for presenting the prompt.
 */
namespace BRITEVEX.Arena.AssetsPermissions.Settings
{
    using System;
    using System.Threading.Tasks;

    public interface IAssetsPermissionsSettings
    {
        event Action PermissionToDownloadGranted;

        Task Init();

        void CancelDownloadPermission();

        bool IsNeedToShowSize { get; }

        bool IsAbleToCancel { get; }

        int RemainingSizeMb { get; }

        bool IsPermissionToDownloadGranted { get; set; }

        bool IsPermissionToDownloadWasCancelled { get; }

        bool IsFakeCancel { get; }
    }
}
