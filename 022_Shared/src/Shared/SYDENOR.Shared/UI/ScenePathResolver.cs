/*
 * Expands a scene path template into candidate paths in priority order. '#' becomes the platform
 * type, then nothing. For each of those, '@' becomes aspect name fragments, ordered by the screen
 * settings' proximity list, with portrait fragments first when the screen is portrait. Results are
 * produced lazily, so orientation and settings are read when the sequence is enumerated.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using SYDENOR.Common.Screen;

namespace SYDENOR.Common.UI
{
    public class ScenePathResolver : IMultiPathResolver
    {
        private readonly ScreenManager _screenManager;
        private readonly string _platformType;
        /// <summary>
        /// Rows are orientation and columns are aspect type; the table is built once per resolver.
        /// </summary>
        private readonly string[,] _aspectFragments;

        public ScenePathResolver(ScreenManager screenManager, string platformType)
        {
            _screenManager = screenManager;
            _platformType = platformType;
            _aspectFragments = CreateAspectFragments();
        }

        public IEnumerable<string> Resolve(string path)
        {
            foreach (var platformPath in ResolvePlatformPaths(path))
            {
                foreach (var aspectPath in ResolveAspectPaths(platformPath))
                    yield return aspectPath;
            }
        }

        private string[,] CreateAspectFragments()
        {
            // Indexing by enum casts requires both enums' values to run from 0 without gaps.
            var gameOrientations = System.Enum.GetValues(typeof(GameOrientation)).Length;
            var aspectTypes = System.Enum.GetValues(typeof(AspectType)).Length;

            var result = new string[gameOrientations, aspectTypes];

            result[(int)GameOrientation.Landscape, (int)AspectType.Aspect16X9] = AspectRatio.Aspect16X9.Name;
            result[(int)GameOrientation.Landscape, (int)AspectType.Aspect5X3] = AspectRatio.Aspect5X3.Name;
            result[(int) GameOrientation.Landscape, (int) AspectType.Aspect3X2] = AspectRatio.Aspect3X2.Name;
            result[(int) GameOrientation.Landscape, (int) AspectType.Aspect4X3] = AspectRatio.Aspect4X3.Name;
            result[(int) GameOrientation.Landscape, (int) AspectType.Aspect18_5X9] = AspectRatio.Aspect18X9.Name;
            result[(int) GameOrientation.Landscape, (int) AspectType.Aspect19_5X9] = AspectRatio.Aspect19_5X9.Name;

            // Portrait fragments are the landscape ones plus "Portrait"; an aspect type with no
            // landscape entry keeps null there and gets just "Portrait".
            for (int i = 0; i < aspectTypes; i++)
            {
                result[(int)GameOrientation.Portrait, i] = result[(int) GameOrientation.Landscape, i] + "Portrait";
            }

            return result;
        }

        private IEnumerable<string> ResolvePlatformPaths(string path)
        {
            if (path.IndexOf('#') == -1)
            {
                yield return path; // stupid/un-localized case
            }
            else
            {
                // Replace acts on every '#'; for example "a#/b@" with platform type P gives
                // "aP/b@", then "a/b@".
                yield return path.Replace("#", _platformType); // most "localized" version
                yield return path.Replace("#", ""); // most generic version
            }
        }

        private IEnumerable<string> ResolveAspectPaths(string path)
        {
            if (path.IndexOf('@') == -1)
            {
                yield return path; // stupid/un-localized case
            }
            else
            {
                // Example: fragments F1 and F2 in proximity order give "aP/bF1" and "aP/bF2"; in
                // portrait, "aP/bF1Portrait" and "aP/bF2Portrait" come before them.
                var prioritizedSupportedAspectTypes = _screenManager.Settings.SupportedAspectTypesByProximity;

                if (_screenManager.Orientation == GameOrientation.Portrait)
                {
                    foreach (var aspectType in prioritizedSupportedAspectTypes)
                    {
                        var aspect = _aspectFragments[(int)GameOrientation.Portrait, (int)aspectType];
                        yield return path.Replace("@", aspect); // "localized" version
                    }
                }

                foreach (var aspectType in prioritizedSupportedAspectTypes)
                {
                    var aspect = _aspectFragments[(int)GameOrientation.Landscape, (int)aspectType];
                    yield return path.Replace("@", aspect); // most generic version
                }
            }
        }
    }
}
