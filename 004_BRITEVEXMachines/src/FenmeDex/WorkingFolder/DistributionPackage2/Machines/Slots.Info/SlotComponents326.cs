/*
 * Builds the component setup for slot 326, the slot here with the most calls. It makes fourteen
 * Replace calls, several of which bring in the progress-panel versions of balance, autospin,
 * bottom panel and four animation types. It then adds the progress panel through AppendAs, appends
 * six more types, and finishes with a typed Configure call that sets a property on the icon model.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game326;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;

namespace BRITEVEX.Machines.Slots.Info
{
    class SlotComponents326 : DefaultSlotComponents
    {
        public SlotComponents326(ComponentFactory controllerContext) : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            Replace(typeof(ActionPlanBuilderComponent), typeof(PagodaBeautiesActionPlanBuilderComponent));
            Replace(typeof(DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            Replace(typeof(IconModelComponent), typeof(PagodaBeautiesIconModelComponent));
            Replace(typeof(ReelConfigComponent), typeof(SymbolReelConfigComponent));
            Replace(typeof(IconEnumeratorComponent), typeof(PagodaBeautiesIconEnumeratorComponent));
            Replace(typeof(AnticipatorActivatorComponent), typeof(Components.ReferenceAnticipators.ReferenceAnticipatorsActivatorComponent));
            Replace(typeof(IconRenderObjectComponent), typeof(PagodaBeautiesIconRenderObjectComponent));
            // ProgressPaneldBalanceComponent is named as spelled. This call and the next six swap
            // balance, autospin, the animation types and the bottom panel for progress-panel
            // versions, which the AppendAs call below complements.
            Replace(typeof(BalanceComponent), typeof(ProgressPaneldBalanceComponent));
            Replace(typeof(Components.Autospins.AutospinComponent), typeof(ProgressPanelAutospinComponent));
            Replace(typeof(Components.Animations.RegularSpinAnimationComponent), typeof(ProgressBarSpinAnimationComponent));
            Replace(typeof(Components.Animations.FreespinAnimationComponent), typeof(ProgressBarFreeSpinsAnimationComponent));
            Replace(typeof(Components.Animations.ScatterAnimationComponent), typeof(ProgressBarScatterAnimationComponent));
            Replace(typeof(Components.Animations.BonusAnimationComponent), typeof(ProgressBarBonusAnimationComponent));
            Replace(typeof(DefaultBottomPanelComponent), typeof(PagodaBeautiesProgressPanelBottomPanelComponent));
            // The second argument is fully qualified even though Components.ProgressPanel is
            // imported; it names the shared progress panel type next to the game-specific one.
            AppendAs(typeof(PagodaBeautiesProgressPanelComponent), typeof (Components.ProgressPanel.ProgressPanelComponent));
            Append(typeof (PagodaBeautiesProgressPanelPopupsComponent));
            Append(typeof (WelcomeSoundComponent));
            Append(typeof (PagodaBeautiesScatterComponent));
            Append(typeof (PagodaBeautiesWildReplaceComponent));
            Append(typeof (PagodaPeautiesFixRecoverySequenceComponent));
            // Slot 323 passes FreeSpinsLowSoundComponent as the first argument of AppendAs; here
            // it is passed to Append alone.
            Append(typeof (FreeSpinsLowSoundComponent));
            // This runs after the Replace call that paired IconModelComponent with
            // PagodaBeautiesIconModelComponent. The lambda's parameter is typed as
            // IconModelComponent, so it can set only members visible on that type, here
            // IconsPathMode to ScenePathMode.Deep.
            Configure<IconModelComponent>(c => c.IconsPathMode = ScenePathMode.Deep);
        }
    }
}
