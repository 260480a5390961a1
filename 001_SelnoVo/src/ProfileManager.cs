// Loads settings profiles from JSON, in the form BaseExtractor.CreateProfile writes them
// ({"Profiles":[{"name":{settings}}]}, or the settings alone), and applies them to the extractor: each setting
// "PDF.Name" or "Name" sets the extractor's property of that name ("DocumentPassword" sets Password); the OCR image
// filters are read back from their texts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Bytescout.PDFExtractor;
using Newtonsoft.Json.Linq;

internal sealed class ProfileManager : IDisposable
{
    private readonly BaseExtractor extractor;

    internal ProfileManager(BaseExtractor extractor)
    {
        this.extractor = extractor;
    }

    internal List<Profile> LoadedProfiles { get; } = new List<Profile>();

    internal void LoadProfilesFromFile(string fileName)
    {
        LoadProfilesFromString(File.ReadAllText(fileName));
    }

    internal void LoadProfilesFromString(string json)
    {
        JObject root = JObject.Parse(json);
        if (root["Profiles"] is JArray profiles)
        {
            foreach (JObject item in profiles)
                foreach (JProperty profile in item.Properties())
                    LoadedProfiles.Add(new Profile(profile.Name, (JObject)profile.Value));
        }
        else
        {
            LoadedProfiles.Add(new Profile("", root));
        }
    }

    internal void LoadAndApplyProfiles(string json)
    {
        int first = LoadedProfiles.Count;
        LoadProfilesFromString(json);
        for (int i = first; i < LoadedProfiles.Count; i++)
            Use(LoadedProfiles[i]);
    }

    // Names separated by '|': a deferred profile is enabled, any other applied now.
    internal void ApplyProfiles(string names)
    {
        foreach (string name in (names ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
            Profile profile = LoadedProfiles.Find(item => string.Equals(item.Name, name.Trim(), StringComparison.OrdinalIgnoreCase));
            if (profile == null)
                throw new ArgumentException("No profile named " + name + " is loaded.", "names");
            Use(profile);
        }
    }

    internal void ApplyProfile(Profile profile)
    {
        foreach (JProperty setting in profile.Settings.Properties())
        {
            if (setting.Name == "Keywords")
                continue;
            string name = setting.Name.Substring(setting.Name.LastIndexOf('.') + 1);
            PropertyInfo property = extractor.GetType().GetProperty(name)
                ?? (name.StartsWith("Document") ? extractor.GetType().GetProperty(name.Substring("Document".Length)) : null);
            if (property == null || !property.CanWrite)
                throw new ArgumentException("The profile setting " + setting.Name + " is not a setting of this extractor.");
            // the OCR image filters stand as their texts ("Kind" or "Kind(argument)"), read back into the collection
            if (property.GetValue(extractor) is ImagePreprocessingFiltersCollection filters)
            {
                filters.Clear();
                foreach (JToken item in setting.Value)
                    filters.Add(ImagePreprocessingFiltersCollection.Parse((string)item));
                continue;
            }
            property.SetValue(extractor, setting.Value.ToObject(property.PropertyType));
        }
    }

    private void Use(Profile profile)
    {
        if (profile.IsDeferred)
            profile.IsEnabled = true;
        else
            ApplyProfile(profile);
    }

    public void Dispose()
    {
        LoadedProfiles.Clear();
    }
}
