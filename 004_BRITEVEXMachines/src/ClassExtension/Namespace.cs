namespace ClassExtension
{
    // Imported by BRITEVEX.Machines.Slots.ConfigLoader, which uses no type of it (its extension methods come
    // from Evtero.Ext, Core and JsonParser.Implementation).
}
