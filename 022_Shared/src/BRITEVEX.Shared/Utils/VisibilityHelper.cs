/*
 * Temporarily stops a set of controllers and returns a handle that starts them again. Arguments
 * may be ControllerBase instances or any enumerable of them, nested to any depth. Hide and Show
 * walk these recursively. Disposing the handle runs Show over the same arguments in the same
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evtero;
using Evtero.Engines;
using Evtero.Scene.V3.Animations;
using Evtero.Scene.V3.Widgets;
using Evtero.Threading;
using Evtero.Utils;
using Evtero.Utils.FramePulsates;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Models;

namespace SYDENOR.Common.Utils
{
    public class VisibilityHelper
    {
        /// <summary>
        /// If Hide throws partway through, the controllers already stopped stay stopped, because no
        /// handle is returned.
        /// </summary>
        public static IDisposable HideAndStop(params object[] itemsToHide)
        {
            foreach (var _ in itemsToHide)
            {
                Hide(_);
            }

            return new DisposableSource(() =>
            {
                foreach (var _ in itemsToHide)
                {
                    Show(_);
                }
            });
        }

        private static void Show(object item)
        {
            var list = item as IEnumerable;

            if (list != null)
            {
                foreach (var _ in list)
                {
                    Show(_);
                }

                return;
            }

            var controllerBase = item as ControllerBase;
            if (controllerBase != null)
            {
                controllerBase.Start();
                return;
            }

            // Any item that is neither enumerable nor a ControllerBase throws, and a null item
            // fails when its type is read. A string counts as enumerable, so its characters are
            // visited and each one throws.
            throw new NotSupportedException(item.GetType().ToString());
        }

        private static void Hide(object item)
        {
            var list = item as IEnumerable;
            if (list != null)
            {
                foreach (var _ in list)
                {
                    Hide(_);
                }

                return;
            }

            var controllerBase = item as ControllerBase;

            if (controllerBase != null)
            {
                controllerBase.Stop();

                return;
            }

            throw new NotSupportedException(item.GetType().ToString());
        }
    }
}
