global using IThreadEnvironment = Evtero.Threading.IThreadEnvironment;
global using static Evtero.Threading.ThreadEnvironmentExtensions;
global using SwitchContext = Evtero.SwitchContext;
