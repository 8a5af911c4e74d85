global using ICommandFactory = BRITEVEX.AutofacExtensions.Factories.ICommandFactory;
global using ICommandFactoryAware = BRITEVEX.AutofacExtensions.Factories.ICommandFactoryAware;
global using CommandFactory = BRITEVEX.AutofacExtensions.Factories.CommandFactory;
