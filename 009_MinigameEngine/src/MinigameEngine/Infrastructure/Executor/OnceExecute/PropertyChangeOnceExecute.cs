/*
 * Sets one named property to a fixed value on each given component through its property map, then
 * finishes synchronously. The executor is never initial.
 */
using System.Collections.Generic;
using Evtero;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public class PropertyChangeOnceExecute : BaseOnceExecute
    {
        private readonly List<ReflectComponent> _elements;
        private readonly object _value;
        private readonly string _propertyName;

        public PropertyChangeOnceExecute(List<ReflectComponent> elements, object value, string propertyName)
            : base(false)
        {
            _elements = elements;
            _value = value;
            _propertyName = propertyName;
        }

        protected override void StartCore()
        {
            foreach (var element in _elements)
            {
                element.PropertyMap.GetPropertyHolder(_propertyName).SetObject(element, _value);
            }
            // An empty element list still reaches here, so the step finishes without setting
            // anything.
            OnDone();
        }
    }
}
