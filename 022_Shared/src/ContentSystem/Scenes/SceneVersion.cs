namespace ContentSystem.Scenes
{
    // Format of a scene file a view is bound to (Gmf: the old binary scenes; V1..V3: scene JSON generations).
    public enum SceneVersion
    {
        Gmf = 0,
        V1 = 1,
        Version2 = 2,
        V3 = 3,
        V03 = V3,
        Scene3 = V3
    }
}
