/*
 * Lists scene format versions. Many members are aliases that share one value: V1 has ten names, V3
 * has seven and Version2 has three. Enum.ToString on an aliased value may return any of its names.
 */
namespace ContentSystem.Scenes
{
    public enum SceneVersion
    {
        Gmf = 0,
        V1 = 1,
        Version2 = 2,
        V3 = 3,
        V03 = V3,
        Scene3 = V3,

        One = V1,
        Ver1 = V1,
        Version1 = V1,
        Version_1 = V1,
        V_1 = V1,
        v1 = V1,
        v_1 = V1,
        _1 = V1,
        ContentSystemV1 = V1,
        V2 = Version2,
        Version_2 = Version2,
        v3 = V3,
        Version3 = V3,
        Scene3_0 = V3,
        Scene3Ortho = V3,

        /// <summary>
        /// Values 4 to 28 each have a single name. Values 6 to 10 are not assigned.
        /// </summary>
        V4 = 4,
        Version5 = 5,
        V11 = 11,
        v1_4_36_2 = 12,
        Base = 13,
        CName = 14,
        FaceliftScenery = 15,
        HaxeMigrationR2 = 16,
        Hd = 17,
        LottoBonusTrs = 18,
        PortraitFull = 19,
        Q1_2021 = 20,
        Remote = 21,
        RevisedAA = 22,
        Scene1080 = 23,
        Shared = 24,
        Smallest = 25,
        SxPortrait = 26,
        VectorMask = 27,
        XHDPI = 28,

        /// <summary>
        /// Max and its three aliases resolve to XHDPI, which is 28. Max stays the highest value
        /// only while no larger member is added.
        /// </summary>
        Max = XHDPI,
        ActualVersion = Max,
        CURRENT = Max,
        Default = Max
    }
}
