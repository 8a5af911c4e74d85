/*
 * Registers TextResourceService and Translator as container-wide singletons. Translator is exposed
 * both as ITranslator and as itself from one registration, so both resolve to the same instance.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.TextResources
{
    public class TextResourceModule : IModuleBootstrapper
    {
        public void Register(Autofac.ContainerBuilder builder)
        {
            builder.RegisterType<TextResourceService>().AsSelf().SingleInstance();
            
            builder.RegisterType<Translator>().As<ITranslator>().AsSelf().SingleInstance();
        }
    }
}
