/*
 * Builds scene objects for UI control types. The scene path comes from a SceneResourceAttribute on
 * the type, and its folder picks an owned content manager from the resource manager. The file name
 * is expanded into one candidate per supported screen ratio, nearest ratio first. The candidates
 * are loaded in that order, the first that loads wins and may be initialized, and the result comes
 * back paired with the content manager resource.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Evtero.Content;
using Evtero.Scene;
using SYDENOR.Common.Resources;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Utils;
using XLog;
using BRITEVEX.Shared.Logging;
using Evtero;

namespace SYDENOR.Common.UI
{
    public class SceneFactory
    {
        private readonly ResourceManager _resMgr;
        private readonly ScreenController _screenController;

        private static readonly Logger Log = LogManager.Default.GetLogger("SceneFactory");

        public SceneFactory(ResourceManager resMgr, ScreenController screenController)
        {
            _resMgr = resMgr;
            _screenController = screenController;
        }

        public SceneWithContentManagerResource Create<TAttr>(Type uiControlType,
            bool initialize = false) where TAttr : SceneResourceAttribute
        {
            var path = GetControlResourcePath<TAttr>(uiControlType);
            var resource = _resMgr.GetOwnedContentManager(
                PathUtils.GetFolderPath(path));
            var pathsToSceneObject = ResolveAllPaths(path);
            // A result where no candidate loaded is an error here, reported with the nearest-ratio
            // candidate name.
            var res = Create(resource.Resource, pathsToSceneObject, initialize);
            if (res == null)
            {
                throw new ResourceException("Couldn't load " + pathsToSceneObject[0]);
            }
            return new SceneWithContentManagerResource(res, resource);
        }

        SceneObject Create(IContentManager contentMgr, string[] pathsToSceneObject,
            bool initialize)
        {
            // Times the whole search and logs it at trace level; the label reads, for example,
            // Load/Build/Initialize of the content manager followed by the first candidate. First
            // throws on an empty candidate list before anything is loaded.
            using (StopwatchHelper.Profile(
                   string.Format("Load/Build{2} of {0}\\{1}", contentMgr, pathsToSceneObject.First(),
                       initialize ? "/Initialize" : ""),
                   (format, args) =>
                   {
                       Log.Trace(LogCategory.UiEngine | LogCategory.Performance |
                                 LogCategory.Create,
                           string.Format(format, args));
                   }))
            {
                foreach (var path in pathsToSceneObject)
                {
                    // A null result means this ratio variant is not available, so the next, less
                    // close ratio is tried. Initialize runs only on the variant that is returned.
                    var sceneObject = contentMgr.Load<SceneObject>(path, null);
                    if (sceneObject != null)
                    {
                        if (initialize)
                        {
                            sceneObject.Initialize();
                        }
                        return sceneObject;
                    }
                }
                return null;
            }
        }

        public static string GetControlResourcePath(Type t)
        {
            return GetControlResourcePath<SceneResourceAttribute>(t);
        }

        public static string GetControlResourcePath<TAttr>(Type t) where TAttr : SceneResourceAttribute
        {
            var attrType = typeof (TAttr);
            var typeInfo = t.GetTypeInfo();
            // GetCustomAttributes may return attributes derived from TAttr, but only an exact type
            // match is accepted, so a subclass attribute does not satisfy a lookup for the base
            // SceneResourceAttribute.
            var value = (TAttr) typeInfo.GetCustomAttributes(attrType)
                        .FirstOrDefault(a => a.GetType() == attrType);

            if (value == null)
            {
                throw new InvalidOperationException(
                    string.Format("Type \"{0}\" has no {1} defined",
                        typeInfo.Name, typeof (TAttr).Name));
            }

            return value.SceneObjectResourcePath;
        }

        /// <summary>
        /// Gives the same folder that Create uses to pick the content manager.
        /// </summary>
        public static string ResolveContentManager(Type t)
        {
            var path = GetControlResourcePath(t);
            return PathUtils.GetFolderPath(path);
        }

        public string[] ResolveAllPaths(string resourceName)
        {
            // The output keeps the controller's order, which Create relies on to prefer the
            // nearest ratio.
            var supportedRatios = _screenController.AllSupportedScreenRatiosByProximity;
            var pathsToSceneObjects = new string[supportedRatios.Length];
            for (int i = 0; i < supportedRatios.Length; i++)
            {
                var supportedRatio = supportedRatios[i];
                pathsToSceneObjects[i] = ResolvePath(resourceName, supportedRatio);
            }
            return pathsToSceneObjects;
        }

        static string ResolvePath(string resourceName, AspectRatio ratio)
        {
            string suffix;
            switch (ratio.Type)
            {
                    
                case AspectType.Ratio16X9OrBigger:
                    suffix = "16x9";
                    break;
                case AspectType.Ratio5X3:
                    suffix = "5x3";
                    break;
                case AspectType.Ratio3X2:
                    suffix = "3x2";
                    break;
                // Screens narrower than 4:3 reuse the 4x3 layouts.
                case AspectType.LessThan4X3:
                case AspectType.Ratio4X3:
                    suffix = "4x3";
                    break;
                // A ratio type without a suffix throws NotSupportedException, which escapes
                // ResolveAllPaths and Create.
                default:
                    throw new NotSupportedException();
            }
            // Only the file name is kept and every @ in it is replaced, so a resource UI/Menu@
            // resolves to Menu5x3 for a 5:3 screen.
            return Path.GetFileName(resourceName).Replace("@", suffix);
        }

        /// <summary>
        /// Keeps the loaded scene together with the content manager resource it was loaded from, so
        /// the caller holds both as one value.
        /// </summary>
        public class SceneWithContentManagerResource
        {
            public readonly SceneObject Scene;
            public readonly OwnedResource<IHierarchicContentManager> ContentManagerResource;

            public SceneWithContentManagerResource(SceneObject scene, OwnedResource<IHierarchicContentManager> contentManagerResource)
            {
                Scene = scene;
                ContentManagerResource = contentManagerResource;
            }
        }
    }
}
