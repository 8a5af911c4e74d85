namespace Evtero.Scene.ImageScene
{
    // Aliased (`using ImageScene = Evtero.Scene.ImageScene;`) by 021's ArenaLoadingScreenController and
    // ClassicRoomLoadingScreenController, which use no type of it; no file of the first commit declares it.
}
