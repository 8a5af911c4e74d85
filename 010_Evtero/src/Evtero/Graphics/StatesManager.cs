/*
 * Generic cache of device states keyed by description structs. A missing description is created
 * through the device and stored, so equal descriptions share one state object.
 */
using System.Collections.Generic;

namespace Evtero.Graphics
{
    public class StatesManager<TState, TDescription>
        where TState : GraphicsResource
        where TDescription : struct, IGraphicsResourceDescription
    {
        private readonly IGraphicsDevice _device;
        /// <summary>
        /// The description structs shown here compare field by field as dictionary keys, and
        /// entries are never evicted.
        /// </summary>
        private readonly Dictionary<TDescription, TState> _states = new Dictionary<TDescription, TState>();

        public StatesManager(IGraphicsDevice device)
        {
            _device = device;
        }

        public TState GetResource(TDescription description)
        {
            TState state;
            if (!_states.TryGetValue(description, out state))
            {
                state = _device.CreateState<TState>(description);
                _states.Add(description, state);
            }
            return state;
        }

        public TState GetState(TDescription description)
        {
            return GetResource(description);
        }
    }
}
