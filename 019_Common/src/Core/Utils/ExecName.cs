global using Exec = SYDENOR.Common.Utils.Exec;
