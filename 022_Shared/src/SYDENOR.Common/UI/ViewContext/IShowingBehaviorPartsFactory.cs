/*
 * Builds showing-behavior parts, each returned as a disposable IPartBehavior over one scene type:
 * animation object, scale, fade, fade with snapshot, snapshot and plain add.
 */
using Evtero.Components;
using SYDENOR.Common.UI.Controls;

namespace SYDENOR.Common.UI.ViewContext
{
    public interface IShowingBehaviorPartsFactory<TScene> where TScene: GameComponent
    {
        IPartBehavior<TScene> AnimationObject(TScene child);

        IPartBehavior<TScene> Scale(TScene child, ScaleSettings scaleSettings);
        IPartBehavior<TScene> Fade(TScene child, FadeSettings fadeSettings);
        /// <summary>
        /// FadeWithSnapshot takes both the child and the snapshot node behind it, plus the fade
        /// settings.
        /// </summary>
        IPartBehavior<TScene> FadeWithSnapshot(
            TScene child,
            ISnapshotNode<TScene> snapshotBackObject,
            FadeSettings fadeSettings
        );

        IPartBehavior<TScene> Snapshot(ISnapshotNode<TScene> snapshotBackSceneObject, TScene child);

        IPartBehavior<TScene> Add(TScene view, TScene childCanvas);
    }
}
