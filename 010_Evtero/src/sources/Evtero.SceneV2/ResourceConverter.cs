/*
 * Converts loosely typed scene resource values into typed graphics and layout values, such as
 * dictionaries of numbers, strings and effect resource objects. A table of converter delegates,
 * indexed by the numeric type id from Type2Int.Default, is built once when the class is first
 * used. Callers go through Convert, which returns the fallback value for null input and passes
 * input that already has the target type through unchanged. Otherwise it dispatches to the
 * delegate for the target type id. Most struct converters start from the supplied previous value
 * and overwrite only the fields present in the input.
 */
using System;
using Evtero.SceneV2.Resource;
using Evtero.Graphics;
using System.Collections.Generic;

namespace Evtero.SceneV2 {
    /// <summary>
    /// Конвертер T:SceneV2.Resource.ResourcePropertyValue в указанный тип возвращаемого значения c помощью массива конвертеров, индексируемого по идентификатору типа.
    /// </summary>
    public static class ResourceConverter {
        /// <summary>
        /// Built during static initialization, so its length is the value of LastFreeId at that
        /// moment; a PropertyType whose TypeId is not below that length makes Convert throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static readonly Func<object, object, object>[] ConvertersArray = GetConvertersArray();

        private static Func<object, object, object>[] GetConvertersArray() {
            int idBool = Type2Int.Default.GetId<bool>();
            int idFloat = Type2Int.Default.GetId<float>();
            int idStr = Type2Int.Default.GetId<string>();
            int idInt = Type2Int.Default.GetId<int>();
            int idFStr = Type2Int.Default.GetId<FastString>();
            int idColor = Type2Int.Default.GetId<Color>();
            int idColorF = Type2Int.Default.GetId<ColorF>();
            int idSize = Type2Int.Default.GetId<Size>();
            int idRect = Type2Int.Default.GetId<Rectangle>();
            int idVec2 = Type2Int.Default.GetId<Vector2D>();
            int idHAlign = Type2Int.Default.GetId<HAlignment>();
            int idVAlign = Type2Int.Default.GetId<VAlignment>();
            int idDimS = Type2Int.Default.GetId<DimensionSource>();
            int idDimSScale = Type2Int.Default.GetId<DimensionSourceScale>();
            int idMode = Type2Int.Default.GetId<BlurMode>();
            int idBlend = Type2Int.Default.GetId<BlendDescription>();
            int idStencil = Type2Int.Default.GetId<StencilDescription>();
            int idSampler = Type2Int.Default.GetId<SamplerDescription>();

            // Slots for ids not assigned below stay null, and Convert then yields null for those
            // types.
            Func<object, object, object>[] convertersArray = new Func<object, object, object>[Type2Int.Default.LastFreeId];
            convertersArray[idBool] = BoolConvert;
            convertersArray[idFloat] = FloatConvert;
            // No converter for string or int, so those targets succeed only when the input already
            // has exactly that type; Convert<int>(5m) returns 0.
            convertersArray[idStr] = null;
            convertersArray[idInt] = null;
            convertersArray[idFStr] = FastStringConvert;
            convertersArray[idColor] = ColorConvert;
            convertersArray[idColorF] = ColorFConvert;
            convertersArray[idSize] = SizeConvert;
            convertersArray[idRect] = RectangleConvert;
            convertersArray[idVec2] = Vector2DConvert;
            convertersArray[idHAlign] = EnumConvert<HAlignment>;
            convertersArray[idVAlign] = EnumConvert<VAlignment>;
            convertersArray[idDimS] = EnumConvert<DimensionSource>;
            convertersArray[idDimSScale] = EnumConvert<DimensionSourceScale>;
            convertersArray[idMode] = EnumConvert<BlurMode>;
            convertersArray[idBlend] = BlendStateConvert;
            convertersArray[idStencil] = StencilStateConvert;
            convertersArray[idSampler] = SamplerStateConvert;

            return convertersArray;
        }

        /// <summary>
        /// Null input gives default(T) directly; other input converts with default(T) as the
        /// starting value.
        /// </summary>
        public static T Convert<T>(object obj) {
            if (obj == null) return default(T);
            return Convert<T>(obj, default(T));
        }

