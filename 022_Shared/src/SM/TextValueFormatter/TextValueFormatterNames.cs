// Machine files inside BRITEVEX.Machines.* name the formatters' namespace by its last part
// (TextValueFormatter.RangeFormatterInfoPresets, TextValueFormatter.Implementation.Container...):
// it is SM.TextValueFormatter.
global using TextValueFormatter = SM.TextValueFormatter;
