/*
 * Builds the Autofac module registrations on a background task, timing the work, and later merges
 * them into an existing container.
 */
namespace BRITEVEX.Arena.Bootstrap
{
    using System.Threading.Tasks;
    using Autofac;
    using ModulesRegistrator;
    using Core.Utils;

    public class ModulesBootstrapper
    {
        public Task RegistrationTask;
        public ContainerBuilder Builder { get; private set; }
        public bool IsCompleted { get; private set; }
        public bool _fullOffLine;

        public ModulesBootstrapper(bool fullOffLine = false)
        {
            _fullOffLine = fullOffLine;
        }

        public void Initialize()
        {
            IsCompleted = false;
            // Builder is assigned inside the task, so it stays null until the task has run; await
            // RegistrationTask before calling UpdateBuilder.
            RegistrationTask = TaskUtils.Run(() =>
            {
                using (LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.ModulesRegistration))
                {
                    Builder = new ContainerBuilder();
                    new ModulesRegistratorCommand().RegisterModules(Builder, _fullOffLine);
                }
            });
        }

        public void UpdateBuilder(IContainer container)
        {
            // IsCompleted turns true only here, after the registrations are added to the given
            // container.
            Builder.Update(container);
            IsCompleted = true;
        }
    }
}
