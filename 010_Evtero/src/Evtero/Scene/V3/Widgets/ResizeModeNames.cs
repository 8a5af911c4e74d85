global using ResizeMode = Evtero.Scene.V3.Widgets.ResizeMode;
