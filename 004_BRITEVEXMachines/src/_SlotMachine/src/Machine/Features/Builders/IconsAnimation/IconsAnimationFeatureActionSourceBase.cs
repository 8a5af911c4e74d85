/*
 * Base for features that animate icons. On "Anim Set" it attaches the main icons resource and any
 * extra resources to the feature holder, places their icon nodes on the reel cells listed in the
 * view DTO, then runs the subclass's IconsAnimationAction. On "End Set" it runs DoBeforeEndAction
 * and disposes every resource in the same path order. OnInitialize must have run before "Anim Set"
 * is built, since the add actions capture the holder it finds. The view DTO is expected to be an
 * IconsAnimationFeatureDto like the one IconsAnimationFeatureDataBuilderBase produces.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconsAnimation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Evtero.Actions.Interval;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
    using Evtero.Scene.V3;

    using BRITEVEX.AnimationActions.Hierarchy;
    using BRITEVEX.Machines.Slots.Games.Common.Actions;
    using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconsAnimation;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
    using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
    using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
    using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
    using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

    /// <summary>
    /// used for show feature, that animate icon
    /// </summary>
    public abstract class IconsAnimationFeatureActionSourceBase : FeatureActionSourceBase
    {
        /// <summary>
        /// path to resources icon, and format name icons
        /// </summary>
        protected readonly string IconsResourcePath;

        /// <summary>
        /// format name icon
        /// </summary>
        protected readonly string IconsNameTemplate;

        /// <summary>
        /// Extra resource paths handled like IconsResourcePath; null means there are none.
        /// </summary>
        protected readonly IReadOnlyList<string> AdditionalResourcesPaths;

        /// <summary>Initializes a new instance of the <see cref="IconsAnimationFeatureActionSourceBase" /> class.</summary>
        protected IconsAnimationFeatureActionSourceBase(string iconsResourcePath, string iconsNameTemplate, IReadOnlyList<string> additionalAdditionalResourcesPaths = null)
        {
            this.IconsResourcePath = iconsResourcePath;
            this.IconsNameTemplate = iconsNameTemplate;
            // Null is stored as is; GetResourcesPaths checks for it on every call.
            this.AdditionalResourcesPaths = additionalAdditionalResourcesPaths;
        }

        /// <summary>
        /// node where we add this feature
        /// </summary>
        protected ContainerNode FeatureHolder;

        /// <summary>
        /// action that animates the placed icons
        /// </summary>
        protected abstract AbstractIntervalAction IconsAnimationAction(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext);

        /// <inheritdoc />
        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // Found once here and read each time the add actions are built.
            this.FeatureHolder = featureInitializeContext.RootScene.BfSearch<ContainerNode>("holder_feature");
        }

        /// <inheritdoc />
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
                   {
                       { "Anim Set", this.InitAndAnimateIconFunc },
                       { "End Set", this.EndAndDisposeIconFunc }
                   };
        }

        private AbstractIntervalAction InitAndAnimateIconFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // Placing must finish before the subclass animation starts, so the two steps run in
            // series.
            IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            actionBuilder.Add(this.AddRessouurceToHolderFunc(featureBuilderViewInfo, featureContext));

            actionBuilder.Add(this.IconsAnimationAction(featureBuilderViewInfo, featureContext));

            return actionBuilder.Build();
        }

        /// <summary>
        /// create action for adding resource on scene
        /// </summary>
        protected AbstractIntervalAction AddRessouurceToHolderFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();
            IActionBuilder addResourcesAction = ParallelActionBuilder.CreateActionBuilder();

            // Fetched once so that the add loop and the place loop walk the same paths in the same
            // order.
            List<string> allResourcesPaths = this.GetResourcesPaths();
            
            foreach (var resourcePath in allResourcesPaths)
            {
                var resourceReference = featureBuilderViewInfo.GetResourceReferenceByPath(resourcePath);
                // Instance is read while the action is built, not when it runs.
                addResourcesAction.Add(new AddChildToHolderAction(this.FeatureHolder, resourceReference.Instance));
            }

            // All resources are attached in parallel, and only then are the icons placed, also in
            // parallel, so no icon moves before its container is on the scene.
            actionBuilder.AppendBuilder(addResourcesAction);

            IActionBuilder showResourcesAction = ParallelActionBuilder.CreateActionBuilder();

            foreach (var resourcePath in allResourcesPaths)
            {
                showResourcesAction.Add(this.PlaceIcons(featureBuilderViewInfo, featureContext.PositionOnReelsDto, resourcePath));
            }

            actionBuilder.AppendBuilder(showResourcesAction);
            return actionBuilder.Build();
        }

        /// <summary>
        /// returns all paths to resources. AdditionalResourcesPaths added in end of list
        /// </summary>
        protected virtual List<string> GetResourcesPaths()
        {
            if (this.AdditionalResourcesPaths != null)
            {
                // The main path always comes first: "a" with extras ["b", "c"] gives ["a", "b",
                // "c"]. A new list is built on each call.
                return new List<string> { this.IconsResourcePath }.Concat(this.AdditionalResourcesPaths).ToList();
            }

            return new List<string> { this.IconsResourcePath };
        }

        /// <summary>
        /// doBeforeAction, remove resource from scene and dispose
        /// </summary>
        private AbstractIntervalAction EndAndDisposeIconFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            IActionBuilder actionBuilder = SeriesActionBuilder.CreateActionBuilder();

            // The hook's action runs before the first dispose, while every resource is still
            // present.
            actionBuilder.Add(this.DoBeforeEndAction(featureBuilderViewInfo, featureContext));

            foreach (var resourcePath in this.GetResourcesPaths())
            {
                ResourceReference holderResource = featureBuilderViewInfo.GetResourceReferenceByPath(resourcePath);
                // Resources are disposed one after another in GetResourcesPaths order.
                actionBuilder.Add(new DisposeResourceAction(holderResource));
            }
        
            return actionBuilder.Build();
        }

        private static IEnumerable<ReelLinePositionIconInfo> GetIconInfosToAnimate(IFeatureViewDto featureViewDto)
        {
            // Throws InvalidCastException unless the view DTO is an IconsAnimationFeatureDto; only
            // the position part of each info is kept.
            return ((IconsAnimationFeatureDto)featureViewDto).IconAnimationInfos.Select(info => info.IconInfo);
        }

        /// <summary>
        /// place icons on reel engine
        /// </summary>
        protected AbstractIntervalAction PlaceIcons(IFeatureBuilderViewInfo featureBuilderViewInfo, PositionOnReelsDto positionOnReelsDto,string pathToResources)
        {
            ResourceReference iconsResource = featureBuilderViewInfo.GetResourceReferenceByPath(pathToResources);

            // The same icon list is used for every resource path, so each resource is searched for
            // nodes with the same names.
            IEnumerable<ReelLinePositionIconInfo> iconsToAnimate = GetIconInfosToAnimate(featureBuilderViewInfo.CurrentFeatureViewDto);

            IActionBuilder placeIconsActionBuilder = ParallelActionBuilder.CreateActionBuilder();

            foreach (var iconInfo in iconsToAnimate)
            {
                // The cast requires the resource instance to be a ContainerNode.
                var iconObject = this.GetIconObjectByIconInfo((ContainerNode)iconsResource.Instance, iconInfo);

                placeIconsActionBuilder.Add(this.GetPositioningAction(positionOnReelsDto, iconInfo, iconObject));
            }

            return placeIconsActionBuilder.Build();
        }

        private AbstractIntervalAction GetPositioningAction(PositionOnReelsDto positionOnReelsDto, ReelLinePositionIconInfo iconInfo, ControlNode iconObject)
        {
            // Every icon is positioned with the reel data at index 0.
            return new ChangePositionOnReelAction(
                positionOnReelsDto.GetPositionOnReelsEngineDto(0),
                iconInfo,
                () => iconObject,
                true);
        }

        /// <summary>
        /// get controlnode uses template name
        /// </summary>
        protected ControlNode GetIconObjectByIconInfo(ContainerNode iconsContainer, ReelLinePositionIconInfo iconInfo)
        {
            // Position is passed as the first format argument, so a template "icon_{0}" with
            // Position 3 gives "icon_3".
            return iconsContainer.BfSearch<ControlNode>(string.Format(this.IconsNameTemplate, iconInfo.Position));
        }

        /// <summary>
        /// action, witch wil be play before ending feature
        /// </summary>
        protected virtual AbstractIntervalAction DoBeforeEndAction(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // Does nothing by default; subclasses override it to add a step before the resources
            // are disposed.
            return new EmptyIntervalAction();
        }
    }
}
