/*
 * Lets a controller create a resource whose files come from a remote asset package, getting the
 * package first. CreateRemote locks a view context, shows an overlay, asks RequestPackageCommand
 * for the package, and runs the factory delegate only on success. On failure it shows a popup from
 * CreateRemoteErrorPopup unless errors are suppressed. The controller's StopToken is checked after
 * each waiting step, and a stop then yields an empty result instead of an error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using RemoteResources;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Assets.Logic;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Assets
{
    public static class RemoteAssetsExtensions
    {
        public static async Task<OperationResult<TResource>> CreateRemote<TResource, TController>(
            this TController @this,
            ICommandFactory commandFactory,
            Func<TResource> func,
            bool suppressErrors = false,
            IViewContext viewContext = null)
            where TController : ControllerBase, IOverlayFactoryAware, IUIFactoryAware
        {
            if (@this.StopToken.IsCancellationRequested)
                return new OperationResult<TResource>();

            var viewContextToLock = viewContext ?? @this.ViewContext;
            // The lock wait uses CancellationToken.None, so StopToken does not cut it short; the
            // check right after it covers a stop that came while waiting.
            using (var localViewContext = await viewContextToLock.Lock(CancellationToken.None))
            {
                if (@this.StopToken.IsCancellationRequested)
                    return new OperationResult<TResource>();

                using (@this.OverlayFactory.Show(localViewContext))
                {
                    if (@this.StopToken.IsCancellationRequested)
                        return new OperationResult<TResource>();

                    try
                    {
                        var path = SceneFactory.GetControlResourcePath(typeof(TResource));
                        // The package id is the folder part of the resource path for TResource, so
                        // controls stored under the same folder share one package.
                        var packageId = PathUtils.GetFolderPath(path);

                        var packageCommand = commandFactory.Get<RequestPackageCommand>();
                        // A false result means the package could not be provided; the command's
                        // LastError then chooses which popup is shown.
                        if (await packageCommand.Execute(@this.StopToken, packageId))
                        {
                            var resource = await TaskUtils.Run(func);
                            return new OperationResult<TResource>(resource);
                        }

                        if (!suppressErrors)
                        {
                            using (var popup = CreateRemoteErrorPopup(@this.UIFactory, packageCommand.LastError))
                            {
                                await localViewContext.ShowModal(popup, @this.StopToken);
                            }
                        }
                        return new OperationResult<TResource>();
                    }
                    catch
                    {
                        // Any exception after a stop request becomes an empty result; otherwise it
                        // propagates to the caller.
                        if (@this.StopToken.IsCancellationRequested)
                            return new OperationResult<TResource>();
                        throw;
                    }
                }
            }
        }

        public static Task<OperationResult<TResource>> CreateRemote<TResource, TController>(
            this TController @this,
            Func<TResource> func,
            bool suppressErrors = false,
            IViewContext viewContext = null)
            where TController : ControllerBase, ICommandFactoryAware, IOverlayFactoryAware, IUIFactoryAware
        {
            // Same as the overload above, using the controller's own command factory.
            return CreateRemote(@this, @this.CommandFactory, func, suppressErrors, viewContext);
        }

        public static Popup<Unit> CreateRemoteErrorPopup(this UIFactory uiFactory, Exception error)
        {
            // A low-disk-space failure gets its own popup; any other error, including a null
            // LastError, gets the generic one.
            if (error is RemoteResourceLowDiskSpaceException)
            {
                return uiFactory.CreateAndInitialize<UnderMaintenancePopup>().WithText(
                    AppResources.Popups_line_ThereIsNotEnough,
                    AppResources.Popup_line_MakeSomeSpace);
            }
            else
            {
                return uiFactory.CreateAndInitialize<GenericErrorPopup>()
                    .WithText(
                        new PopupTextDescriptor(
                            AppResources.Popups_title_OopsEMark, "\r\n" + AppResources.Popups_message_AnErrorOccured,
                            AppResources.Popups_btnName_Ok));
            }
        }
    }
}
