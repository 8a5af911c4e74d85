/*
 * Base for tracking a feature's resources. Initialize stores the log writer, collects the resource
 * references from the subclass and then runs the subclass hook. GetLoadedResources asks the
 * subclass which scene paths a feature model needs. Preload then creates any of those not yet
 * instantiated, returns the matched references and logs paths that have no reference. Initialize
 * must run before either, since Preload uses the collected list and the writer.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    using System.Collections.Generic;
    using System.Linq;
    using Games.Common.ResourceManagement_new;
    using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

    public abstract class FeatureResourceMonitorBaseCore : System.IDisposable
    {
        /// <summary>
        /// Null until Initialize sets it from CollectResourceReferences.
        /// </summary>
        protected List<ResourceReference> ResourceReferences;

        private IFeatureBuilderLogWriter _featureLogWriter;

        protected abstract string[] GetResourcesForLoad(Features.Dto.IFeatureModelDto featureModelDto);

        protected abstract List<ResourceReference> CollectResourceReferences(IFeatureInitializeContext featureInitializeContext);

        public virtual List<ResourceReference> GetLoadedResources(Features.Dto.IFeatureModelDto featureModelDto)
        {
            var neededResources = GetResourcesForLoad(featureModelDto);
            return Preload(neededResources);
        }

        public void Initialize(IFeatureInitializeContext featureInitializeContext)
        {
            _featureLogWriter = featureInitializeContext.FeatureLogWriter;

            // Collected before OnInitializeBase, so subclasses can use the list in that hook.
            this.ResourceReferences = CollectResourceReferences(featureInitializeContext);

            OnInitializeBase(featureInitializeContext);
        }

        protected List<ResourceReference> Preload(string[] needed)
        {
            var loadedResources = new List<ResourceReference>();
            // Working copy in which each match removes one occurrence, so a path requested once
            // matches only the first reference with that path.
            var neededNames = needed.ToList();

            for (var i = 0; i < ResourceReferences.Count; i++)
            {
                var currentResourceReference = ResourceReferences[i];
                var source = currentResourceReference.ResourceSource;

                if (neededNames.Contains(source.ScenePath))
                {
                    // References that already have an instance are reused, not created again.
                    if (currentResourceReference.Instance == null)
                    {
                        RunLoadResourceReference(currentResourceReference);
                    }
                    
                    loadedResources.Add(currentResourceReference);
                    neededNames.Remove(source.ScenePath);
                }
            }

            // E.g. needing a and b with references for a and c returns a's reference and logs b.
            if (neededNames.Count > 0)
            {
                _featureLogWriter.WriteToLog(string.Empty,
                    $"Resources which were not loaded: {string.Join(", ", neededNames)}");
            }

            return loadedResources;
        }

        protected virtual void OnInitializeBase(IFeatureInitializeContext featureInitializeContext)
        {

        }

        protected void RunLoadResourceReference(ResourceReference resourceReference)
        {
            resourceReference.Create();
        }

        public virtual void Dispose()
        {

        }
    }
}
