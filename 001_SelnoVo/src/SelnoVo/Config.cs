/*
 * Keeps user settings as string values under a key in HKEY_CURRENT_USER, either a fixed key or a
 * child section of it. Property getters go through Get, which serves values from the Options
 * dictionary and reads the registry only on a cache miss. Setters, like Set, only change Options,
 * so nothing persists until Save writes every cached entry back. Values become text and back
 * through TypeConverters, with int[] handled by IntArrayConverter in both directions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CC;
using System.ComponentModel;
using Microsoft.Win32;

namespace SelnoVo
{
    partial class Config
    {
        /// <summary>
        /// This path is relative to HKEY_CURRENT_USER. It is used as it stands by the parameterless
        /// constructor and as the parent key for sections.
        /// </summary>
        const string
            RegistryKey = @"Software\Bytescout\Bytescout PDF Multitool";

        /// <summary>
        /// Get prefixes this with the hive name for Registry.GetValue, while Save passes it to
        /// CurrentUser.CreateSubKey, so both address the same key.
        /// </summary>
        readonly string _strKey; // for saving keys to Windows registry

        /// <summary>
        /// This is true only when the object is built through the section constructor.
        /// </summary>
        public bool Subsection = false;
        
        public Config()
        {
            _strKey = RegistryKey;
        }

        public Config(string section)
        {
            Subsection = true;
            // For example, section "Filters" yields the fixed path followed by \Filters, so each
            // section's values live in their own child key.
            _strKey = RegistryKey + @"\" + section;
        }

        public Rectangle WindowPlacement
        {
            get
            {
                Rectangle
                    rectDefault = Rectangle.Empty;
                // Rectangle.Empty is returned when nothing is stored or the stored text cannot be
                // parsed by Rectangle's converter.
                return Get<Rectangle>("WindowPlacement", rectDefault);
            }
            set
            {
                // Like every setter here, this only updates the cache, and the value reaches the
                // registry on the next Save.
                Options["WindowPlacement"] = value;
            }
        }

        public bool IsMaximized
        {
            get
            {
                return Get<bool>("IsMaximized", false);
            }
            set
            {
                Options["IsMaximized"] = value;
            }
        }

        public string LastOpenFolder
        {
            get
            {
                return Get<string>("LastOpenFolder", "");
            }
            set
            {
                Options["LastOpenFolder"] = value;
            }
        }

        public string LastSaveFolder
        {
            get
            {
                return Get<string>("LastSaveFolder", "");
            }
            set
            {
                Options["LastSaveFolder"] = value;
            }
        }

        public bool ShowStartupMenu
        {
            get
            {
                return Get<bool>("ShowStartupMenu", true);
            }
            set
            {
                Options["ShowStartupMenu"] = value;
            }
        }

        public bool MaximizeOnStart
        {
            get
            {
                return Get<bool>("MaximizeOnStart", true);
            }
            set
            {
                Options["MaximizeOnStart"] = value;
            }
        }

        public bool ShowOpenFileOnStartup
        {
            get
            {
                return Get<bool>("ShowOpenFileOnStartup", false);
            }
            set
            {
                Options["ShowOpenFileOnStartup"] = value;
            }
        }

        public bool OpenRecentDocumentOnStartup
        {
            get
            {
                return Get<bool>("OpenRecentDocumentOnStartup", false);
            }
            set
            {
                Options["OpenRecentDocumentOnStartup"] = value;
            }
        }

        public bool OpenOutputFile
        {
            get
            {
                return Get<bool>("OpenOutputFile", true);
            }
            set
            {
                Options["OpenOutputFile"] = value;
            }
        }

        public bool OpenOutputFolder
        {
            get
            {
                return Get<bool>("OpenOutputFolder", true);
            }
            set
            {
                Options["OpenOutputFolder"] = value;
            }
        }

        public string RecentDocument
        {
            get
            {
                return Get<string>("RecentDocument", "");
            }
            set
            {
                Options["RecentDocument"] = value;
            }
        }

        public string RecentDocumentList
        {
            get
            {
                return Get<string>("RecentDocumentList", "");
            }
            set
            {
                Options["RecentDocumentList"] = value;
            }
        }
        
        public bool NightMode
        {
            get
            {
                return Get<bool>("NightMode", false);
            }
            set
            {
                Options["NightMode"] = value;
            }
        }

        public bool TemplateEditorFirstStart
        {
            get
            {
                return Get<bool>("TemplateEditorFirstStart", true);
            }
            set
            {
                Options["TemplateEditorFirstStart"] = value;
            }
        }

        public bool ProfileSimplified
        {
            get
            {
                return Get<bool>("ProfileSimplified", true);
            }
            set
            {
                Options["ProfileSimplified"] = value;
            }
        }

        public bool ProfileIndented
        {
            get
            {
                return Get<bool>("ProfileIndented", true);
            }
            set
            {
                Options["ProfileIndented"] = value;
            }
        }

        public bool ProfileSingleQuotes
        {
            get
            {
                return Get<bool>("ProfileSingleQuotes", false);
            }
            set
            {
                Options["ProfileSingleQuotes"] = value;
            }
        }
        
        public string PreprocessingFiltersPresetNames
        {
            get
            {
                return Get<string>("PreprocessingFiltersPresetNames", "");
            }
            set
            {
                Options["PreprocessingFiltersPresetNames"] = value;
            }
        }

        public string PreprocessingFiltersPresetContents
        {
            get
            {
                return Get<string>("PreprocessingFiltersPresetContents", "");
            }
            set
            {
                Options["PreprocessingFiltersPresetContents"] = value;
            }
        }

        public string ClassifierToolLastObject
        {
            get
            {
                return Get<string>("ClassifierToolLastObject", "");
            }
            set
            {
                Options["ClassifierToolLastObject"] = value;
            }
        }

        public string ClassifierToolLastRules
        {
            get
            {
                return Get<string>("ClassifierToolLastRules", "");
            }
            set
            {
                Options["ClassifierToolLastRules"] = value;
            }
        }

        public string ClassifierToolLastRulesFolder
        {
            get
            {
                return Get<string>("ClassifierToolLastRulesFolder", "");
            }
            set
            {
                Options["ClassifierToolLastRulesFolder"] = value;
            }
        }

        public int SplitterDistance1
        {
            get
            {
                // -1 comes back when no distance is stored or the stored text is not an integer.
                return Get<int>("SplitterDistance1", -1);
            }
            set
            {
                Options["SplitterDistance1"] = value;
            }
        }

        public int SplitterDistance2
        {
            get
            {
                return Get<int>("SplitterDistance2", -1);
            }
            set
            {
                Options["SplitterDistance2"] = value;
            }
        }

        public string LicenseName
        {
            get
            {
                // The license values are stored under the short value names "LN" and "LK" rather
                // than under the property names.
                return Get<string>("LN", "");
            }
            set
            {
                Options["LN"] = value;
            }
        }
        public string LicenseKey
        {
            get
            {
                return Get<string>("LK", "");
            }
            set
            {
                Options["LK"] = value;
            }
        }

        /// <summary>
        /// This caches option values by name. Get fills it lazily, setters and Set overwrite
        /// entries, and Save writes every entry, including entries added directly from outside
        /// since the field is public.
        /// </summary>
        public Dictionary<string, object> Options = new Dictionary<string, object>();

        /// <summary>
        /// A cache hit returns at once. Otherwise the registry value is read, converted to T and
        /// cached. For example, a stored "True" for IsMaximized goes through the bool converter,
        /// becomes true and stays in Options. defaultValue must already be a T, or the final cast
        /// throws.
        /// </summary>
        public T Get<T>(string optionName, object defaultValue)
        {
            if (!Options.TryGetValue(optionName, out object value))
            {
                // Save writes every value as a string, so the value is read back as one. A missing
                // key or value name both give null here.
                string sVal = (string)
                    Registry.GetValue(@"HKEY_CURRENT_USER\" + _strKey, optionName, null);
                // A missing value returns the default without caching it, so the registry is
                // queried again on the next call.
                if (sVal == null)
                    return (T)defaultValue;

                TypeConverter converter;
                // int[] is routed to IntArrayConverter, matching Save. Every other T uses the
                // converter TypeDescriptor reports for it.
                if (typeof(T) == typeof(int[]))
                    converter = new IntArrayConverter();
                else
                    converter = TypeDescriptor.GetConverter(typeof(T));

                try
                {
                    value = converter.ConvertFromString(sVal);
                }
                catch (Exception)
                {
                    // Unparseable text falls back to the default. Because that default is then
                    // cached, the next Save writes it over the bad registry text.
                    value = defaultValue;
                }

                Options.Add(optionName, value);
            }

            // This cast unboxes the cached object, so a value stored under this name with another
            // type through Set or Options throws here.
            return (T)value;
        }

        public void Set(string optionName, object value)
        {
            // This has the same effect as the property setters. It is not persisted until Save.
            Options[optionName] = value;
        }

        /// <summary>
        /// Only options that were read or assigned since construction sit in Options, so values
        /// never touched keep their registry contents.
        /// </summary>
        public void Save()
        {
            // create new section or open existing
            RegistryKey createdSubKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(_strKey);

            // If no key came back, the method returns without writing anything and without
            // reporting it.
            if(createdSubKey != null)
            { 
                foreach (KeyValuePair<string, object> option in Options)
                {
                    string sVal = "";
                    // A null value is written as an empty string. Reading it back as a string then
                    // gives "", while other types hit the converter's parse and fall back to their
                    // default.
                    if (option.Value != null)
                    {
                        TypeConverter converter;
                        // The type test is on the runtime value, not a declared type, so an int[]
                        // placed in Options under any name still uses IntArrayConverter.
                        if (option.Value is int[])
                            converter = new IntArrayConverter();
                        else
                            converter = TypeDescriptor.GetConverter(option.Value);

                        sVal = converter.ConvertToString(option.Value);
                    }

                    // The text is stored as a string value, which is the form Get expects when it
                    // reads it back.
                    createdSubKey.SetValue(option.Key, sVal);
                }

                // Flush commits the values written through this key to the registry store before
                // returning.
                createdSubKey.Flush();
            }
        }
    }
}
