/*
 * Builds the animation actions for a clash battle slot feature. Monster icons are highlighted on
 * the reels and fly into a battle panel, heroes on each reel are highlighted as they land, and
 * then either each hero fights the stacked monsters or the hero falls. FillAnimationSets maps set
 * names to functions, and each function turns the current ClashBattleFeatureDto into an interval
 * action. The sets share state through fields, so their order matters. OnInitialize caches scene
 * nodes and sounds. "Start Set" creates the battle animator, and "Intro Set" needs it. "Intro Set"
 * creates the presenters that the highlight, anim and end sets use, and "End Set" disposes them.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash
{
    using BRITEVEX.AnimationActions;
    using BRITEVEX.AnimationActions.StateMachine;
    using BRITEVEX.Machines.Slots.Components.Actions;
    using BRITEVEX.Machines.Slots.Games.Common.Actions;
    using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.BattleBlocks;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
    using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
    using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
    using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter;
    using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
    using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
    using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
    using BRITEVEX.Machines.Utils;
    using BRITEVEX.SlotEventDispatcher;

    using Evtero;
    using Evtero.Actions;
    using Evtero.Actions.Interval;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
    using Evtero.Ext;
    using Evtero.Fsm;
    using Evtero.Scene.V3;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ActionHelpers = Evtero.Ext.ActionHelpers;
    using DelayAction = BRITEVEX.AnimationActions.DelayAction;

    public class ClashBattleFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Feature configuration read throughout: reel count, super hero icon ids, voiceover
        /// counts, and flags for clash voiceovers and the final effect.
        /// </summary>
        protected readonly ClashFeatureAnimationContext ClashFeatureContext;

        private SoundNode _heroLandingSound;
        private ContainerNode _holder;
        private ControlNode _shadow;
        private ContainerNode _heroIconHolder;
        /// <summary>
        /// Assigned in RestoreSetFunc. IntroSetFunc and every later set call into it, so "Start
        /// Set" has to be built before them.
        /// </summary>
        private ClashBattleGroupBlockAnimator _battleAnimator;
        /// <summary>
        /// The presenters from here to _heroClashIconPresenter are null until IntroSetFunc runs,
        /// and EndAnimation disposes them.
        /// </summary>
        private GameFieldPresenter _flyIconPresenter;
        private GameFieldPresenter _particlePresenter;
        private GameFieldPresenter _staticIconPresenter;
        /// <summary>
        /// _heroHighLightIconPresenter and _heroClashIconPresenter load the same hero icon resource
        /// as separate presenters. This lets the idle highlight icon ("shine_" keys) be hidden
        /// while the clash icon ("clash" key) plays at the same position.
        /// </summary>
        private GameFieldPresenter _heroHighLightIconPresenter;
        private GameFieldPresenter _heroClashIconPresenter;
        /// <summary>
        /// Kept from OnInitialize only for its EventDispatcher, which raises the reel background
        /// and prize events.
        /// </summary>
        private MultiEngineFeatureInitializeContext _featureInitializeContext;
        private ControlNode _flySound;
        /// <summary>
        /// Assigned only when showFinalEffect is set. GetClashBattleAnimation reads it only under
        /// the same flag.
        /// </summary>
        private ControlNode _finalEffect;
        private IReadOnlyList<SoundNode> _heroLandingVoiceovers;
        /// <summary>
        /// Filled only when playClashVoiceOvers is set. Otherwise it stays null, and
        /// GetClashBattleAnimation indexes it only under that flag.
        /// </summary>
        private IReadOnlyList<SoundNode> _heroClashVoiceovers;
        /// <summary>
        /// Taken from the initialize context and used to pick a random landing or clash voiceover.
        /// </summary>
        private Random _random;

        public ClashBattleFeatureActionSource(ClashFeatureAnimationContext clashFeatureContext)
        {
            ClashFeatureContext = clashFeatureContext;
        }

        /// <summary>
        /// Returns the four fixed sets plus one highlight set per reel. For example, reelAmount 5
        /// gives nine entries, "HighlightHeroSetId_reel_0" through "HighlightHeroSetId_reel_4".
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            FillAnimationSets()
        {
            var nameToBlockFunction =
                new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
                    {
                        { "Start Set", this.RestoreSetFunc },
                        { "Anim Set", this.AnimSetFunc },
                        { "Intro Set", this.IntroSetFunc },
                        { "End Set", this.EndAnimation }
                    };

            this.AddHighlightHeroFunctions(nameToBlockFunction);

            return nameToBlockFunction;
        }

        /// <summary>
        /// Caches scene nodes and sounds by id before any set is built. GetChildSoundNode uses
        /// First, so it throws if a named sound node holds no SoundNode.
        /// </summary>
        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            var rootScene = featureInitializeContext.RootScene;
            var soundScene = featureInitializeContext.SoundScene;
            this._holder = rootScene.FindById<ContainerNode>("holder_feature");
            this._heroIconHolder = rootScene.FindById<ContainerNode>("hero_icon_holder");
            this._heroLandingSound = GetChildSoundNode(soundScene, "hero_landing");
            // Builds one landing voiceover per index that EnumerableHelper.CreateListOf produces
            // for the configured count. Each index is formatted into the node id.
            this._heroLandingVoiceovers = EnumerableHelper.CreateListOf(
                index => GetChildSoundNode(soundScene, $"hercules_landing_sound_{index}"),
                this.ClashFeatureContext.countOfHeroLandingVoiceovers);
            if (this.ClashFeatureContext.playClashVoiceOvers)
            {
                this._heroClashVoiceovers = EnumerableHelper.CreateListOf(
                    index => GetChildSoundNode(soundScene, $"hercules_clash_sound_{index}"),
                    this.ClashFeatureContext.countOfHeroClashVoiceovers);
            }

            // The shadow is looked up only when super hero icons are configured. The code that
            // changes its state runs only for a hero whose icon id is in that list.
            if (!this.ClashFeatureContext.superHeroIcons.IsNullOrEmpty())
            {
                this._shadow = rootScene.FindById<ControlNode>("shadow");
            }

            // This direct cast throws InvalidCastException if the context is any other
            // IFeatureInitializeContext implementation.
            this._featureInitializeContext = (MultiEngineFeatureInitializeContext)featureInitializeContext;
            this._random = featureInitializeContext.Random;
        }

        /// <summary>
        /// Virtual factory for the animator, built around the clash scene node that RestoreSetFunc
        /// passes in.
        /// </summary>
        protected virtual ClashBattleGroupBlockAnimator CreateClashAnimator(ControlNode externalReference)
        {
            return new ClashBattleGroupBlockAnimator(
                externalReference,
                ClashFeatureConstants.ItemsPositionsPriority);
        }

        /// <summary>
        /// True only for the rightmost reel that holds a hero, so the landing voiceover plays once,
        /// on the last highlighted reel. With heroes on reels 1 and 3, only reel 3 returns true.
        /// Max throws on an empty list, but the only caller reaches this after finding a hero on
        /// the reel.
        /// </summary>
        protected virtual bool WillBePlayedLandingVoiceOvers(IReadOnlyList<HeroDto> heroDtos, int reelIndex)
        {
            return heroDtos.Select(d => d.Icon.ReelIndex).Max() == reelIndex;
        }

        private void AddHighlightHeroFunctions(Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> sets)
        {
            // Registers one highlight set per reel, each closing over its own reel index.
            for (var reel = 0; reel < this.ClashFeatureContext.reelAmount; reel++)
            {
                // A C# for loop shares one variable across iterations. Without this copy, every
                // lambda would see the final value, reelAmount.
                var reelIndex = reel;
                var setKey = $"HighlightHeroSetId_reel_{reelIndex}";
                sets.Add(
                    setKey,
                    (viewInfo, featureContext) => this.HighlightHeroFunc(reelIndex, viewInfo));
            }
        }

        /// <summary>
        /// Highlights the heroes that landed on one reel. The leftmost hero reel also shows the
        /// shadow and raises the reel background event, so with heroes on reels 1 and 3 those
        /// happen once, on reel 1.
        /// </summary>
        private AbstractIntervalAction HighlightHeroFunc(int reelIndex, IFeatureBuilderViewInfo viewInfo)
        {
            var clashDto =
                (ClashBattleFeatureDto)viewInfo.CurrentFeatureViewDto;

            var clashHeroes = clashDto.HeroDtos.Select(d => d.Icon).ToList();
            var heroes = clashHeroes.Where(icon => icon.ReelIndex == reelIndex).ToList();

            // With no hero on this reel the set still has to return an action, so it returns a
            // zero-duration one.
            if (heroes.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            var isMinIndexReel = clashHeroes.Select(d => d.ReelIndex).Min() == reelIndex;
            var heroKey = $"shine_{reelIndex}";
            // Whether this reel counts as super depends only on its first hero. heroes is
            // non-empty here, so the null check always passes.
            var firstEnabledIcon = heroes.FirstOrDefault();
            var isSuperIcon = firstEnabledIcon != null && this.ClashFeatureContext.superHeroIcons.Contains(firstEnabledIcon.IconId);
            var stateName = isSuperIcon ? "show_super" : "show";
            // The series first shows the shadow and raises the event when those apply, then places
            // each hero icon. It then plays the shine state on all highlight icons and ends with
            // the landing sound.
            var eventText = isSuperIcon ? "showSuperClashReelBg" : "showClashReelBg";

            // @formatter:off
            return SeriesActionBuilder.CreateActionBuilder()
                   .AddActionIf(
                       isMinIndexReel && isSuperIcon,
                       new ChangeStateAction(
                           "show",
                           () => this._shadow.StateMachine))
                   .AddActionIf(
                       isMinIndexReel,
                       new DispatchEventAction(
                           this._featureInitializeContext.EventDispatcher, 
                           new SimpleEventWithId(eventText)))
                   .AddActions(heroes.Select(icon => this.ShowHeroIconIdleAnimation(heroKey, icon)).ToArray())
                   .AddAction(this._heroHighLightIconPresenter.PlayAll(heroKey, stateName))
                   .AddActionIf(heroes.Any(), this.GetHeroLandingSoundAction(clashDto.HeroDtos, reelIndex))
                   .Build();
            // @formatter:on
        }

        /// <summary>
        /// Stops the landing sound before playing it again so that it restarts even if an earlier
        /// reel's sound is still running. The voiceover is chosen inside a lambda, so Random.Next
        /// picks an index from 0 to Count - 1 when the action runs, not when it is built.
        /// </summary>
        private AbstractIntervalAction GetHeroLandingSoundAction(IReadOnlyList<HeroDto> heroDtos, int reelIndex)
        {
            var needVoice = this.WillBePlayedLandingVoiceOvers(heroDtos, reelIndex);

            return SeriesActionBuilder.CreateActionBuilder()
                .AddActions(
                    new FuncIntervalAction(() => this._heroLandingSound.Stop(), true),
                    new PlaySoundOnceAction(() => this._heroLandingSound, false, true))
                .AddActionIf(
                    needVoice,
                    new PlaySoundOnceAction(
                        () => this._heroLandingVoiceovers[this._random.Next(this._heroLandingVoiceovers.Count)],
                        false, true))
                .Build();
        }

        private AbstractIntervalAction ShowHeroIconIdleAnimation(string heroKey, ReelLinePositionIconInfo icon)
        {
            return this._heroHighLightIconPresenter.Show(heroKey, icon);
        }

        /// <summary>
        /// Creates the presenters for static, hero, particle and flying icons, attaching them under
        /// the feature holder or the hero icon holder. It then seeds the battle panel with each
        /// monster's finish values. _battleAnimator must already exist, which means RestoreSetFunc
        /// has run.
        /// </summary>
        private AbstractIntervalAction IntroSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var clashDto = (ClashBattleFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            // Runs a zero-time Update over the whole holder subtree before the presenters are
            // created under it.
            CallUpdateForAllChildren(this._holder);
            this._staticIconPresenter = this.InitGameFieldPresenter(
                featureBuilderViewInfo,
                actionFeatureContext,
                "slot/popups/FlyIcon/static.object",
                this._holder);
            this._heroHighLightIconPresenter = this.InitGameFieldPresenter(
                featureBuilderViewInfo,
                actionFeatureContext,
                "slot/popups/clash_feature/HeroIcon/scene.object",
                this._heroIconHolder);
            this._heroClashIconPresenter = this.InitGameFieldPresenter(
                featureBuilderViewInfo,
                actionFeatureContext,
                "slot/popups/clash_feature/HeroIcon/scene.object",
                this._heroIconHolder);
            this._particlePresenter = this.InitGameFieldPresenter(
                featureBuilderViewInfo,
                actionFeatureContext,
                "slot/popups/FlyIcon/particles.object",
                this._holder);
            // The final effect node is looked up only when the flag is set, matching the guard in
            // GetClashBattleAnimation.
            if (this.ClashFeatureContext.showFinalEffect)
            {
                this._finalEffect = this._holder.FindById<ControlNode>("effect_final");
            }

            this._flyIconPresenter = this.InitGameFieldPresenter(
                featureBuilderViewInfo,
                actionFeatureContext,
                "slot/popups/FlyIcon/scene.object",
                this._holder);
            // Takes the flying sound node out of the sound resource and attaches it under the
            // holder. The move animation restarts it for each monster.
            var flyVoiceOvers = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/FlyIcon/sound");
            this._flySound = flyVoiceOvers.Instance.FindById<ControlNode>("flying_sound");
            this._holder.AddChild(this._flySound);

            // Initializes the animator, then returns its action that sets the start values for the
            // monster items.
            this._battleAnimator.OnInitialize();
            return this._battleAnimator.InitStartSetItems(clashDto.MonstersFinishValues);
        }

        /// <summary>
        /// Depth-first, updating each parent before its children.
        /// </summary>
        private static void CallUpdateForAllChildren(AbstractNode node)
        {
            node.Update(GameTime.Zero);
            foreach (var child in node.Children)
            {
                CallUpdateForAllChildren(child);
            }
        }

        /// <summary>
        /// Returns the first SoundNode under the node with this id. First throws
        /// InvalidOperationException when there is none.
        /// </summary>
        protected static SoundNode GetChildSoundNode(ContainerNode root, string parentId)
        {
            return root.FindById<ControlNode>(parentId).FindByType<SoundNode>().First();
        }

        /// <summary>
        /// Runs the steps in series. All monster highlights start together, then monsters fly to
        /// the panel one at a time. If the hero is dead, it falls and its highlight icons are
        /// hidden; if alive, each hero fights in turn. The shadow is hidden if any hero is super,
        /// and "hideClashReelBg" is always dispatched last.
        /// </summary>
        private AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var clashDto = (ClashBattleFeatureDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            // Here any super hero counts, while HighlightHeroFunc checks only the first hero on
            // each reel.
            var isHeroSuper = clashDto.HeroDtos.Any(heroDto => this.ClashFeatureContext.superHeroIcons.Contains(heroDto.Icon.IconId));

            return SeriesActionBuilder.CreateActionBuilder()
                .AddAction(this.HighlightMonsterIcons(clashDto))
                .AddAction(this.MoveMonstersToFeature(clashDto, GetAnimationDuration(featureBuilderViewInfo)))
                .AddActionIf(!clashDto.IsHeroAlive, this._battleAnimator.FallHero())
                .AddActionsIf(
                    !clashDto.IsHeroAlive,
                    clashDto.HeroDtos.Select(this.HideHeroAnimation).ToArray())
                .AddActionsIf(
                    clashDto.IsHeroAlive && clashDto.HeroDtos.Any(),
                    clashDto.HeroDtos.Select(this.GetClashBattleAnimation).ToArray())
                .AddActionIf(isHeroSuper, new ChangeStateAction("hide", () => this._shadow.StateMachine))
                .AddAction(new DispatchEventAction(
                    this._featureInitializeContext.EventDispatcher,
                    new SimpleEventWithId("hideClashReelBg")))
                .Build();
        }

        private AbstractIntervalAction HideHeroAnimation(HeroDto hero)
        {
            return this._heroHighLightIconPresenter.Hide(hero.Icon);
        }

        /// <summary>
        /// A ProgressId of -1 means the hero does not fight and only has its highlight icon hidden.
        /// Otherwise the animator prepares the fight. It then removes the matching items while the
        /// hero clash icon plays in parallel, and returns to idle.
        /// </summary>
        private AbstractIntervalAction GetClashBattleAnimation(HeroDto hero)
        {
            var builder = SeriesActionBuilder.CreateActionBuilder();
            if (hero.ProgressId != -1)
            {
                // Passed into RemoveItemsByType. It waits 900 ms, plays a clash voiceover when
                // enabled, and then raises "AddClashPrizeToWinInfo" with this hero's PrizeValue.
                var soundActionBuilder = SeriesActionBuilder.CreateActionBuilder();
                soundActionBuilder.Add(new DelayAction(900));
                soundActionBuilder.AddIf(
                    this.ClashFeatureContext.playClashVoiceOvers,
                    new PlaySoundOnceAction(
                        () => this._heroClashVoiceovers[this._random.Next(this._heroClashVoiceovers.Count)],
                        false,
                        true));
                soundActionBuilder.Add(
                    new DispatchEventAction(
                        this._featureInitializeContext.EventDispatcher,
                        new SimpleEventWithId("AddClashPrizeToWinInfo", hero.PrizeValue)));

                var isSuper = this.ClashFeatureContext.superHeroIcons.Contains(hero.Icon.IconId);
                builder.Add(this._battleAnimator.PrepareForFight(isSuper));
                builder.Add(
                    new ParallelInterval(
                        this._battleAnimator.RemoveItemsByType(hero.ProgressId, soundActionBuilder.Build(), isSuper),
                        this.ClashHeroAnimation(hero.Icon)));
                builder.Add(this._battleAnimator.PlayHeroIdleAnimation());
            }
            else
            {
                builder.Add(this._heroHighLightIconPresenter.Hide(hero.Icon));
            }

            if (this.ClashFeatureContext.showFinalEffect)
            {
                // When ProgressId equals 3 and the final effect is enabled, the effect changes
                // from "show" to "default".
                if (hero.ProgressId == 3)
                {
                    builder.Add(
                        new WaitAndChangeStateAction(
                            "show",
                            "default",
                            this._finalEffect,
                            true));
                }
            }

            // Also when ProgressId equals 3, the clash panel is hidden after a further 500 ms
            // delay.
            builder.AddIf(
                hero.ProgressId == 3,
                new SeriesAction(
                    new DelayAction(500),
                    this._battleAnimator.HideClashPanelAction()));

            return builder.Build();
        }

        /// <summary>
        /// Shows the clash icon at the hero's position and hides its highlight icon. It plays
        /// "show" or "show_super" to the end, then hides every clash icon.
        /// </summary>
        private AbstractIntervalAction ClashHeroAnimation(ReelLinePositionIconInfo icon)
        {
            var isSuper = this.ClashFeatureContext.superHeroIcons.Contains(icon.IconId);

            var stateName = isSuper ? "show_super" : "show";

            return new SeriesAction(
                this._heroClashIconPresenter.Show("clash", icon),
                this._heroHighLightIconPresenter.Hide(icon),
                this._heroClashIconPresenter.PlayAndWaitAll("clash", stateName),
                this._heroClashIconPresenter.HideAll());
        }

        /// <summary>
        /// Reads the length of the "show" state on the node "fly_key_0" and truncates it to an int.
        /// This single duration is used for every monster's flight, whatever its type.
        /// </summary>
        private static int GetAnimationDuration(IFeatureBuilderViewInfo featureBuilderViewInfo)
        {
            var fly = featureBuilderViewInfo.GetResourceReferenceByPath("slot/popups/FlyIcon/scene.object");

            var flyIconNode = fly.Instance.FindById<ControlNode>($"fly_key_{0}");

            return (int)flyIconNode.FindStateDuration("show");
        }

        private AbstractIntervalAction HighlightMonsterIcons(ClashBattleFeatureDto dto)
        {
            // Each monster stack gets its own highlight, and all of them start at the same time.
            return new ParallelInterval(dto.MonstersUpdateValues.Select(this.CreateHighlightAction).ToList());
        }

        /// <summary>
        /// Resets the static icon for this monster type at its reel location and plays its "show"
        /// state.
        /// </summary>
        private AbstractIntervalAction CreateHighlightAction(StackMonstersDto dto)
        {
            var staticNodeKey = $"static_key_{dto.MonsterType}";

            return
                SeriesActionBuilder.CreateActionBuilder().AddAction(this._staticIconPresenter.ShowReset(staticNodeKey, dto.IconLocation))
                    .AddAction(this._staticIconPresenter.PlayAll(staticNodeKey, "show"))
                    .Build();
        }

        private AbstractIntervalAction MoveMonstersToFeature(ClashBattleFeatureDto dto, int duration)
        {
            // The flights run in series, each lasting at least duration. Three monster stacks with
            // an 800 ms duration take at least 2400 ms before the hero steps start.
            return SeriesActionBuilder.CreateActionBuilder().AddActions(
                dto.MonstersUpdateValues.Select(
                    updateDto => this.CreateMonsterMoveAnimation(updateDto, duration)).ToArray()).Build();
        }

        /// <summary>
        /// AddItem registers the monster with the animator and returns its target position in the
        /// panel. An infinite coordinate means there is nothing to fly to, so the flight is
        /// skipped, but the item has already been added.
        /// </summary>
        private AbstractIntervalAction CreateMonsterMoveAnimation(StackMonstersDto dto, int duration)
        {
            var finishPosition = this._battleAnimator.AddItem(dto.MonsterType, dto.PrizePool);
            if (float.IsInfinity(finishPosition.X) || float.IsInfinity(finishPosition.Y))
            {
                return new EmptyIntervalAction(0);
            }

            // The flight, the animator's add-item action and a default-then-play restart of the
            // flying sound run in parallel. Once all three finish, the fly and particle icons at
            // the source cell are hidden.
            return new SeriesAction(
                new ParallelInterval(
                    this.CreateAnimationFlyIcon(dto, finishPosition, duration),
                    this._battleAnimator.AddItemAction(),
                    new SeriesAction(
                        new ChangeStateAction("default", () => this._flySound.StateMachine), 
                        new ChangeStateAction("play", () => this._flySound.StateMachine))),
                this._flyIconPresenter.Hide(dto.IconLocation),
                this._particlePresenter.Hide(dto.IconLocation));
        }

        /// <summary>
        /// The particle presenter uses the empty key, and the monster type is chosen by the
        /// "show{MonsterType}" state. Fly icons use a per-type key instead. The static icon is
        /// hidden only after the fly icon has replaced it, and then movement and state playback run
        /// together.
        /// </summary>
        private AbstractIntervalAction CreateAnimationFlyIcon(StackMonstersDto dto, Vector2D finishPosition, int duration)
        {
            var flyNodeKey = $"fly_key_{dto.MonsterType}";
            return new SeriesAction(
                this._particlePresenter.ShowReset(string.Empty, dto.IconLocation),
                this._flyIconPresenter.ShowReset(flyNodeKey, dto.IconLocation),
                this._flyIconPresenter.PlayAll(flyNodeKey, "default"),
                this._staticIconPresenter.Hide(dto.IconLocation),
                new ParallelInterval(
                    this._flyIconPresenter.MoveToPosition(flyNodeKey, dto.IconLocation, finishPosition, duration),
                    this._flyIconPresenter.PlayAndWaitAll(flyNodeKey, "show"),
                    this._particlePresenter.MoveToPosition(
                        string.Empty,
                        dto.IconLocation,
                        finishPosition,
                        duration),
                    this._particlePresenter.PlayAndWaitAll(string.Empty, $"show{dto.MonsterType}")));
        }

        /// <summary>
        /// Wraps one resource instance in a GameFieldPresenter that places nodes under the given
        /// holder using the reel positions. Init is called before the presenter is returned.
        /// </summary>
        private GameFieldPresenter InitGameFieldPresenter(
            IFeatureBuilderViewInfo featureBuilderViewInfo,
            IActionFeatureContext actionFeatureContext,
            string resourcePath,
            ContainerNode holder)
        {
            var resource = featureBuilderViewInfo.GetResourceReferenceByPath(resourcePath);
            var reelPresenter = new GameFieldPresenter(
                actionFeatureContext.PositionOnReelsDto,
                holder,
                new ReferenceResourceProvider(resource.Instance));
            reelPresenter.Init();
            return reelPresenter;
        }

        /// <summary>
        /// Creates the battle animator from the clash scene instance and attaches that node under
        /// the holder. The cast throws if the instance is not a ControlNode, and the returned
        /// action has zero duration.
        /// </summary>
        private AbstractIntervalAction RestoreSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var battleGroupBlock =
                featureBuilderViewInfo
                    .GetResourceReferenceByPath("slot/popups/clash_feature/scene.object")
                    .Instance;

            this._battleAnimator = this.CreateClashAnimator(
                (ControlNode)battleGroupBlock);

            this._holder.AddChild(battleGroupBlock);

            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Resource references are fetched while the action is built, but disposal happens only
        /// when the series runs. Presenters are disposed before their resources. The animator's
        /// OnDispose runs before the battle block resource it was built on is disposed.
        /// </summary>
        private AbstractIntervalAction EndAnimation(IFeatureBuilderViewInfo view, IActionFeatureContext context)
        {
            var battleGroupBlock = view.GetResourceReferenceByPath("slot/popups/clash_feature/scene.object");
            var particlesScene = view.GetResourceReferenceByPath("slot/popups/FlyIcon/particles.object");
            var flyIconScene = view.GetResourceReferenceByPath("slot/popups/FlyIcon/scene.object");
            var flyStaticIconScene = view.GetResourceReferenceByPath("slot/popups/FlyIcon/static.object");
            var heroIcon = view.GetResourceReferenceByPath("slot/popups/clash_feature/HeroIcon/scene.object");
            var flyVoiceOvers = view.GetResourceReferenceByPath("slot/popups/FlyIcon/sound");

            return new SeriesAction(
                this._staticIconPresenter.Dispose(),
                this._flyIconPresenter.Dispose(),
                this._particlePresenter.Dispose(),
                this._heroClashIconPresenter.Dispose(),
                this._heroHighLightIconPresenter.Dispose(),
                new DisposeResourceAction(flyVoiceOvers),
                new DisposeResourceAction(flyStaticIconScene),
                new DisposeResourceAction(particlesScene),
                new DisposeResourceAction(flyIconScene),
                new FuncIntervalAction(() => this._battleAnimator.OnDispose(), true),
                new DisposeResourceAction(battleGroupBlock),
                new DisposeResourceAction(heroIcon));
        }
    }
}
