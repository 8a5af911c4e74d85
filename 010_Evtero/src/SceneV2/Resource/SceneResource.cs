/*
 * Holds a scene's objects keyed by FastString. The constructor creates the dictionary empty, and
 * the property returns that same instance, so callers fill it in place but cannot swap it out.
 */
using System;
using System.Collections.Generic;
using Evtero.JSON;
using Evtero.Graphics;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;
using Evtero.SceneV2.Actions;

namespace Evtero.SceneV2.Resource
{
    public class SceneResource
    {
        Dictionary<FastString, Object> objects;

        public SceneResource()
        {
            objects = new Dictionary<FastString, Object>();
        }
        
        public Dictionary<FastString, Object> Objects { get { return objects; } }
    }
}
