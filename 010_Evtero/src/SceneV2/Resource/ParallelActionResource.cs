/*
 * Data record holding one untyped array of child action descriptions, with no JSON name attribute
 * on it.
 */
using Evtero.SceneV2.Actions;
using Evtero.Input;
using Evtero.Actions;
using Evtero.JSON;
using Evtero.Graphics;

namespace Evtero.SceneV2.Resource
{
    public class ParallelActionResource
    {
        public object[] Actions;
    }
}