        /// <summary>
        /// A null result from the dispatcher (missing converter or fallback) becomes default(T);
        /// otherwise the boxed result is unboxed or cast to T.
        /// </summary>
        public static T Convert<T>(object fromObj, T inObj) {
            object converted = Convert(new PropertyType(typeof(T), Type2Int.Default.GetId<T>()), fromObj, inObj);
            if (converted == null) return default(T);
            return (T)converted;
        }

        /// <summary>
        /// inObj is both the value returned for null input and the starting value the
        /// field-by-field converters modify.
        /// </summary>
        public static object Convert(PropertyType propertyType, object fromObj, object inObj) {
            if (fromObj == null) return inObj;
            // Only an exact runtime type match passes through; a subclass of the target type still
            // goes to the converter.
            if (fromObj.GetType() == propertyType.Type) return fromObj;

            object converted = null;

            Func<object, object, object> converter = ConvertersArray[propertyType.TypeId];
            if (converter != null) {
                converted = converter(fromObj, inObj);
            }
            return converted;
        }

        /// <summary>
        /// A non-string input becomes null through the as-cast, and Enum.Parse then throws; parsing
        /// is case-sensitive.
        /// </summary>
        private static object EnumConvert<T>(object fromObj, object inObj) {
            return Enum.Parse(typeof(T), fromObj as string);
        }

        private static object BoolConvert(object fromObj, object inObj) {
            // Strings go through Boolean.Parse, which accepts true or false in any letter case;
            // other values use System.Convert, where any nonzero number gives true.
            if (fromObj is string) return Boolean.Parse(fromObj as string);
            return System.Convert.ToBoolean(fromObj);
        }

        private static object FloatConvert(object fromObj, object inObj) {
            // Both branches are float, so an int input is widened and the result is a boxed float;
            // a boxed double or long throws InvalidCastException at the unbox.
            return fromObj is decimal ? (float)(decimal)fromObj : (int)fromObj;
        }

        private static object Vector2DConvert(object fromObj, object inObj) {
            // Keys missing from the dictionary keep the starting value: input {"x": 3} with a
            // previous vector of (1, 2) gives (3, 2).
            Vector2D vector = inObj != null ? (Vector2D)inObj : Vector2D.Zero;
            // A non-dictionary input skips all updates and returns the starting value unchanged.
            Dictionary<string, object> dictionary = fromObj as Dictionary<string, object>;
            if (dictionary != null) {
                object o;
                dictionary.TryGetValue("x", out o);
                if (o != null) vector.X = o is decimal ? (float)(decimal)o : (int)o;
                dictionary.TryGetValue("y", out o);
                if (o != null) vector.Y = o is decimal ? (float)(decimal)o : (int)o;
            }
            return vector;
        }

        private static object ColorConvert(object fromObj, object inObj) {
            // Without a previous value, missing channels default to white, so {"r": 0} gives a
            // color with red 0 and the other channels unchanged from white.
            Color color = inObj != null ? (Color)inObj : Color.White;
            Dictionary<string, object> dictionary = fromObj as Dictionary<string, object>;
            if (dictionary != null) {
                object o;
                dictionary.TryGetValue("r", out o);
                // Channels must be boxed ints; the byte cast keeps the low eight bits in an
                // unchecked context, so 300 becomes 44.
                if (o != null) color.R = (byte)(int)o;
                dictionary.TryGetValue("g", out o);
                if (o != null) color.G = (byte)(int)o;
                dictionary.TryGetValue("b", out o);
                if (o != null) color.B = (byte)(int)o;
                dictionary.TryGetValue("a", out o);
                if (o != null) color.A = (byte)(int)o;
            }
            return color;
        }

        private static object ColorFConvert(object fromObj, object inObj) {
            // Unlike ColorConvert, missing channels start from default(ColorF), not white.
            ColorF color = inObj != null ? (ColorF)inObj : default(ColorF);
            Dictionary<string, object> dictionary = fromObj as Dictionary<string, object>;
            if (dictionary != null) {
                object o;
                dictionary.TryGetValue("r", out o);
                // Each channel accepts either a decimal or an int, converted to float; no range
                // clamping is applied.
                if (o != null) color.R = o is decimal ? (float)(decimal)o : (int)o;
                dictionary.TryGetValue("g", out o);
                if (o != null) color.G = o is decimal ? (float)(decimal)o : (int)o;
                dictionary.TryGetValue("b", out o);
                if (o != null) color.B = o is decimal ? (float)(decimal)o : (int)o;
                dictionary.TryGetValue("a", out o);
                if (o != null) color.A = o is decimal ? (float)(decimal)o : (int)o;
            }
            return color;
        }

