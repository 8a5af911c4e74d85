global using GameComponent = Evtero.Components.GameComponent;
global using ComponentRemoveMode = Evtero.Components.ComponentRemoveMode;
