global using IDeviceInfo = BRITEVEX.Shared.Common.IDeviceInfo;
