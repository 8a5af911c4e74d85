/*
 * Temporarily hides a mix of items and returns a DisposableSource that restores them when
 * disposed. Each argument may be a SceneObject, whose Hidden flag is set, or a ControllerBase,
 * which is stopped and later started again. An argument may also be any IEnumerable of these,
 * walked recursively. Anything else throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Controllers.Infra;

namespace SYDENOR.Common.Utils
{
    public class VisibilityHelper
    {
        public static IDisposable HideAndStop(params object[] itemsToHide)
        {
            // Hiding is eager: a NotSupportedException partway through leaves earlier items hidden
            // and returns no restorer.
            foreach (var item in itemsToHide)
            {
                Hide(item);
            }

            // The restore walks the same argument array again, so an IEnumerable whose contents
            // changed in the meantime is restored using its new contents.
            return new DisposableSource(() =>
                                            {
                                                foreach (var item in itemsToHide)
                                                {
                                                    Show(item);
                                                }
                                            });
        }

        private static void Show(object item)
        {
            // Checked first, so a SceneObject or controller that also implements IEnumerable is
            // treated as a collection.
            var sceneObjects = item as IEnumerable;
            if (sceneObjects != null)
            {
                foreach (var obj in sceneObjects) Show(obj);
                return;
            }
            var sceneObject = item as SceneObject;
            if (sceneObject != null)
            {
                sceneObject.Hidden = false;
                return;
            }
            var controllerBase = item as ControllerBase;
            if (controllerBase != null)
            {
                // Calls Start regardless of whether the controller was running before Hide.
                controllerBase.Start();
                return;
            }
            // A null item reaches this line and throws NullReferenceException from GetType
            // instead.
            throw new NotSupportedException(item.GetType().ToString());
        }

        private static void Hide(object item)
        {
            var sceneObjects = item as IEnumerable;
            if (sceneObjects != null)
            {
                foreach (var obj in sceneObjects) Hide(obj);
                return;
            }
            var sceneObject = item as SceneObject;
            if (sceneObject != null)
            {
                sceneObject.Hidden = true;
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
