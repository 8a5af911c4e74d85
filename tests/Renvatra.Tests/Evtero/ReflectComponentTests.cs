/*
 * Checks that a game component can expose properties and methods by string name through maps kept
 * per type. Lamp builds one PropertyMap and one MethodMap in static fields and returns them from
 * the overridden getters, so all Lamps share the same maps. The test sets, reads and calls through
 * those maps by name, and checks that a plain GameComponent does not see Lamp's entries.
 */
using Evtero;
using Evtero.Components;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class ReflectComponentTests
    {
        private sealed class Lamp : GameComponent
        {
            /// <summary>
            /// Static initializers run once, in declaration order, before the first Lamp is made.
            /// </summary>
            private static readonly PropertyMap Properties = CreateProperties();
            private static readonly MethodMap Methods = CreateMethods();

            public float Brightness;
            public int Blinks;

            private static PropertyMap CreateProperties()
            {
                PropertyMap map = CreatePropertyMap<Lamp>();
                // Registers a setter, a getter and a default value of 0.5 under the name
                // brightness.
                map.Register<Lamp, float>("brightness", (l, v) => l.Brightness = v, l => l.Brightness, 0.5f);
                return map;
            }

            private static MethodMap CreateMethods()
            {
                MethodMap map = CreateMethodMap<Lamp>();
                // Each call adds n to Blinks, so invoking it with 3 leaves 3.
                map.Register<Lamp, int>("blink", (l, n) => l.Blinks += n);
                return map;
            }

            protected override PropertyMap GetPropertyMap() { return Properties; }
            protected override MethodMap GetMethodMap() { return Methods; }
        }

        [Fact]
        public void Properties_and_methods_are_set_and_called_by_name()
        {
            var lamp = new Lamp();

            IPropertyHolder brightness = lamp.PropertyMap.GetPropertyHolder("brightness");
            brightness.SetObject(lamp, 0.8f);
            lamp.MethodMap.GetMethodHolder<int>("blink").Invoke(lamp, 3);

            Assert.Equal(0.8f, lamp.Brightness);
            Assert.Equal(0.5f, brightness.DefaultObject);
            Assert.Equal(typeof(float), brightness.PropertyType.Type);
            Assert.Equal(3, lamp.Blinks);
            Assert.False(lamp.PropertyMap.ContainsProperty("color"));
            // A base GameComponent has its own map, which must not hold the names registered for
            // Lamp.
            Assert.False(new GameComponent().PropertyMap.ContainsProperty("brightness"));
        }
    }
}
