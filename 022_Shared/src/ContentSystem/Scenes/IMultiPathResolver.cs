using System.Collections.Generic;

namespace ContentSystem.Scenes
{
    // Maps a scene path with placeholders ('#' platform, '@' aspect) to the concrete paths to try, most specific first.
    public interface IMultiPathResolver
    {
        IEnumerable<string> Resolve(string path);
    }
}
