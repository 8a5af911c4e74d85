global using IIdService = BRITEVEX.Shared.API.IIdService;
global using IDeviceIdentification = BRITEVEX.Shared.API.Model.Auth.IDeviceIdentification;
