// The command factory lives in BRITEVEX.AutofacExtensions.Factories; files from the later version name it
// without that using (it stood in BRITEVEX.Shared there). These aliases join both to the one built copy.
global using ICommandFactory = BRITEVEX.AutofacExtensions.Factories.ICommandFactory;
global using ICommandFactoryAware = BRITEVEX.AutofacExtensions.Factories.ICommandFactoryAware;
global using CommandFactory = BRITEVEX.AutofacExtensions.Factories.CommandFactory;
