// The reels' render objects IReelsIconsObject and IReelsLinesObject stand in ReelsEngine.ReelsSceneObjects, IconsInfo in ReelsEngine
// (where files of the later versions name it as 'ReelsEngine.IconsInfo');
// files of the later version import them from SM.ReelsEngine (and, after the BRITEVEX renaming, from BRITEVEX.ReelsEngine,
// whose callers now import SM.ReelsEngine: a BRITEVEX.ReelsEngine namespace would capture the many 'ReelsEngine.X' names
// written inside BRITEVEX.* namespaces). These aliases join both to the one built copy.
global using IconsInfo = ReelsEngine.IconsInfo;
global using IReelsIconsObject = ReelsEngine.ReelsSceneObjects.IReelsIconsObject;
global using IReelsLinesObject = ReelsEngine.ReelsSceneObjects.IReelsLinesObject;

namespace SM.ReelsEngine
{
}
