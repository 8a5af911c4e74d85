/*
 * Extension methods that create and initialize a scene node by path through a SceneFactory, which
 * must be a MachinesSceneFactory. A node without an Id gets one built from the path, and any
 * creation failure is rethrown as a plain Exception.
 */
using System;
using Evtero.Scene.V3;
using Evtero.Components;
using ContentSystem.Scenes;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Utils
{
    public static class ResourceUtils
    {
        public static T CreateAndInitializeExt<T>(this SceneFactory factory, string path) where T : AbstractNode
        {
            return (T)factory.CreateAndInitializeExt(path);
        }

        public static AbstractNode CreateAndInitializeExt(this SceneFactory factory, string path)
        {
            // The is test also fails for a null factory, so null throws here too.
            if (!(factory is MachinesSceneFactory))
            {
                throw new ArgumentNullException("MachinesSceneFactory is null");
            }

            try
            {
                AbstractNode instance = factory.CreateAndInitialize<AbstractNode>(path);

                var templatesObject = (GameComponent)instance;
                // Only a missing Id is filled: path "ui.button" gives
                // "CreateAndInitializeExt:ui_button".
                templatesObject.Id = templatesObject.Id ?? "CreateAndInitializeExt:" + path.Replace(".", "_");

                return instance;
            }
            catch (Exception e)
            {
                // The caught exception survives only as text in the message, not as
                // InnerException.
                throw new Exception(string.Format("Resource not downloaded {0}", e));
            }
        }
    }
}
