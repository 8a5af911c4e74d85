/*
 * Attributes that attach a scene-object resource path and a ScreenConstructor choice, SharedCM by
 * default, to a type. Both values are read-only after construction.
 */
using System;
using Evtero;



namespace SYDENOR.Common.UI
{
    public class SceneResourceAttribute : Attribute
    {
        #region Constructors

        public SceneResourceAttribute(string sceneObjectResourcePath, ScreenConstructor ctor = ScreenConstructor.SharedCM)
        {
            SceneObjectResourcePath = sceneObjectResourcePath;
            Ctor = ctor;
        }

        #endregion

        #region Properties

        public string SceneObjectResourcePath { get; private set; }
        public ScreenConstructor Ctor { get; private set; }

        #endregion

        public const string AspectPattern = "@";
    }

    /// <summary>
    /// Carries exactly the same data as its base; only the attribute type differs.
    /// </summary>
    public class RemoteSceneResourceAttribute : SceneResourceAttribute
    {
        #region Constructors

        public RemoteSceneResourceAttribute(string sceneObjectResourcePath, ScreenConstructor ctor = ScreenConstructor.SharedCM)
            : base(sceneObjectResourcePath, ctor) { }

        #endregion
    }
}
