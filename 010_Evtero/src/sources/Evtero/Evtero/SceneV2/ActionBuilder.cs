/*
 * Turns action resources from a scene description into runnable AbstractIntervalAction trees bound
 * to one GameComponent. BuildAction picks a builder by the resource's exact runtime type from a
 * dictionary. The composite builders (sequence, parallel, repeat, timed) call back into
 * BuildAction for their children, and a bare string resource is looked up by name in the same
 * ActionsResource. Property actions first find a property holder on the component, then use the
 * property's TypeId to index two arrays of typed builders, one for discrete changes and one for
 * interpolated ones. Interpolated actions turn keyframes into a sequence of per-segment actions
 * whose easing comes from a table of time-function builders, and all tables are filled in the
 * constructor and can be replaced through the two Register methods.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Scene;
using Evtero.SceneV2.Resource;
using Evtero.Anim;

namespace Evtero.SceneV2
{
    /// <summary>
    /// Keeps no per-build state in fields: each builder captures what it needs in closures, so one
    /// instance can build actions for many components.
    /// </summary>
    public class ActionBuilder : IActionBuilder
    {
        /// <summary>
        /// Indexed by the property type's Type2Int id; each entry builds a DiscreteAction for that
        /// type, and a null or out-of-range entry makes BuildDiscreteAction return null.
        /// </summary>
        private readonly Func<DiscreteActionResource, IPropertyHolder, GameComponent, AbstractIntervalAction>[] _buildDiscreteActionFunctions;
        /// <summary>
        /// Indexed the same way as the discrete table; the null entries for string, Rectangle and
        /// the graphics enums mean those properties cannot be interpolated, and
        /// BuildInterpolateAction returns null for them.
        /// </summary>
        private readonly Func<InterpolateActionResource, IPropertyHolder, GameComponent, AbstractIntervalAction>[] _buildInterpolateActionFunctions;
        /// <summary>
        /// Keyed by the exact runtime type of a resource object; lookups do not walk base types, so
        /// a subclass of a registered resource type needs its own entry.
        /// </summary>
        private readonly Dictionary<Type, Func<object, GameComponent, ActionsResource, AbstractIntervalAction>> _buildFuncs;
        /// <summary>
        /// Indexed by (int)TimeFunctionType. Each builder reads a keyframe's parameters once and
        /// returns an easing function of (t, start, end); the parametric and Bezier builders here
        /// ignore start and end.
        /// </summary>
        private readonly Func<ActionFrameResource, Func<float, float, float, float>>[] _timeFunctionBuilders;
        /// <summary>
        /// Used only by the state-machine event builder, which hands its posting to this
        /// environment through MarshalAsync instead of posting inline.
        /// </summary>
        private readonly IThreadEnvironment _threadEnv;

        public ActionBuilder(Game game)
        {
            _threadEnv = game.Platform.GameThreadEnvironment;

            // These ids are the indices that the dispatch methods later compare against
            // PropertyType.TypeId.
            int boolTypeId = Type2Int.Default.GetId<bool>();
            int floatTypeId = Type2Int.Default.GetId<float>();
            int stringTypeId = Type2Int.Default.GetId<string>();
            int intTypeId = Type2Int.Default.GetId<int>();
            int colorTypeId = Type2Int.Default.GetId<Color>();
            int colorFTypeId = Type2Int.Default.GetId<ColorF>();
            int sizeTypeId = Type2Int.Default.GetId<Size>();
            int rectangleTypeId = Type2Int.Default.GetId<Rectangle>();
            int vector2DTypeId = Type2Int.Default.GetId<Vector2D>();
            int hAlignmentTypeId = Type2Int.Default.GetId<Graphics.HAlignment>();
            int vAlignmentTypeId = Type2Int.Default.GetId<Graphics.VAlignment>();
            int dimensionSourceTypeId = Type2Int.Default.GetId<Graphics.DimensionSource>();
            int dimensionSourceScaleTypeId = Type2Int.Default.GetId<Graphics.DimensionSourceScale>();
            int blurModeTypeId = Type2Int.Default.GetId<Graphics.BlurMode>();
            // Both arrays are sized to LastFreeId as read at this moment, so any type id handed
            // out after construction falls at or past the end and the dispatch methods treat it as
            // unsupported.
            int lastFreeTypeId = Type2Int.Default.LastFreeId;

            _buildDiscreteActionFunctions = new Func<DiscreteActionResource, IPropertyHolder, GameComponent, AbstractIntervalAction>[lastFreeTypeId];
            _buildInterpolateActionFunctions = new Func<InterpolateActionResource, IPropertyHolder, GameComponent, AbstractIntervalAction>[lastFreeTypeId];

            _buildDiscreteActionFunctions[boolTypeId] = BuildDiscreteBoolAction;
            _buildDiscreteActionFunctions[floatTypeId] = BuildDiscreteFloatAction;
            // string and Rectangle have no arithmetic combination, so only Operation.Set is
            // accepted for them; BuildDiscreteSetAction throws for Add or Mult.
            _buildDiscreteActionFunctions[stringTypeId] = BuildDiscreteSetAction<string>;
            _buildDiscreteActionFunctions[intTypeId] = BuildDiscreteIntAction;
            _buildDiscreteActionFunctions[colorTypeId] = BuildDiscreteColorAction;
            _buildDiscreteActionFunctions[colorFTypeId] = BuildDiscreteColorFAction;
            _buildDiscreteActionFunctions[sizeTypeId] = BuildDiscreteSizeAction;
            _buildDiscreteActionFunctions[rectangleTypeId] = BuildDiscreteSetAction<Rectangle>;
            _buildDiscreteActionFunctions[vector2DTypeId] = BuildDiscreteVector2DAction;
            // The graphics enum types go through a ComparableEquality wrapper and, like the
            // set-only types, accept only Set.
            _buildDiscreteActionFunctions[hAlignmentTypeId] = BuildDiscreteComparableEqualityAction<Graphics.HAlignment>;
            _buildDiscreteActionFunctions[vAlignmentTypeId] = BuildDiscreteComparableEqualityAction<Graphics.VAlignment>;
            _buildDiscreteActionFunctions[dimensionSourceTypeId] = BuildDiscreteComparableEqualityAction<Graphics.DimensionSource>;
            _buildDiscreteActionFunctions[dimensionSourceScaleTypeId] = BuildDiscreteComparableEqualityAction<Graphics.DimensionSourceScale>;
            _buildDiscreteActionFunctions[blurModeTypeId] = BuildDiscreteComparableEqualityAction<Graphics.BlurMode>;

            _buildInterpolateActionFunctions[boolTypeId] = BuildInterpolateBoolAction;
            _buildInterpolateActionFunctions[floatTypeId] = BuildInterpolateFloatAction;
            // Explicit null slots: these types have discrete builders but no interpolation
            // builder.
            _buildInterpolateActionFunctions[stringTypeId] = null;
            _buildInterpolateActionFunctions[intTypeId] = BuildInterpolateIntAction;
            _buildInterpolateActionFunctions[colorTypeId] = BuildInterpolateColorAction;
            _buildInterpolateActionFunctions[colorFTypeId] = BuildInterpolateColorFAction;
            _buildInterpolateActionFunctions[sizeTypeId] = BuildInterpolateSizeAction;
            _buildInterpolateActionFunctions[rectangleTypeId] = null;
            _buildInterpolateActionFunctions[vector2DTypeId] = BuildInterpolateVector2DAction;
            _buildInterpolateActionFunctions[hAlignmentTypeId] = null;
            _buildInterpolateActionFunctions[vAlignmentTypeId] = null;
            _buildInterpolateActionFunctions[dimensionSourceTypeId] = null;
            _buildInterpolateActionFunctions[dimensionSourceScaleTypeId] = null;
            _buildInterpolateActionFunctions[blurModeTypeId] = null;

            _buildFuncs = new Dictionary<Type, Func<object, GameComponent, ActionsResource, AbstractIntervalAction>>();
            // A bare string inside a composite resource refers to another named action in the same
            // ActionsResource, and that action is built anew each time it is referenced.
            _buildFuncs.Add(typeof(string), BuildActionByName);
            _buildFuncs.Add(typeof(MethodActionResource), BuildMethodAction);
            _buildFuncs.Add(typeof(DiscreteActionResource), BuildDiscreteAction);
            _buildFuncs.Add(typeof(EmptyActionResource), BuildEmptyAction);
            _buildFuncs.Add(typeof(InterpolateActionResource), BuildInterpolateAction);
            _buildFuncs.Add(typeof(ParallelActionResource), BuildParallerAction);
            _buildFuncs.Add(typeof(RepeatActionResource), BuildRepeatAction);
            _buildFuncs.Add(typeof(SequenceActionResource), BuildSequenceAction);
            _buildFuncs.Add(typeof(TimedActionResource), BuildTimedAction);
            _buildFuncs.Add(typeof(VideoActionResource), BuildVideoAction);
            _buildFuncs.Add(typeof(PostStateMachineEventResource), BuildPostSmEventAction);

            // Sized by the number of enum names, so indexing with (int)type requires the enum
            // values to run from zero without gaps; a slot with no builder assigned stays null.
            _timeFunctionBuilders = new Func<ActionFrameResource, Func<float, float, float, float>>[Enum.GetNames(typeof(TimeFunctionType)).Length];
            _timeFunctionBuilders[(int)TimeFunctionType.Linear] = BuildLinearTF;
            _timeFunctionBuilders[(int)TimeFunctionType.CubicBezier] = BuildCubicBezierTF;
            _timeFunctionBuilders[(int)TimeFunctionType.QuadIn] = BuildQuadInTF;
            _timeFunctionBuilders[(int)TimeFunctionType.QuadOut] = BuildQuadOutTF;
            _timeFunctionBuilders[(int)TimeFunctionType.ParametricQuadIn] = BuildParametricQuadInTF;
            _timeFunctionBuilders[(int)TimeFunctionType.ParametricQuadOut] = BuildParametricQuadOutTF;
        }

        // Registring function for resource type
        public void RegisterFunction(Type type, Func<object, GameComponent, ActionsResource, AbstractIntervalAction> func)
        {
            // Uses the indexer, so registering a type that is already present replaces the
            // built-in builder instead of throwing as Add does in the constructor.
            _buildFuncs[type] = func;
        }

        public void RegisterTimeFunctionBuilder(TimeFunctionType type, Func<ActionFrameResource, Func<float, float, float, float>> b)
        {
            // Replaces the builder for that TimeFunctionType; a value outside the array's range
            // throws IndexOutOfRangeException.
            _timeFunctionBuilders[(int)type] = b;
        }

        /// <summary>
        /// Builder registered for string resources: it resolves the name in actionsResource.Actions
        /// and recurses into BuildAction, and an unknown name yields null rather than throwing.
        /// </summary>
        private AbstractIntervalAction BuildActionByName(object actionName, GameComponent destObject, ActionsResource actionsResource)
        {
            object actionResource = null;
            AbstractIntervalAction action = null;
            actionsResource.Actions.TryGetValue(actionName as string, out actionResource);
            if (actionResource != null)
            {
                action = BuildAction(actionResource, destObject, actionsResource);
            }
            return action;
        }

        /// <summary>
        /// Public entry point by name: the same lookup as BuildActionByName but keyed by
        /// FastString; it returns null when the name is absent or its resource type has no builder.
        /// </summary>
        public AbstractIntervalAction BuildAction(FastString name, GameComponent destObject, ActionsResource actionsResource)
        {
            object actionResource = null;
            AbstractIntervalAction action = null;
            actionsResource.Actions.TryGetValue(name, out actionResource);
            if (actionResource != null)
            {
                action = BuildAction(actionResource, destObject, actionsResource);
            }
            return action;
        }

        /// <summary>
        /// Central dispatch used by every composite builder. resource must be non-null because
        /// GetType is called on it, and a type with no entry returns null.
        /// </summary>
        public AbstractIntervalAction BuildAction(object resource, GameComponent destObject, ActionsResource actionsResource)
        {
            Func<object, GameComponent, ActionsResource, AbstractIntervalAction> func;
            _buildFuncs.TryGetValue(resource.GetType(), out func);

            if (func != null)
            {
                return func(resource, destObject, actionsResource);
            }
            return null;
        }

        /// <summary>
        /// Resolves the named method on the component's MethodMap and wraps one call in a
        /// FuncAction. A zero-parameter method is invoked with a null argument list; otherwise the
        /// first parameter's type selects BuildMethod1Action, which then dispatches on the second.
        /// Only float, int, bool, Color, Size, Rectangle, Vector2D and string parameters are
        /// handled, and any other type, an unknown method name or a resource of another type
        /// returns null.
        /// </summary>
        protected AbstractIntervalAction BuildMethodAction(object resource, GameComponent gameComponent, ActionsResource actionsResource)
        {
            MethodActionResource methodResource = resource as MethodActionResource;
            if (methodResource != null)
            {
                IMethodHolder holder = gameComponent.MethodMap.GetMethodHolder(methodResource.MethodName);
                if (holder != null)
                {
                    if(holder.ParametersCount == 0)
                    {
                        // The lambda captures the resolved holder and component, so the method is
                        // invoked later by the action without a second lookup.
                        var action = new FuncAction(() => holder.Invoke(gameComponent, null), methodResource.DoMethodOnEnd);
                        return action;
                    
                    }
                    else
                    {
                        // holder[0] is the first parameter's type. The chain compares exact Type
                        // objects, so a parameter declared as a base or derived type of these
                        // falls through to null.
                        Type methodParameterType = holder[0];
                        if (methodParameterType == typeof(float))
                            return BuildMethod1Action<float>(methodResource, holder, gameComponent);
                        else if (methodParameterType == typeof(int))
                            return BuildMethod1Action<int>(methodResource, holder, gameComponent);
                        else if (methodParameterType == typeof(bool))
                            return BuildMethod1Action<bool>(methodResource, holder, gameComponent);
                        else if (methodParameterType == typeof(Color))
                            return BuildMethod1Action<Color>(methodResource, holder, gameComponent);
                        else if (methodParameterType == typeof(Size))
                            return BuildMethod1Action<Size>(methodResource, holder, gameComponent);
                        else if (methodParameterType == typeof(Rectangle))
                            return BuildMethod1Action<Rectangle>(methodResource, holder, gameComponent);
                        else if (methodParameterType == typeof(Vector2D))
                            return BuildMethod1Action<Vector2D>(methodResource, holder, gameComponent);
                        else if (methodParameterType == typeof(string))
                            return BuildMethod1Action<string>(methodResource, holder, gameComponent);
                    }            
                }
            }
            return null;
        }

        /// <summary>
        /// Called with P1 already matched to the first parameter. A one-parameter method must also
        /// implement IMethodHolder1&lt;P1&gt;, otherwise the result is null; for two or more
        /// parameters, holder[1] picks P2 from the same type list and BuildMethod2Action finishes
        /// the build.
        /// </summary>
        protected AbstractIntervalAction BuildMethod1Action<P1>(MethodActionResource res, IMethodHolder holder, GameComponent gameComponent)
        {
            FuncAction action;
            if(holder.ParametersCount == 1)
            {
                IMethodHolder1<P1> mh = holder as IMethodHolder1<P1>;
                if(mh != null)
                {
                    // The argument is converted from the resource once, at build time, and
                    // captured, so every run of the action passes the same value; Parameters must
                    // hold at least one entry.
                    P1 param1 = ResourceConverter.Convert<P1>(res.Parameters[0]);
                    action = new FuncAction(() => mh.Invoke(gameComponent, param1), res.DoMethodOnEnd);
                    return action;
                }
            }
            else
            {
                Type methodParameterType = holder[1];
                if (methodParameterType == typeof(float))
                    return BuildMethod2Action<P1, float>(res, holder, gameComponent);
                else if (methodParameterType == typeof(int))
                    return BuildMethod2Action<P1, int>(res, holder, gameComponent);
                else if (methodParameterType == typeof(bool))
                    return BuildMethod2Action<P1, bool>(res, holder, gameComponent);
                else if (methodParameterType == typeof(Color))
                    return BuildMethod2Action<P1, Color>(res, holder, gameComponent);
                else if (methodParameterType == typeof(Size))
                    return BuildMethod2Action<P1, Size>(res, holder, gameComponent);
                else if (methodParameterType == typeof(Rectangle))
                    return BuildMethod2Action<P1, Rectangle>(res, holder, gameComponent);
                else if (methodParameterType == typeof(Vector2D))
                    return BuildMethod2Action<P1, Vector2D>(res, holder, gameComponent);
                else if (methodParameterType == typeof(string))
                    return BuildMethod2Action<P1, string>(res, holder, gameComponent);
            }
            return null;
        }

        /// <summary>
        /// Only holders with exactly two parameters that implement IMethodHolder2&lt;P1, P2&gt;
        /// produce an action; a method with three or more parameters reaches here and gets null.
        /// </summary>
        protected static AbstractIntervalAction BuildMethod2Action<P1, P2>(MethodActionResource methodResource, IMethodHolder holder, GameComponent gameComponent)
        {
            FuncAction action;
            if (holder.ParametersCount == 2)
            {
                IMethodHolder2<P1, P2> mh = holder as IMethodHolder2<P1, P2>;
                if (mh != null)
                {
                    // Both arguments are converted up front, in parameter order, from
                    // Parameters[0] and Parameters[1].
                    P1 param1 = ResourceConverter.Convert<P1>(methodResource.Parameters[0]);
                    P2 param2 = ResourceConverter.Convert<P2>(methodResource.Parameters[1]);
                    action = new FuncAction(() => mh.Invoke(gameComponent, param1, param2), methodResource.DoMethodOnEnd);
                    return action;
                }
            }
            return null;
        }

        /// <summary>
        /// Add and Mult map to the type's + and * operators; for Set the combining function stays
        /// null because BuildTypedDiscreteAction writes the value directly.
        /// </summary>
        protected AbstractIntervalAction BuildDiscreteVector2DAction(DiscreteActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            DiscreteAction<Vector2D> action = new DiscreteAction<Vector2D>();
            Func<Vector2D, Vector2D, Vector2D> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            BuildTypedDiscreteAction(action, res.Duration, res.value, res.Operation, funcHolder, sceneObject, func);
            return action;
        }

        protected AbstractIntervalAction BuildDiscreteFloatAction(DiscreteActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            DiscreteAction<float> action = new DiscreteAction<float>();
            Func<float, float, float> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            BuildTypedDiscreteAction(action, res.Duration, res.value, res.Operation, funcHolder, sceneObject, func);
            return action;
        }

        protected AbstractIntervalAction BuildDiscreteIntAction(DiscreteActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            DiscreteAction<int> action = new DiscreteAction<int>();
            Func<int, int, int> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            BuildTypedDiscreteAction(action, res.Duration, res.value, res.Operation, funcHolder, sceneObject, func);
            return action;
        }

        protected AbstractIntervalAction BuildDiscreteColorAction(DiscreteActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            DiscreteAction<Color> action = new DiscreteAction<Color>();
            Func<Color, Color, Color> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            BuildTypedDiscreteAction(action, res.Duration, res.value, res.Operation, funcHolder, sceneObject, func);
            return action;
        }

        protected AbstractIntervalAction BuildDiscreteColorFAction(DiscreteActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            DiscreteAction<ColorF> action = new DiscreteAction<ColorF>();
            Func<ColorF, ColorF, ColorF> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            BuildTypedDiscreteAction(action, res.Duration, res.value, res.Operation, funcHolder, sceneObject, func);
            return action;
        }

        /// <summary>
        /// Size defines only Add here; with Set the value is written directly.
        /// </summary>
        protected AbstractIntervalAction BuildDiscreteSizeAction(DiscreteActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            DiscreteAction<Size> action = new DiscreteAction<Size>();
            Func<Size, Size, Size> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;

            BuildTypedDiscreteAction(action, res.Duration, res.value, res.Operation, funcHolder, sceneObject, func);
            return action;
        }

        /// <summary>
        /// Booleans reuse the operation names as logic: Add is XOR, so a true value toggles the
        /// property (true becomes false), and Mult is AND, so a false value clears it while true
        /// leaves it unchanged.
        /// </summary>
        protected AbstractIntervalAction BuildDiscreteBoolAction(DiscreteActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            DiscreteAction<bool> action = new DiscreteAction<bool>();
            Func<bool, bool, bool> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV ^ v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV & v;

            BuildTypedDiscreteAction(action, res.Duration, res.value, res.Operation, funcHolder, sceneObject, func);
            return action;
        }

        /// <summary>
        /// For types with no arithmetic combination: any operation other than Set throws
        /// InvalidOperationException while the action is being built, not when it runs.
        /// </summary>
        protected AbstractIntervalAction BuildDiscreteSetAction<T>(DiscreteActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
            where T : IEquatable<T>
        {
            DiscreteAction<T> action = new DiscreteAction<T>();
            Func<T, T, T> func = null;

            if (res.Operation != Operation.Set)
                throw new InvalidOperationException();

            BuildTypedDiscreteAction(action, res.Duration, res.value, res.Operation, funcHolder, sceneObject, func);
            return action;
        }

        /// <summary>
        /// Builder for types constrained only to IComparable, such as the graphics enums. The
        /// converted value is wrapped in ComparableEquality&lt;T&gt; as the action's payload and
        /// unwrapped through .Value when the property is set. Non-Set operations throw
        /// NotSupportedException, and the value is converted with Convert&lt;T&gt; directly rather
        /// than through the holder's PropertyType.
        /// </summary>
        protected static AbstractIntervalAction BuildDiscreteComparableEqualityAction<T>(DiscreteActionResource res, IPropertyHolder fh, GameComponent sceneObject)
            where T : IComparable
        {
            DiscreteAction<ComparableEquality<T>> action = new DiscreteAction<ComparableEquality<T>>();
            if (res.Operation != Operation.Set)
                throw new NotSupportedException();

            IPropertyHolder<T> funcHolder = fh as IPropertyHolder<T>;
            T defaultValue = funcHolder.DefaultValue;
            action.Duration = res.Duration;
            action.StartValue = new ComparableEquality<T> { Value = ResourceConverter.Convert<T>(res.value, defaultValue) };
            action.ValueChange += (v) => funcHolder.Set(sceneObject, v.Value);
            return action;
        }

        /// <summary>
        /// Finds the property named by the resource and dispatches on its TypeId into the discrete
        /// builder table; a missing property, an id beyond the table or a null slot all give null.
        /// </summary>
        protected AbstractIntervalAction BuildDiscreteAction(object resource, GameComponent gameComponent, ActionsResource actionsResource)
        {
            DiscreteActionResource discreteResource = resource as DiscreteActionResource;
            if (discreteResource != null)
            {
                IPropertyHolder funcHolder = gameComponent.PropertyMap.GetPropertyHolder(discreteResource.PropertyName);
                Func<DiscreteActionResource, IPropertyHolder, GameComponent, AbstractIntervalAction> func;
                if (funcHolder != null && funcHolder.PropertyType.TypeId < _buildDiscreteActionFunctions.Length)
                {
                    func = _buildDiscreteActionFunctions[funcHolder.PropertyType.TypeId];
                    if (func != null)
                    {
                        AbstractIntervalAction action = func(discreteResource, funcHolder, gameComponent);
                        return action;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shared wiring for every typed discrete action. The start value is converted from the
        /// resource, with the property's default passed as the fallback. For Set, each value change
        /// writes the value as is; for Add or Mult, the property is read when the action begins and
        /// each value change writes operationFunc(initial, value). Example: a float property at 10
        /// with Add and value 5 becomes 15.
        /// </summary>
        protected static void BuildTypedDiscreteAction<T>(DiscreteAction<T> action, float duration, object startValue, Operation operation,
            IPropertyHolder fh, GameComponent sceneObject, Func<T, T, T> operationFunc)
                    where T : IEquatable<T>
        {
            IPropertyHolder<T> funcHolder = fh as IPropertyHolder<T>;
            T defaultValue = funcHolder.DefaultValue;

            action.Duration = duration;
            action.StartValue = (T)ResourceConverter.Convert(funcHolder.PropertyType, startValue, defaultValue);

            if (operation == Operation.Set)
            {
                action.ValueChange += (v) => funcHolder.Set(sceneObject, v);
            }
            else
            {
                // initialValue is captured by both lambdas, so the value read at Beginning is the
                // one the ValueChange handler combines with; this relies on Beginning firing
                // before the first ValueChange.
                T initialValue = default(T);
                action.Beginning += () => initialValue = funcHolder.Get(sceneObject);
                action.ValueChange += (v) => funcHolder.Set(sceneObject, operationFunc(initialValue, v));
            }
        }

        /// <summary>
        /// Supplies linear and cubic Vector2D interpolation plus the Add/Mult combiner. The
        /// initialValue passed on is only a placeholder base until a non-Set sequence reads the
        /// real property, and it is also the fallback for missing cubic control points.
        /// </summary>
        protected AbstractIntervalAction BuildInterpolateVector2DAction(InterpolateActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            var interpolationFunc = new Tuple<Func<Vector2D, Vector2D, float, Vector2D>,
                Func<Vector2D, Vector2D, Vector2D, Vector2D, float, Vector2D>>(Vector2D.LinearInterpolation,
                Vector2D.CubicInterpolation);

            Func<Vector2D, Vector2D, Vector2D> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            Vector2D initialValue = Vector2D.Zero;
            return BuildTypedInterpolateAction(res, initialValue, interpolationFunc, func, funcHolder, sceneObject);
        }

        /// <summary>
        /// int has no cubic function, like the other types with a null second entry: a Cubic frame
        /// then leaves InterpolateFunction unset on that segment.
        /// </summary>
        protected AbstractIntervalAction BuildInterpolateIntAction(InterpolateActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            var interpolationFunc = new Tuple<Func<int, int, float, int>,
                Func<int, int, int, int, float, int>>(MathHelper.LinearInterpolation, null);

            Func<int, int, int> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            int initialValue = 0;
            return BuildTypedInterpolateAction(res, initialValue, interpolationFunc, func, funcHolder, sceneObject);
        }

        /// <summary>
        /// float is the only type here besides Vector2D with both linear and cubic interpolation.
        /// </summary>
        protected AbstractIntervalAction BuildInterpolateFloatAction(InterpolateActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            var interpolationFunc = new Tuple<Func<float, float, float, float>,
                Func<float, float, float, float, float, float>>(MathHelper.LinearInterpolation, MathHelper.CubicInterpolation);

            Func<float, float, float> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            float initialValue = 0f;
            return BuildTypedInterpolateAction(res, initialValue, interpolationFunc, func, funcHolder, sceneObject);
        }

        protected AbstractIntervalAction BuildInterpolateColorAction(InterpolateActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            var interpolationFunc = new Tuple<Func<Color, Color, float, Color>,
                Func<Color, Color, Color, Color, float, Color>>(Color.LinearInterpolation, null);

            Func<Color, Color, Color> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            Color initialValue = Color.Transparent;
            return BuildTypedInterpolateAction(res, initialValue, interpolationFunc, func, funcHolder, sceneObject);
        }

        protected AbstractIntervalAction BuildInterpolateColorFAction(InterpolateActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            var interpolationFunc = new Tuple<Func<ColorF, ColorF, float, ColorF>,
                Func<ColorF, ColorF, ColorF, ColorF, float, ColorF>>(ColorF.LinearInterpolation, null);

            Func<ColorF, ColorF, ColorF> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV * v;

            ColorF initialValue = ColorF.Transparent;
            return BuildTypedInterpolateAction(res, initialValue, interpolationFunc, func, funcHolder, sceneObject);
        }

        /// <summary>
        /// Size gets linear interpolation and Add only; its placeholder base is Size.Empty.
        /// </summary>
        protected AbstractIntervalAction BuildInterpolateSizeAction(InterpolateActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            var interpolationFunc = new Tuple<Func<Size, Size, float, Size>,
                Func<Size, Size, Size, Size, float, Size>>(Size.LinearInterpolation, null);

            Func<Size, Size, Size> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV + v;

            Size initialValue = Size.Empty;
            return BuildTypedInterpolateAction(res, initialValue, interpolationFunc, func, funcHolder, sceneObject);
        }

        /// <summary>
        /// Booleans interpolate as a step: an amount below 1 keeps the first value and only an
        /// amount of 1 or more yields the second, so with a linear time function the switch lands
        /// at the end of the segment.
        /// </summary>
        protected AbstractIntervalAction BuildInterpolateBoolAction(InterpolateActionResource res, IPropertyHolder funcHolder, GameComponent sceneObject)
        {
            Func<bool, bool, bool> func = null;

            if (res.Operation == Operation.Add)
                func = (initV, v) => initV ^ v;
            else if (res.Operation == Operation.Mult)
                func = (initV, v) => initV & v;

            var interpolationFunc = new Tuple<Func<bool, bool, float, bool>,
                Func<bool, bool, bool, bool, float, bool>>((v1, v2, amount) => amount < 1f ? v1 : v2, null);

            bool initialValue = false;
            return BuildTypedInterpolateAction(res, initialValue, interpolationFunc, func, funcHolder, sceneObject);
        }

        /// <summary>
        /// Counterpart of BuildDiscreteAction over the interpolation table; string, Rectangle and
        /// the graphics enums hit null slots and yield null.
        /// </summary>
        protected AbstractIntervalAction BuildInterpolateAction(object resource, GameComponent gameComponent, ActionsResource actionsResource)
        {
            InterpolateActionResource interpolateResource = resource as InterpolateActionResource;
            if (interpolateResource != null)
            {
                IPropertyHolder funcHolder = gameComponent.PropertyMap.GetPropertyHolder(interpolateResource.PropertyName);
                Func<InterpolateActionResource, IPropertyHolder, GameComponent, AbstractIntervalAction> func;
                if (funcHolder != null && funcHolder.PropertyType.TypeId < _buildInterpolateActionFunctions.Length)
                {
                    func = _buildInterpolateActionFunctions[funcHolder.PropertyType.TypeId];
                    if (func != null)
                    {
                        AbstractIntervalAction action = func(interpolateResource, funcHolder, gameComponent);
                        return action;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns keyframes into actions. Frames are expected in ascending Time order; each adjacent
        /// pair becomes one segment lasting (next.Time - current.Time) * 1000, so n frames give n -
        /// 1 segments and the last frame only supplies the final end value. A first frame with Time
        /// above zero adds a leading EmptyAction as a delay. Several actions are wrapped in a
        /// SequenceAction, a single one is returned alone, and none at all, including when the
        /// holder is not an IPropertyHolder&lt;S&gt;, gives null.
        /// </summary>
        protected AbstractIntervalAction BuildTypedInterpolateAction<S>(InterpolateActionResource res, S initialValue,
            Tuple<Func<S, S, float, S>, Func<S, S, S, S, float, S>> interpolationFunc, Func<S, S, S> operationFunc,
            IPropertyHolder fh, GameComponent sceneObject)
                    where S : IEquatable<S>
        {
            AbstractIntervalAction action = null;
            IPropertyHolder<S> funcHolder = fh as IPropertyHolder<S>;
            if (funcHolder != null)
            {
                List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
                ActionFrameResource[] frames = res.Frames;
                if (frames.Length > 0)
                {
                    // Example: frames at 0.5, 1.0 and 2.0 give an EmptyAction of 500, then
                    // segments of 500 and 1000. A single frame at 0.5 yields just the 500 delay,
                    // and a single frame at 0 yields null.
                    ActionFrameResource firstFrame = frames[0];
                    if (firstFrame.Time > 0)
                    {
                        EmptyAction emptyAction = new EmptyAction();
                        emptyAction.WithDuration(firstFrame.Time * 1000);
                        actions.Add(emptyAction);
                    }
                    // The property's default is passed as the conversion fallback for every frame
                    // value below.
                    S defaultValue = funcHolder.DefaultValue;
                    for (int i = 0; i < frames.Length - 1; i++)
                    {
                        ActionFrameResource currentFrame = frames[i];
                        ActionFrameResource nextFrame = frames[i + 1];
                        // A frame whose Method is None holds its value for the whole segment
                        // instead of blending toward the next frame.
                        if (currentFrame.Method == InterpolationMethod.None)
                        {
                            DiscreteAction<S> discreteAction = new DiscreteAction<S>();
                            // The combiner passed in ignores the discrete action's own captured
                            // start and combines with this method's shared initialValue, so every
                            // segment works from the same base.
                            BuildTypedDiscreteAction(discreteAction, (nextFrame.Time - currentFrame.Time) * 1000, currentFrame.value, res.Operation, funcHolder, sceneObject, (initV, v) => operationFunc(initialValue, v));
                            actions.Add(discreteAction);
                        }
                        else
                        {
                            InterpolateAction<S> interpolateAction = new InterpolateAction<S>();
                            // Start and end come from this frame and the next, so each frame value
                            // is used both as one segment's end and as the following segment's
                            // start.
                            interpolateAction.StartValue = (S)ResourceConverter.Convert(fh.PropertyType, currentFrame.value, defaultValue);
                            interpolateAction.EndValue = (S)ResourceConverter.Convert(fh.PropertyType, nextFrame.value, defaultValue);
                            interpolateAction.Duration = nextFrame.Time * 1000 - currentFrame.Time * 1000;
                            // The easing is built per frame from that frame's TimeFunction and
                            // parameters; the parametric and Bezier builders throw
                            // ArgumentException during the build if the parameter count is wrong.
                            interpolateAction.TimeFunction = _timeFunctionBuilders[(int)currentFrame.TimeFunction](currentFrame);
                            if (res.Operation == Operation.Set)
                            {
                                interpolateAction.ValueChange += (v) => funcHolder.Set(sceneObject, v);
                            }
                            else
                            {
                                // initialValue is the captured variable, not its value at build
                                // time: it is overwritten when the first segment begins (see
                                // below), so every segment combines with the property's value from
                                // that moment.
                                interpolateAction.ValueChange += (v) => funcHolder.Set(sceneObject, operationFunc(initialValue, v));
                            }
                            Func<S, S, S, S, float, S> func;
                            switch (currentFrame.Method)
                            {
                                case InterpolationMethod.Cubic:
                                    func = interpolationFunc.Item2;
                                    if (func != null)
                                    {
                                        // Control points are converted once, at build time; a
                                        // missing one falls back to initialValue as it stands now,
                                        // which is the type's placeholder, not the value later
                                        // read from the property.
                                        S prevControlPoint = currentFrame.PreviousControlPoint != null ? (S)ResourceConverter.Convert(fh.PropertyType, currentFrame.PreviousControlPoint) : initialValue;
                                        S nextControlPoint = currentFrame.NextControlPoint != null ? (S)ResourceConverter.Convert(fh.PropertyType, currentFrame.NextControlPoint) : initialValue;
                                        // The cubic function receives the outer control points
                                        // around the segment's two endpoints, in the order
                                        // previous, start, end, next.
                                        interpolateAction.InterpolateFunction = (v1, v2, amount) => func(prevControlPoint, v1, v2, nextControlPoint, amount);
                                    }
                                    break;
                                case InterpolationMethod.Linear:
                                // Linear, and any method not listed, uses the linear function.
                                default:
                                    interpolateAction.InterpolateFunction = interpolationFunc.Item1;
                                    break;
                            }
                            actions.Add(interpolateAction);
                        }
                        // Set needs no base. For Add or Mult the hook goes on the action just
                        // added for the first segment, not on a leading delay, so the property is
                        // read when the first segment starts, before any segment changes it.
                        if (i == 0 && res.Operation != Operation.Set)
                            actions[actions.Count - 1].Beginning += () => initialValue = funcHolder.Get(sceneObject);
                    }
                    if (actions.Count > 1)
                    {
                        // The sequence runs the delay and the segments back to back, so when the
                        // first frame's Time is not negative the total length equals the last
                        // frame's Time * 1000.
                        action = new SequenceAction(actions);
                    }
                    else if (actions.Count > 0)
                    {
                        action = actions[0];
                    }
                }
            }
            return action;
        }

        /// <summary>
        /// The resource duration is scaled by 1000, like every other resource time in this class.
        /// </summary>
        protected AbstractIntervalAction BuildEmptyAction(object resource, GameComponent sceneObject, ActionsResource actionsResource)
        {
            EmptyActionResource emptyResource = resource as EmptyActionResource;
            EmptyAction action = new EmptyAction();
            action.WithDuration(emptyResource.Duration * 1000);

            return action;
        }

        /// <summary>
        /// Builds an action that posts a state-machine event. Only SceneObject components are
        /// supported; the target is the component itself unless TargetObjectId names another object
        /// found through FindById, and a target that cannot be found returns null.
        /// </summary>
        protected AbstractIntervalAction BuildPostSmEventAction(object resource, GameComponent component, ActionsResource actionsResource)
        {
            FuncAction action = null;
            SceneObject sceneObject;
            if (component is SceneObject)
            {
                sceneObject = component as SceneObject;
                PostStateMachineEventResource postSmResource = resource as PostStateMachineEventResource;
                SceneObject target = sceneObject;
                if (postSmResource.TargetObjectId != null)
                {
                    target = sceneObject.FindById<SceneObject>(postSmResource.TargetObjectId);
                }

                if (target != null)
                {
                    // The event object is created once and posted on every run of the action.
                    var ev = new Evtero.Events.ParamEvent<FastString>(postSmResource.EventId);
                    // Posting is handed to the thread environment's MarshalAsync, and the target's
                    // StateMachine is checked inside that callback, so a machine that is missing
                    // at that moment skips the post.
                    action = new FuncAction(() => _threadEnv.MarshalAsync(()=>
                    {
                        if (target.StateMachine != null)
                        {
                            target.StateMachine.PostEvent(ev);
                        }
                    }), postSmResource.DoOnEnd);
                }
            }

            return action;
        }

        /// <summary>
        /// Children are built in resource order through BuildAction and run side by side; each
        /// child's result goes into the list as is, including null when it cannot be built.
        /// </summary>
        protected AbstractIntervalAction BuildParallerAction(object resource, GameComponent sceneObject, ActionsResource actionsResource)
        {
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            ParallelActionResource parallerResource = resource as ParallelActionResource;

            for (int i = 0; i < parallerResource.Actions.Length; i++)
            {
                object actionResource = parallerResource.Actions[i];
                AbstractIntervalAction action = BuildAction(actionResource, sceneObject, actionsResource);
                actions.Add(action);
            }

            return new ParallelAction(actions);
        }

        /// <summary>
        /// Iterations is cast to uint; the wrapped action is built once and handed to RepeatAction.
        /// </summary>
        protected AbstractIntervalAction BuildRepeatAction(object resource, GameComponent sceneObject, ActionsResource actionsResource)
        {
            RepeatActionResource repeatResource = resource as RepeatActionResource;
            AbstractIntervalAction action = BuildAction(repeatResource.Action, sceneObject, actionsResource);
            RepeatAction repeatAction = new RepeatAction(action, (uint)repeatResource.Iterations);
            return repeatAction;
        }

        /// <summary>
        /// Builds children the same way as the parallel builder, but the results run one after
        /// another.
        /// </summary>
        protected AbstractIntervalAction BuildSequenceAction(object resource, GameComponent sceneObject, ActionsResource actionsResource)
        {
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            SequenceActionResource sequenceResource = resource as SequenceActionResource;

            for (int i = 0; i < sequenceResource.Actions.Length; i++)
            {
                object actionResource = sequenceResource.Actions[i];
                AbstractIntervalAction action = BuildAction(actionResource, sceneObject, actionsResource);
                actions.Add(action);
            }

            return new SequenceAction(actions);
        }

        /// <summary>
        /// Wraps the child in a TimedAction given the resource's duration scaled by 1000; how that
        /// duration relates to the child's own length is up to TimedAction.
        /// </summary>
        protected AbstractIntervalAction BuildTimedAction(object resource, GameComponent sceneObject, ActionsResource actionsResource)
        {
            TimedActionResource timedResource = resource as TimedActionResource;
            AbstractIntervalAction action = BuildAction(timedResource.Action, sceneObject, actionsResource);
            return new TimedAction(action, timedResource.Duration * 1000);
        }

        /// <summary>
        /// Expects a VideoSceneObject component; the action gets its VideoPlayer, the
        /// PreferDuration flag and the scaled resource duration.
        /// </summary>
        protected AbstractIntervalAction BuildVideoAction(object resource, GameComponent sceneObject, ActionsResource actionsResource)
        {
            VideoActionResource videoResource = resource as VideoActionResource;
            VideoSceneObject vso = sceneObject as VideoSceneObject;
            VideoAction action = new VideoAction(vso.VideoPlayer, videoResource.PreferDuration);
            action.Duration = videoResource.Duration * 1000;
            return action;
        }

        /// <summary>
        /// Linear and the two quad builders ignore the frame and return fixed Tweeners functions.
        /// </summary>
        private static Func<float, float, float, float> BuildLinearTF(ActionFrameResource res)
        {
            return Tweeners.LinearOnUnitInterval;
        }

        private static Func<float, float, float, float> BuildQuadInTF(ActionFrameResource res)
        {
            return Tweeners.Quad.EaseInOnUnitInterval;
        }

        private static Func<float, float, float, float> BuildQuadOutTF(ActionFrameResource res)
        {
            return Tweeners.Quad.EaseOutOnUnitInterval;
        }

        /// <summary>
        /// Requires exactly one parameter. f(t) = t + p*t*(t-1) keeps f(0)=0 and f(1)=1; with p=0.5
        /// and t=0.5 it gives 0.375, behind linear, and p=0 gives plain linear.
        /// </summary>
        private static Func<float, float, float, float> BuildParametricQuadInTF(ActionFrameResource res)
        {
            if (res.TimeFunctionParameters.Length != 1)
                throw new ArgumentException("Expecting 1 parameter for parametric quad in time function");

            float param = (float)res.TimeFunctionParameters[0];
            return (t, start, end) => param * t * t - param * t + t;
        }

        /// <summary>
        /// Mirror of the quad-in builder: f(t) = t + p*t*(1-t); with p=0.5 and t=0.5 it gives
        /// 0.625, ahead of linear, with endpoints still 0 and 1.
        /// </summary>
        private static Func<float, float, float, float> BuildParametricQuadOutTF(ActionFrameResource res)
        {
            if (res.TimeFunctionParameters.Length != 1)
                throw new ArgumentException("Expecting 1 parameter for parametric quad out time function");

            float param = (float)res.TimeFunctionParameters[0];
            return (t, start, end) => -param * t * t + param * t + t;
        }

        /// <summary>
        /// Requires exactly four parameters: the first two configure the inverse helper and the
        /// last two the forward helper. The returned easing composes them per call as
        /// bezier(inverse(t)) and ignores start and end.
        /// </summary>
        private static Func<float, float, float, float> BuildCubicBezierTF(ActionFrameResource res)
        {
            if (res.TimeFunctionParameters.Length != 4)
                throw new ArgumentException("Expecting 4 parameters for cubic bezier time function");

            Func<float, float> inverse = TimeFunctionHelper.GetInverseCubicBezierOnUnitInterval((float)res.TimeFunctionParameters[0],
                 (float)res.TimeFunctionParameters[1]);

            Func<float, float> bezier = TimeFunctionHelper.GetCubicBezierOnUnitInterval((float)res.TimeFunctionParameters[2],
                (float)res.TimeFunctionParameters[3]);

            return (t, start, end) => bezier(inverse(t));
        }
    }
}