        private static object SizeConvert(object fromObj, object inObj) {
            // Width and height must be boxed ints; a decimal value throws InvalidCastException.
            Size size = inObj != null ? (Size)inObj : Size.Empty;
            Dictionary<string, object> dictionary = fromObj as Dictionary<string, object>;
            if (dictionary != null) {
                object o = null;
                dictionary.TryGetValue("w", out o);
                if (o != null) size.Width = (int)o;
                dictionary.TryGetValue("h", out o);
                if (o != null) size.Height = (int)o;
            }
            return size;
        }

        private static object RectangleConvert(object fromObj, object inObj) {
            // Same key rules as SizeConvert, plus x and y for the position.
            Rectangle size = inObj != null ? (Rectangle)inObj : Rectangle.Empty;
            Dictionary<string, object> dictionary = fromObj as Dictionary<string, object>;
            if (dictionary != null) {
                object o = null;
                dictionary.TryGetValue("x", out o);
                if (o != null) size.X = (int)o;
                dictionary.TryGetValue("y", out o);
                if (o != null) size.Y = (int)o;
                dictionary.TryGetValue("w", out o);
                if (o != null) size.Width = (int)o;
                dictionary.TryGetValue("h", out o);
                if (o != null) size.Height = (int)o;
            }
            return size;
        }

        private static object FastStringConvert(object fromObj, object inObj) {
            // A non-string input returns the previous value if it is a FastString, or null
            // otherwise.
            FastString fs = inObj as FastString;
            if (fromObj is string) fs = FastString.Make(fromObj as string);
            return fs;
        }
        
        private static object BlendStateConvert(object fromObj, object inObj) {
            var objectResource = fromObj as BlendEffectResource;
            BlendDescription blendState = inObj != null ? (BlendDescription)inObj : new BlendDescription();
            if (objectResource != null) {
                // Only the enable flag, blend function and the two color blend factors are copied
                // from the resource; any other fields keep the starting value.
                blendState.Enable = objectResource.Enable;
                blendState.BlendFunction = objectResource.BlendFunction;
                blendState.SourceBlendFactor = objectResource.SourceColorBlendFactor;
                blendState.DestinationBlendFactor = objectResource.DestinationColorBlendFactor;
            }
            return blendState;
        }
        
        private static object StencilStateConvert(object fromObj, object inObj) {
            var objectResource = fromObj as StencilEffectResource;
            // A starting value must be a StencilDescription, otherwise the cast throws.
            StencilDescription stencilState = inObj != null ? (StencilDescription)inObj : new StencilDescription();
            if (objectResource != null) {
                // All eight stencil settings are copied from the resource when it is present.
                stencilState.Enable = objectResource.Enable;
                stencilState.ReferenceValue = objectResource.ReferenceValue;
                stencilState.Function = objectResource.Function;
                stencilState.Fail = objectResource.Fail;
                stencilState.Mask = objectResource.Mask;
                stencilState.WriteMask = objectResource.WriteMask;
                stencilState.ZFail = objectResource.ZFail;
                stencilState.ZPass = objectResource.ZPass;
            }
            return stencilState;
        }
        
        private static object SamplerStateConvert(object fromObj, object inObj) {
            var objectResource = fromObj as TextureParameterResource;
            SamplerDescription ss = inObj != null ? (SamplerDescription)inObj : new SamplerDescription();
            if (objectResource != null) {
                // Only the filters and the U and V address modes are copied; other sampler fields
                // keep the starting value.
                ss.MinFilter = objectResource.MinFilter;
                ss.MagFilter = objectResource.MagFilter;
                ss.AddressModeU = objectResource.AddressModeU;
                ss.AddressModeV = objectResource.AddressModeV;
            }
            return ss;
        }
    }
}
