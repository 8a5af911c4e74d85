// PolylineSheet lives in Evtero.Graphics (older engine layout) and is used under Evtero.Polyline as well
// (newer layout): both namespaces name the same class.
global using PolylineSheet = Evtero.Graphics.PolylineSheet;
// The newer layout's names of a polyline's points and of one point: the older PolylineData and PolylineDataItem
// (ReelsEngine's line models hand out PolylineData, which the newer callers take as PolylinePoints).
global using PolylinePoints = Evtero.Graphics.PolylineData;
global using PolylinePoint = Evtero.Graphics.PolylineDataItem;
// The newer layout's drawable polyline with its nested point types (Polyline.PolylinePoints, Polyline.PolylinePoint,
// Polyline.PolylineSheet), named without importing Evtero.Graphics (LineAllocator's LineBuilder). Files inside the Evtero
// namespace still see the Evtero.Polyline namespace first.
global using Polyline = Evtero.Graphics.Polyline;
