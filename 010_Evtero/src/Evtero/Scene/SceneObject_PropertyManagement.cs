/*
 * Builds the name-based property table for SceneObject. Each name is bound to a setter lambda, a
 * getter lambda and a default value, and these reach into the transform model, the image-adjust
 * model or the touch fields. The setters go through the models' properties, while most getters
 * read the backing fields directly. The base class's properties are registered after these.
 */
using Evtero.Content;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.States;
using OpenTK;

namespace Evtero.Scene
{
    public partial class SceneObject
    {
#region Properties
        /// <summary>
        /// Static, so every SceneObject instance shares one map created once for the type.
        /// </summary>
        static private readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<SceneObject>();

        /// <summary>
        /// Returns the shared table; a subclass that needs its own names provides a different map
        /// by overriding this.
        /// </summary>
        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override void RegisterProperties(PropertyMap map)
        {
            // Angle is the only entry whose getter reads through the property rather than a field.
            map.Register<SceneObject, float>
            (
                "Angle",
                (o, v) => o.sceneModel.Angle = v,
                o => o.sceneModel.Angle,
                0.0f
            );

            // The image-adjust entries default to the ImageAdjust.Normal values, not zero.
            map.Register<SceneObject, float>
            (
                "Brightness",
                (o, v) => o.imageModel.Brightness = v,
                o => o.imageModel.brightness,
                ImageAdjust.Normal.Brightness
            );

            // Color defaults to white, the only colour default here that is not all zeros.
            map.Register<SceneObject, Color>
                (
                    "Color",
                    (o, v) => o.sceneModel.Color = v,
                    o => o.sceneModel.color,
                    Color.White
                );

            map.Register<SceneObject, ColorF>
                (
                    "ColorOffset",
                    (o, v) => o.imageModel.ColorOffset = v,
                    o => o.imageModel.colorOffset,
                    default(ColorF)
                );

            map.Register<SceneObject, float>
                (
                    "Contrast",
                    (o, v) => o.imageModel.Contrast = v,
                    o => o.imageModel.contrast,
                    ImageAdjust.Normal.Contrast
                );

            map.Register<SceneObject, float>
                (
                    "Saturation",
                    (o, v) => o.imageModel.Saturation = v,
                    o => o.imageModel.saturation,
                    ImageAdjust.Normal.Saturation
                );

            map.Register<SceneObject, float>
                (
                    "Hue",
                    (o, v) => o.imageModel.Hue = v,
                    o => o.imageModel.hue,
                    ImageAdjust.Normal.Hue
                );

            map.Register<SceneObject, Vector2D>
                (
                    "Origin",
                    (o, v) => o.sceneModel.Origin = v,
                    o => o.sceneModel.origin,
                    default(Vector2D)
                );

            map.Register<SceneObject, Vector2D>
                (
                    "Position",
                    (o, v) => o.sceneModel.Position = v,
                    o => o.sceneModel.position,
                    default(Vector2D)
                );

            map.Register<SceneObject, HAlignment>
                (
                    "PosHAlignment",
                    (o, v) => o.sceneModel.HPositionAlignment = v,
                    o => o.sceneModel.hPositionAlignment,
                    HAlignment.None
                );

            map.Register<SceneObject, VAlignment>
                (
                    "PosVAlignment",
                    (o, v) => o.sceneModel.VPositionAlignment = v,
                    o => o.sceneModel.vPositionAlignment,
                    VAlignment.None
                );

            // TouchArea and Touchable write the public fields that DispatchEvent and IsInPoint
            // read.
            map.Register<SceneObject, Rectangle>
                (
                    "TouchArea",
                    (o, v) => o.TouchableArea = v,
                    o => o.TouchableArea,
                    default(Rectangle)
                );

            map.Register<SceneObject, bool>
                (
                    "Touchable",
                    (o, v) => o.IsTouchable = v,
                    o => o.IsTouchable,
                    false
                );

            // Scale defaults to Vector2D.One, unlike the other vector entries, which default to
            // zero.
            map.Register<SceneObject, Vector2D>
                (
                    "Scale",
                    (o, v) => o.sceneModel.Scale = v,
                    o => o.sceneModel.scale,
                    Vector2D.One
                );

            map.Register<SceneObject, Size>
                (
                    "Size",
                    (o, v) => o.sceneModel.Size = v,
                    o => o.sceneModel.size,
                    default(Size)
                );

            map.Register<SceneObject, Rectangle>
                (
                    "Bounds",
                    (o, v) => o.sceneModel.BoundingRect = v,
                    o => o.sceneModel.boundingRect,
                    default(Rectangle)
                );

            map.Register<SceneObject, Vector2D>
                (
                    "Skew",
                    (o, v) => o.sceneModel.Skew = v,
                    o => o.sceneModel.skew,
                    default(Vector2D)
                );

            // The base registration runs after these entries.
            base.RegisterProperties(map);
        }
#endregion
    }
}
