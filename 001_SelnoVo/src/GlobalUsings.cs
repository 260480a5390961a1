// Names under which the code calls served-package classes.
global using OptionValue = Newtonsoft.Json.Linq.JToken;
global using JsonArray = Newtonsoft.Json.Linq.JArray;
global using FieldFormat = Newtonsoft.Json.Formatting;
