// The device's id service and the identification it fills, as the SYDENOR.Common.Env generation names them
// (IdServiceWithNetworkDecorator, the installation/session tracking, mobile registration): the first commit's
// BRITEVEX.Shared.API.IIdService and BRITEVEX.Shared.API.Model.Auth.IDeviceIdentification (same members).
global using IIdService = BRITEVEX.Shared.API.IIdService;
global using IDeviceIdentification = BRITEVEX.Shared.API.Model.Auth.IDeviceIdentification;
