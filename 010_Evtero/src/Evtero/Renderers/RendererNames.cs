// The older widget styles (Evtero.Scene.Widgets.Styles) name TextLineRenderer and ColorModulation under
// Evtero.Graphics (older layout); they are the same classes as Evtero.Renderers' and Evtero.Graphics.RenderFilters'.
global using TextLineRenderer = Evtero.Renderers.TextLineRenderer;
global using ColorModulation = Evtero.Graphics.RenderFilters.ColorModulation;
