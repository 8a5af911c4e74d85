namespace SYDENOR.Common.Data.Log { }
