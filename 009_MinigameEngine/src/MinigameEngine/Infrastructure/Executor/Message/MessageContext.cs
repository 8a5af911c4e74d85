/*
 * Resolves `{name}` expressions against a round message. `Eval` reads the named property and
 * returns either the value itself or the surrounding text with the value substituted in.
 * Collections are mapped lazily, one element at a time. The other methods reshape that result into
 * a sequence, a string or a typed sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Executor.Message
{
    public class MessageContext
    {
        public readonly IRoundMessage Message;

        public MessageContext(IRoundMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            this.Message = message;
        }

        /// <summary>
        /// Text without a brace pair comes back unchanged; a property that resolves to null throws
        /// `MissingParameterException`.
        /// </summary>
        public object Eval(string expression, Func<object, object> toString = null)
        {
            if (string.IsNullOrEmpty(expression) || !expression.ContainsCurlyBraces())
            {
                return expression;
            }

            if (toString == null)
            {
                toString = x => x;
            }

            var paramName = expression.GetStringBetweenCurlyBraces();
            var paramNameWithCurlyBraces = paramName.WrappedWithCurlyBraces();

            var propertyValue = this.Message.GetPropertyValue(paramName);
            if (propertyValue == null)
            {
                throw new MissingParameterException(paramName);
            }

            var data = propertyValue;
            
            Func<object, object> format;
            if (expression.JustParameterInCurlyBraces())
            {
                format = toString;
            }
            else
            {
                // Every occurrence of that placeholder is replaced, so `Score: {points}` with
                // points 5 becomes `Score: 5`.
                format = x => expression.Replace(paramNameWithCurlyBraces, toString(x).ToString());
            }
            
            var type = data.GetType();
            // Strings are tested here, before the `IEnumerable` branch, so they are not treated as
            // character collections.
            if (type.GetTypeInfo().IsPrimitive || type == typeof(string) || type == typeof(decimal))
            {
                return format(data);
            }

            var enumerable = data as IEnumerable;
            if (enumerable != null)
            {
                // The `Select` is lazy, so `format` runs only when the caller enumerates the
                // result.
                return enumerable.Cast<object>().Select(format);    
            }

            // Other objects are returned as they are, without `toString` or substitution.
            return data;
        }

        public IEnumerable EvalAsEnumerable(string expression, Func<object, object> format = null)
        {
            var data = Eval(expression, format);
            var enumerable = data as IEnumerable;
            // A string or a single value is wrapped in a one-element array, so callers can always
            // iterate.
            return enumerable != null && data.GetType() != typeof(string) ? enumerable : new[] { data };
        }

        public string EvalAsString(string expression, Func<object, object> format = null)
        {
            return Eval(expression, format).ToString();
        }

        public IEnumerable<T> EvalAsEnumerable<T>(string expression, Func<object, object> format = null)
        {
            return EvalAsEnumerable(expression, format).Cast<T>();
        }
    }
}
