global using TextLineRenderer = Evtero.Renderers.TextLineRenderer;
global using ColorModulation = Evtero.Graphics.RenderFilters.ColorModulation;
