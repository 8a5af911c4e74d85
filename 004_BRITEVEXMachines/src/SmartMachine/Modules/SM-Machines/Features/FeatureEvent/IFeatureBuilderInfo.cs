/*
 * Splits feature-builder queries into small interfaces: availability by id, general info by id,
 * the general and view parts of one feature's info, and typed model data. FeatureBuilderInfo
 * implements the general and view parts, and FeaturesEventDto uses the availability and info
 * providers.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public interface IFeatureBuilderAvailable
    {
        bool IsFeatureAvailableById(string id);
    }

    public interface IFeatureBuilderInfo
    {
        IFeatureBuilderGeneralInfo GetFeatureBuilderInfoById(string featureId);
    }

    public interface IFeatureBuilderGeneralInfo
    {
        string Id { get; }
        bool IsAvailable { get; }
        IFeatureModelDto FeatureModelDto { get; }
    }

    public interface IFeatureBuilderViewInfo
    {
        IFeatureViewDto CurrentFeatureViewDto { get; }
        IFeatureViewDto PreviousFeatureViewDto { get; }
        ResourceReference GetResourceReferenceByPath(string resourcePath);
        ResourceReference[] GetAllResourceReferencesByPath(string resourcePath);
    }

    public interface IFeatureBuilderData
    {
        /// <summary>
        /// The overloads that take a response constrain T with new(), so an implementation may
        /// create a fresh T; the id-only overload has no such constraint. TryGetModelDataById
        /// returns a bool alongside the out value.
        /// </summary>
        T GetModelDataById<T>(string featureId, IFeatureResponse currentResponse) where T : class, IFeatureModelDto, new();
        T GetModelDataById<T>(string featureId) where T : class, IFeatureModelDto;
        bool TryGetModelDataById<T>(string featureId, IFeatureResponse currentResponse, out T data)
            where T : class, IFeatureModelDto, new();
    }
}
