// GameComponent and ComponentRemoveMode live in Evtero.Components (newer engine layout) and are used under
// Evtero as well (older layout): both namespaces name the same classes.
global using GameComponent = Evtero.Components.GameComponent;
global using ComponentRemoveMode = Evtero.Components.ComponentRemoveMode;
