// Evtero.Actions.Interval names the same interval actions as Evtero.Actions (newer engine layout): the one
// AbstractIntervalAction and SeriesAction of Evtero.Actions are seen under both namespaces, so files importing
// either or both of them build against one class.
global using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
global using SeriesAction = Evtero.Actions.SeriesAction;
// ConditionalFuncAction (Evtero, Evtero.External) is seen in the newer layout's interval namespace too
// (WaitReelStartAccelerationIntervalActionBuilder names it importing Evtero.Actions.Interval only).
global using ConditionalFuncAction = Evtero.ConditionalFuncAction;
