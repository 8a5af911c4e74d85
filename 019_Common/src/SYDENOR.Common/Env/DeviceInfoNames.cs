// IDeviceInfo stands in BRITEVEX.Shared.Common; files from another version name it from SYDENOR.Common.Env:
// one interface serves both names.
global using IDeviceInfo = BRITEVEX.Shared.Common.IDeviceInfo;
