// IThreadEnvironment lives in Evtero.Threading (newer engine layout) and is used under Evtero as well
// (older layout, e.g. Evtero.ThreadEnvironment): both namespaces name the same interface.
global using IThreadEnvironment = Evtero.Threading.IThreadEnvironment;
global using static Evtero.Threading.ThreadEnvironmentExtensions;
// SwitchContext lives in Evtero (callers name it Evtero.SwitchContext) and is used under Evtero.Threading as well.
global using SwitchContext = Evtero.SwitchContext;
