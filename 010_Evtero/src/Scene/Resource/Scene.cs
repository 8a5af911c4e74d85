/*
 * Defines the data classes a scene is described with: property bags for scene objects, widgets,
 * effects and keyframed interpolations, with no behavior of their own. Classes deriving from
 * SceneObjectResource carry an Id. PlaceHolderResource adds the layout, transform, color and touch
 * settings that sprite, text, mask, particle, video and widget resources inherit. SceneResource
 * gathers these into two string-keyed dictionaries, one for placed scene objects and one for other
 * resources, and resolves a key against the placed objects first.
 */
using System;
using System.Collections.Generic;
using JsonFx.Serialization;
using JsonFx.Serialization.Resolvers;

using Evtero.Graphics;

namespace Evtero.Scene.Resource
{
    /// <summary>
    /// Base for resources that carry an Id, which is the only member it adds.
    /// </summary>
    public class SceneObjectResource
    {
        public string Id { get; set; }
    }

    /// <summary>
    /// Blend settings: whether blending is on, the blend function, and the source and destination
    /// color factors.
    /// </summary>
    public class BlendEffect:
        SceneObjectResource
    {
        public bool Enable { get; set; }
        public BlendFunction BlendFunction { get; set; }
        public BlendFactor SourceColorBlendFactor { get; set; }
        public BlendFactor DestinationColorBlendFactor { get; set; }

        public BlendEffect() { }
    }

    /// <summary>
    /// Common placement and appearance settings for an object in the scene; Parent, Effect,
    /// Animation and GpuStates are stored as strings rather than object instances.
    /// </summary>
    public class PlaceHolderResource:
        SceneObjectResource
    {
        public Size Size { get; set; }
        public string Parent { get; set; }
        public bool Visible { get; set; }
        public int DrawingOrder { get; set; }
        public Vector2D Position { get; set; }
        public HAlignment HorizontalPositionAlignment { get; set; }
        public VAlignment VerticalPositionAlignment { get; set; }
        public Vector2D Scale { get; set; }
        public Vector2D Origin { get; set; }
        public float Angle { get; set; }
        public Vector2D Skew { get; set; }
        public Color Color { get; set; }
        public float Brightness { get; set; }
        public float Contrast { get; set; }
        public float Saturation { get; set; }
        public float Hue { get; set; }
        public Rectangle TouchArea { get; set; }
        public string Effect { get; set; }
        public string[] GpuStates { get; set; }
        public string Animation { get; set; }
    }

    /// <summary>
    /// Adds a style name to the placeholder settings.
    /// </summary>
    public class WidgetResource:
        PlaceHolderResource
    {
        public string Style { get; set; }
    }

    /// <summary>
    /// Shared button data: pressed state, sprite and font names and label text; ButtonResource and
    /// CheckBoxResource add nothing to it.
    /// </summary>
    public abstract class AbstractButtonResource :
        WidgetResource
    {
        public bool Down { get; set; }
        public string SpriteName { get; set; }
        public string FontName { get; set; }
        public string Text { get; set; }
    }

    public class ButtonResource:
        AbstractButtonResource
    {
    }

    public class CheckBoxResource:
        AbstractButtonResource
    {
    }

    /// <summary>
    /// Holds eight strings, an id and an action id for each of four states: enabled, pressed
    /// enabled, disabled and pressed disabled.
    /// </summary>
    public class ComplicatedButtonResource :
        AbstractButtonResource
    {
        public string EnabledId { get; set; }
        public string EnabledActionId { get; set; }
        public string PressedEnabledId { get; set; }
        public string PressedEnabledActionId { get; set; }

        public string DisabledId { get; set; }
        public string DisabledActionId { get; set; }
        public string PressedDisabledId { get; set; }
        public string PressedDisabledActionId { get; set; }
    }

    public class StackedButtonResource :
        ComplicatedButtonResource
    {
    }

    public class StackedCheckBoxResource:
        ComplicatedButtonResource
    {

    }

    /// <summary>
    /// Keyframed change of a value of type T: the Frames array holds timed points with their
    /// control points, alongside an iteration count and a loop time.
    /// </summary>
    public class Interpolation<T>
    {
        public TransformationType TransformationType { get; set; }
        public InterpolationType InterpolationType { get; set; }
        public uint Iterations { get; set; }
        public float LoopTime { get; set; }
        public Transformation<T>[] Frames { get; set; }

        public Interpolation()
        {
        }
    }

    /// <summary>
    /// A placeholder with a second transform (size, position, scale, origin, angle, skew) for its
    /// mask, plus a texture name and source rectangle.
    /// </summary>
    public class MaskSceneObjectResource:
        PlaceHolderResource
    {
        public Size MaskSize { get; set; }

        public Vector2D MaskPosition { get; set; }
        public Vector2D MaskScale { get; set; }
        public Vector2D MaskOrigin { get; set; }
        public float MaskAngle { get; set; }
        public Vector2D MaskSkew { get; set; }

        public string TextureName { get; set; }
        public Rectangle MaskSourceFrame { get; set; }
    }
}

namespace Evtero
{
    /// <summary>
    /// Time and duration pair, declared in the Evtero namespace rather than Evtero.Scene.Resource.
    /// </summary>
    public class ParticleAnimation
    {
        public float Time { get; set; }
        public float Duration { get; set; }

