// Files of a later version take BaseAction (an action built by the subclass when it begins, done when that one is
// done) from BRITEVEX.AnimationActions, where it moved; the first commit holds it as
// BRITEVEX.Machines.Slots.Components.Actions.BaseAction, which every BaseAction of both versions is joined to.
global using BaseAction = BRITEVEX.Machines.Slots.Components.Actions.BaseAction;
