// The SceneV2 tables (TableView, SizeInfo) name ResizeMode under Evtero (older layout); the V3 widgets'
// enum is the same set of modes, so both name this one.
global using ResizeMode = Evtero.Scene.V3.Widgets.ResizeMode;
