namespace ContentSystem.Scenes.Impl
{
}
