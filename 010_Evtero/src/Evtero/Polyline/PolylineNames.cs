// PolylineSheet lives in Evtero.Graphics (older engine layout) and is used under Evtero.Polyline as well
// (newer layout): both namespaces name the same class.
global using PolylineSheet = Evtero.Graphics.PolylineSheet;
