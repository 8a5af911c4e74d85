global using IconsInfo = ReelsEngine.IconsInfo;
global using IReelsIconsObject = ReelsEngine.ReelsSceneObjects.IReelsIconsObject;
global using IReelsLinesObject = ReelsEngine.ReelsSceneObjects.IReelsLinesObject;

namespace SM.ReelsEngine
{
}
