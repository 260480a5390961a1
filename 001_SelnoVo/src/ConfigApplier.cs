using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

class ConfigApplier : IDisposable
{
    readonly List<ConfigSection> _data = new List<ConfigSection>();
    private object _object;

    internal IEnumerable<ConfigSection> Data { get { return _data; } }

    internal ConfigApplier(object item)
    {
        // copy the object
        _object = item;

        // Load Runtime directives applied to the application at design time by the user. 
        // The directives are stored in embedded resources, so they must be read and converted to data adhering to ConfigSection definition.  
        try
        {
            var exeAssembly = Assembly.GetExecutingAssembly();

            foreach (var resFilename in exeAssembly.GetManifestResourceNames())
            {
                if (resFilename.EndsWith(".xml"))
                {
                    using (var rs = exeAssembly.GetManifestResourceStream(resFilename))
                    {
                        if (rs != null)
                        {
                            using (var textReader = new StreamReader(rs))
                            {
                                ArgsParser(textReader.ReadToEnd());
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex) { throw new ArgsException("Runtime Directive error when loading embedded XML file.", ex); }
    }

    public void Dispose()
    {
        _object = null;
        _data.Clear();
    }

    internal void LoadFile(string argsFilename)
    {
        try
        {
            ArgsParser(File.ReadAllText(argsFilename));
        }
        catch (Exception ex) { throw new ArgsException("Runtime Directive error when loading external XML file.", ex); }
    }

    internal void LoadText(string xmlDirectives)
    {
        try
        {
            ArgsParser(xmlDirectives);
        }
        catch (Exception ex) { throw new ArgsException("Runtime Directive error when loading XML string.", ex); }
    }

    internal void LoadAndApply(string xmlDirectives)
    {
        try
        {
            _data.Clear();
            ArgsParser(xmlDirectives);

            // Apply every loaded class declaration.
            foreach (var section in _data)
            {
                ApplySection(section.Name);
            }
        }
        catch (Exception ex) { throw new ArgsException("Runtime Directive error when applying XML string.", ex); }
    }

    private void ArgsParser(string argsContent)
    {
        // Convert content to JSON object
        var root = JsonObject.Parse(argsContent);
        var arguments = JsonExtensions.AsJsonEnumerable(root.GetValue("Argument"));

        // If there is no argument list, the whole content is a single class declaration.
        if (arguments == null)
        {
            ArgsParser(JsonExtensions.AsJsonEnumerable(root), "Default");
            return;
        }

        // Load each declaration into the internal list.
        foreach (var arg in arguments)
        {
            var declaration = (JsonProperty)arg.First;
            ArgsParser(JsonExtensions.AsJsonEnumerable(declaration.Value), declaration.Name);
        }
    }

    internal void ApplyNames(string switches)
    {
        string[] switchArray = switches.Split(new char[] { ','}, StringSplitOptions.RemoveEmptyEntries);

        // Enable the flags for specified classes
        foreach (var swname in switchArray)
        {
            ApplySection(swname.Trim());
        }
    }

    internal void ApplySection(string name)
    {
        // Enable the specific class in the directive flags.
        foreach (var dt in _data)
        {
            bool found = String.Compare(name, dt.Name, StringComparison.InvariantCultureIgnoreCase) == 0;

            if (found)
            {
                dt.IsActivated = true;
            }
            else
            {
                continue; // next dt
            }

            // If deferred then do nothing
            if (dt.IsDeferred) { return; }

            // Apply for class runtime directives
            ApplyPairs(dt);

            // We are done with the specified name
            return;
        }
        // Report not found directive condition
        throw new ArgsException("Directive class: '" + name + "' not found.");
    }

    internal void ApplyPairs(ConfigSection dt)
    {
        foreach (var prop in dt.Pairs)
        {
            if (String.Compare(prop.Key, "_OBJECT_", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // Skip the object marker.
                continue;
            }

            var nameParts = prop.Key.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            var objectType = _object.GetType();
            var obj = _object;

            for (var i = 0; i < nameParts.Length; i++)
            {
                var item = nameParts[i];
                var pos = item.IndexOf("()", StringComparison.Ordinal);

                if (i < nameParts.Length - 1)
                {
                    // Not a complete path, walk through to the property.
                    var pi = objectType.GetProperty(
                        item,
                        BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy
                    );

                    if (pi == null)
                    {
                        throw new ArgsException($"BP246LM is missing the property {item} in {objectType}");
                    }
                    obj = pi.GetValue(obj, null);
                    objectType = obj.GetType();   
                }
                else
                {
                    if (pos != -1)
                    {
                        var methodName = item.Substring(0, pos);

                        // Call method with given parameters
                        if (String.IsNullOrEmpty(prop.Value))
                        {
                            var mi = objectType.GetMethod(methodName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy, null, new Type[] { }, null);

                            if (mi == null)
                            {
                                throw new ArgsException($"BP246LM is missing the method {methodName} in {objectType}");
                            }

                            try
                            {
                                mi.Invoke(obj, null);
                            }
                            catch (Exception ex)
                            {
                                throw new ArgsException("A parameter error on " + prop.Key + ".", ex);
                            }
                        }
                        else
                        {
                            // Declare a parameter jarray and holder for method information.
                            JsonArray jarray = null;
                            MethodInfo mi = null;

                            // Convert the parameter declarations to a procesable form
                            try
                            {
                                jarray = JsonArray.Parse(prop.Value.Trim());
                            }
                            catch (JsonReaderException ex)
                            {
                                throw new ArgsException("A parameter error on "+ prop.Key + ".", ex);
                            }

                            // Reflect the target object that contains the method to be called.
                            foreach (var omi in objectType.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy))
                            {
                                if (String.Equals(omi.Name, methodName, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // See if method matches declared name and parameter count
                                    // Verify the defined method parameters equal the decalred parameter count.
                                    if (omi.GetParameters().Length == jarray.Count)
                                    {
                                        // Match found. Take it and move on with the data.
                                        mi = omi;
                                        break;
                                    }
                                }
                            }

                            // Make sure that the method was found.  If not we stop.
                            //  If we didn't find a matching method, then the mi would be null.
                            // Report not found directives error.
                            if (mi == null)
                            {
                                throw new ArgsException("A parameter error: count on " + prop.Key + ". There are " + jarray.Count+ 
                                    " parameters listed for the method, yet, there were no methods with that parameter count.");
                            }
                            // Method found. continue...

                            // Process each pameter to the target method.
                            var methodParameters = mi.GetParameters();

                            // Allocate ondition parameter array
                            var parameterObj = new object[jarray.Count];

                            // Loop thru conditions for action method
                            for (var mc = 0; mc < methodParameters.Length; mc++)
                            {
                                // convert the string value to the declared parameter type.
                                // Populate the parameter values before calling method
                                var tc = TypeDescriptor.GetConverter(methodParameters[mc].ParameterType);
                                parameterObj[mc] = tc.ConvertFromInvariantString(JsonExtensions.Value<string>(jarray[mc]));
                            }

                            // try it
                            try
                            {
                                mi.Invoke(obj, parameterObj);
                            }
                            catch (Exception ex)
                            {
                                throw new ArgsException("A parameter error on " + prop.Key + ".", ex);
                            }
                        }
                    }
                    else
                    {
                        // Try to find the property and set to the valuie given
                        // Find the assessor property based on the method name
                        var pi = objectType.GetProperty(
                            item,
                            BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy
                        );

                        // Property Found? Set the value. 
                        if (pi == null)
                        {
                            throw new ArgsException($"BP246LM is missing the property {item} in {objectType}");
                        }

                        // Get data type and value.
                        try
                        {
                            if (pi.PropertyType.BaseType == typeof(Array))
                            {
                                // Property is an array of a common data type.  Format and set accordingly.
                                // Get the typename string and parse off the Array text to get the basename
                                var objType = Type.GetType(
                                    pi.PropertyType.FullName.Trim(new char[] { '[', ']' })
                                    );
                                // Get the converter we need
                                var tcPropertyConv = TypeDescriptor.GetConverter(objType);

                                // Convert the directives for the property.  If empty, leave it be.

                                if (!String.IsNullOrEmpty(prop.Value))
                                {
                                    var splitValues = Regex.Split(prop.Value.Trim().Trim(new char[] { '[', ']' }), "(?<!\\\\),");
                                    var valArray = Array.CreateInstance(objType, splitValues.Length);

                                    for (var vi = 0; vi < splitValues.Length; vi++)
                                    {
                                        var singleValue = splitValues[vi];
                                        valArray.SetValue(tcPropertyConv.ConvertFromInvariantString(singleValue.Trim()), vi);
                                    }

                                    pi.SetValue(obj, valArray, BindingFlags.FlattenHierarchy, null, null, System.Globalization.CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    pi.SetValue(obj, null, BindingFlags.FlattenHierarchy, null, null, System.Globalization.CultureInfo.InvariantCulture);
                                }
                            }
                            else
                            {
                                // DataType is a singular value, so we just convert the value directive and set it to the property.
                                var val = TypeDescriptor.GetConverter(pi.PropertyType).ConvertFromInvariantString(prop.Value);
                                pi.SetValue(obj, val, BindingFlags.FlattenHierarchy, null, null, System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new ArgsException("Directive type error, value '" + prop.Value + "' on property "+ prop.Key + ".", ex);
                        }
                    }
                }
            }
        }
    }

    private void ArgsParser(IJsonEnumerable<OptionValue> item, string name)
    {
        var data = new ConfigSection { Name = name };

        foreach (JsonProperty prop in item)
        {
            if (prop.Name.ToLower() == "condition")
            {
                // This is a conditional case
                foreach (var item2 in JsonExtensions.AsJsonEnumerable(prop.Value))
                {
                    // All Condition entries are stored in a list and processed when the target class is called.
                    data.Values.Add(item2.ToString());
                }
                // Conditions present: the class is deferred.
                if (data.Values.Count > 0)
                {
                    // Set the switch to tell if using conditions.
                    data.IsDeferred = true;
                }
            }
            else
            {
                // All other declarative options for the class are stored in a parameters list.

                // Get the return string value from the Directive property and record it to the target data item.
                // Convert the parameter value to text.                        
                var value = prop.Value;
                var propValue = value is JsonValue ? ((JsonValue)value).ToString(System.Globalization.CultureInfo.InvariantCulture) : value.ToString();

                // Property items
                data.Pairs.Add(new KeyValuePair<string, string>(prop.Name, propValue));
            }
        }

        // Check for existing class declaration of the same name.  If so, we should destroy it and use the latter declaration.
        var foundIndex = _data.FindIndex(a => a.Name == data.Name);
        if (foundIndex > -1) { _data.RemoveAt(foundIndex); }

        // Add the class declaration and directives to the class argument list.
        _data.Add(data);
    }
}
