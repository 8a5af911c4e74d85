global using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
global using SeriesAction = Evtero.Actions.SeriesAction;
global using ConditionalFuncAction = Evtero.ConditionalFuncAction;
