/*
 * Maps one requested path to the candidate paths to try, in order; MultiPathSceneFactory loads the
 * first candidate that yields a scene.
 */
using System.Collections.Generic;

namespace ContentSystem.Scenes
{
    public interface IMultiPathResolver
    {
        IEnumerable<string> Resolve(string path);
    }
}
