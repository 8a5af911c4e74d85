/*
 * Registers the dynamic-icon URL resolver as its interface on an Autofac builder; this must run
 * before the container is built.
 */
using Autofac;
using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service;

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon
{
    public static class DynamicIconConfiguration
    {
        public static void Configure(ContainerBuilder builder)
        {
            builder.RegisterType<SlotoCardsDynamicIconUrlResolver>().As<ISlotoCardsDynamicIconUrlResolver>();
        }
    }
} 
