// Names under which the code calls served-package classes.
global using OptionValue = Newtonsoft.Json.Linq.JToken;
global using JsonArray = Newtonsoft.Json.Linq.JArray;
global using FieldFormat = Newtonsoft.Json.Formatting;
global using JsonProperty = Newtonsoft.Json.Linq.JProperty;
global using JsonValue = Newtonsoft.Json.Linq.JValue;
global using SettingValue = Newtonsoft.Json.Linq.JToken;
global using SkipSerialization = Newtonsoft.Json.JsonIgnoreAttribute;
global using FlagBase = Org.BouncyCastle.Crypto.ICipherParameters;