        public ParticleAnimation()
        {
        }
    }
}

namespace Evtero.Scene.Resource
{
    public class ParticlesSceneObjectResource:
        PlaceHolderResource
    {
        public string ParticlesName { get; set; }
    }

    /// <summary>
    /// Integer Min, Max and Value with a Format string, sprite name and font name.
    /// </summary>
    public class ProgressBarResource:
        WidgetResource
    {
        public string SpriteName { get; set; }
        public string FontName { get; set; }
        public string Format { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public int Value { get; set; }
    }

    /// <summary>
    /// Colors named for the low, middle and high ends of a progress bar.
    /// </summary>
    public class ProgressBarStyleResource:
        SceneObjectResource
    {
        public Color MinColor { get; set; }
        public Color MiddleColor { get; set; }
        public Color MaxColor { get; set; }
    }

    /// <summary>
    /// Stores the two dictionaries the caller passes in without copying them, so later changes to
    /// those dictionaries show through the indexer and both enumerations.
    /// </summary>
    public class SceneResource
    {
        public const string RootName = "root";

        /// <summary>
        /// Any resource by key; the indexer searches it second.
        /// </summary>
        private Dictionary<string, SceneObjectResource> objs;
        /// <summary>
        /// Placed objects by key; searched first, so a key present in both dictionaries resolves to
        /// this dictionary's entry.
        /// </summary>
        private Dictionary<string, PlaceHolderResource> sceneObjs;

        public SceneResource(Dictionary<string, SceneObjectResource> objs, Dictionary<string, PlaceHolderResource> sceneObjs)
        {
            this.objs = objs;
            this.sceneObjs = sceneObjs;
        }

        /// <summary>
        /// Returns null for a null key or a key found in neither dictionary instead of throwing;
        /// for example, with "btn" in both maps, the PlaceHolderResource entry is returned.
        /// </summary>
        public SceneObjectResource this[string key]
        {
            get
            {
                SceneObjectResource result = null;
                // Dictionary lookups throw on a null key, so this check turns that case into a
                // null result.
                if (key != null) {
                    if (sceneObjs.ContainsKey(key)) {
                        result = sceneObjs[key];
                    }
                    else if (objs.ContainsKey(key)) {
                        result = objs[key];
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Both properties are live views over the dictionary values, not snapshots; enumerating
        /// one while its dictionary is modified throws.
        /// </summary>
        public IEnumerable<PlaceHolderResource> SceneObjects { get { return sceneObjs.Values; } }

        public IEnumerable<SceneObjectResource> Objects { get { return objs.Values; } }

        public string AssetName { get; set; }
    }

    public class BrightnessEffect { }

    public class ContrastEffect { }

    public class SaturationEffect { }

    public class HueEffect { }

    public class MaskEffect { }

    /// <summary>
    /// A sprite sheet name with the frame index to show.
    /// </summary>
    public class SpriteSceneObjectResource:
        PlaceHolderResource
    {
        public string SpriteName { get; set; }
        public int Frame { get; set; }
    }

    public class NinePatchResource:
        SpriteSceneObjectResource
    {
    }

    /// <summary>
    /// Adds horizontal and vertical alignment to the sprite settings.
    /// </summary>
    public class TileResource:
        SpriteSceneObjectResource
    {
        public HAlignment HorizontalAlignment { get; set; }
        public VAlignment VerticalAlignment { get; set; }
    }

    /// <summary>
    /// Stencil test settings: reference value, read and write masks, the operation for each of
    /// stencil fail, depth fail and pass, and the comparison function.
    /// </summary>
    public class StencilEffect:
        SceneObjectResource
    {
        public bool Enable { get; set; }
        public int ReferenceValue { get; set; }
        public uint Mask { get; set; }
        public uint WriteMask { get; set; }
        public StencilOperation Fail { get; set; }
        public StencilOperation ZFail { get; set; }
        public StencilOperation ZPass { get; set; }
        public CompareFunction Function { get; set; }
    }

    /// <summary>
    /// Font, text, clipping, dimension source and alignment for a text object.
    /// </summary>
    public class TextSceneObjectResource:
        PlaceHolderResource
    {
        public string FontName { get; set; }
        public string Text { get; set; }
        public bool Clip { get; set; }
        public DimensionSource DimensionSource { get; set; }
        public HAlignment HorizontalAlignment { get; set; }
        public VAlignment VerticalAlignment { get; set; }
    }

    /// <summary>
    /// One keyframe: a time, the value at that time, and the control points before and after it.
    /// </summary>
    public class Transformation<T>
    {
        public float Time { get; set; }
        public T value { get; set; }
        public T PreviousControlPoint { get; set; }
        public T NextControlPoint { get; set; }

        public Transformation() { }
    }

    public class VertexColorEffect
    {
        public TextureFunction TextureFunction { get; set; }
    }
}

namespace Evtero
{
    public class VideoAnimation
    {
        public float Time { get; set; }
        public float Duration { get; set; }

        public VideoAnimation()
        {
        }
    }
}

namespace Evtero.Scene.Resource
{
    /// <summary>
    /// Video name and loop flag; String and Boolean are the same types as string and bool.
    /// </summary>
    public class VideoSceneObjectResource:
        PlaceHolderResource
    {
        public String VideoName { get; set; }
        public Boolean Loop { get; set; }
    }
}
