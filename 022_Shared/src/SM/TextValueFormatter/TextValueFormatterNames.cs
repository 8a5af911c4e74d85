global using TextValueFormatter = SM.TextValueFormatter;
