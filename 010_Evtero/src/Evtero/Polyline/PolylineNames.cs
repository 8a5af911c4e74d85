global using PolylineSheet = Evtero.Graphics.PolylineSheet;
global using PolylinePoints = Evtero.Graphics.PolylineData;
global using PolylinePoint = Evtero.Graphics.PolylineDataItem;
global using Polyline = Evtero.Graphics.Polyline;
