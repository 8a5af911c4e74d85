namespace MinigameEngine.SceneObjects
{
}
