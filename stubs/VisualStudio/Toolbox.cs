// Stands in for Visual Studio's Toolbox (EnvDTE ToolBox, ToolBoxTabs, ToolBoxTab3, ToolBoxItems and
// ToolBoxItem2): tabs and their items in order, kept in a file so that separate runs see the same
// toolbox. Adding an assembly as a .NET component lists its public components, as Visual Studio does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using EnvDTE90;

namespace VisualStudioStandIn
{
    /// <summary>ToolBox and its ToolBoxTabs.</summary>
    sealed class Toolbox
    {
        readonly string file;
        internal readonly List<Tab> Tabs = new List<Tab>();
        internal readonly object Com, TabsCom;

        internal Toolbox(string file)
        {
            this.file = file;
            Com = ComStandIn.For(typeof(ToolBox), this);
            TabsCom = ComStandIn.For(typeof(ToolBoxTabs), this);
            if (!File.Exists(file))
            {
                Add("General");
                return;
            }
            foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t')))
                if (line[0] == "tab")
                    Tabs.Add(new Tab(this, line[1], bool.Parse(line[2]), bool.Parse(line[3])));
                else
                    Tabs[Tabs.Count - 1].Items.Add(new TabItem(Tabs[Tabs.Count - 1], line[1], line[2]));
        }

        internal void Save()
        {
            var lines = new List<string>();
            foreach (Tab tab in Tabs)
            {
                lines.Add("tab\t" + tab.Name + "\t" + tab.Expanded + "\t" + tab.ListView);
                lines.AddRange(tab.Items.Select(item => "item\t" + item.Name + "\t" + item.Data));
            }
            File.WriteAllLines(file, lines);
        }

        // ToolBox
        public object get_ToolBoxTabs() => TabsCom;

        // ToolBoxTabs
        public IEnumerator GetEnumerator() => Tabs.Select(tab => tab.Com).ToList().GetEnumerator();

        public object Add(string name)
        {
            var tab = new Tab(this, name);
            Tabs.Add(tab);
            Save();
            return tab.Com;
        }
    }

    /// <summary>ToolBoxTab3 and its ToolBoxItems.</summary>
    sealed class Tab
    {
        readonly Toolbox toolbox;
        string name;
        bool expanded, listView;
        internal readonly List<TabItem> Items = new List<TabItem>();
        internal readonly object Com, ItemsCom;

        internal Tab(Toolbox toolbox, string name, bool expanded = true, bool listView = false)
        {
            this.toolbox = toolbox;
            this.name = name;
            this.expanded = expanded;
            this.listView = listView;
            Com = ComStandIn.For(typeof(ToolBoxTab3), this);
            ItemsCom = ComStandIn.For(typeof(ToolBoxItems), this);
        }

        // ToolBoxTab3
        public string Name { get => name; set { name = value; toolbox.Save(); } }
        public bool Expanded { get => expanded; set { expanded = value; toolbox.Save(); } }
        public bool ListView { get => listView; set { listView = value; toolbox.Save(); } }
        public object get_ToolBoxItems() => ItemsCom;
        public void Activate() { }

        public void Delete()
        {
            toolbox.Tabs.Remove(this);
            toolbox.Save();
        }

        // ToolBoxItems
        public int get_Count() => Items.Count;
        public IEnumerator GetEnumerator() => Items.Select(item => item.Com).ToList().GetEnumerator();

        public object Item(object index)
        {
            TabItem item = index is int i ? Items.ElementAtOrDefault(i - 1) : Items.FirstOrDefault(t => t.Name == index as string);
            if (item == null)
                throw new ArgumentException("No toolbox item " + index + ".");
            return item.Com;
        }

        public object Add(string name, object data, vsToolBoxItemFormat format)
        {
            // a component's data is "type|assembly path"; an assembly path alone adds all its components
            string text = data as string;
            string assembly = text.Substring(text.IndexOf('|') + 1);
            if (format == vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent && !File.Exists(assembly))
                throw new FileNotFoundException("Could not find the assembly " + assembly + ".", assembly);
            if (format == vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent && assembly == text)
            {
                foreach (Type type in Assembly.LoadFrom(text).GetExportedTypes())
                    if (!type.IsAbstract && typeof(IComponent).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                        Put(type.Name, type.FullName + "|" + text);
            }
            else
                Put(name, text);
            toolbox.Save();
            return Items.LastOrDefault()?.Com;
        }

        void Put(string name, string data)
        {
            if (!Items.Any(item => item.Data == data))
                Items.Add(new TabItem(this, name, data));
        }

        internal void Save() => toolbox.Save();
    }

    /// <summary>ToolBoxItem2.</summary>
    sealed class TabItem
    {
        readonly Tab tab;
        internal readonly object Com;

        internal TabItem(Tab tab, string name, string data)
        {
            this.tab = tab;
            this.name = name;
            Data = data;
            Com = ComStandIn.For(typeof(ToolBoxItem2), this);
        }

        string name;
        public string Name { get => name; set { name = value; tab.Save(); } }
        public string Data { get; }

        public void Delete()
        {
            tab.Items.Remove(this);
            tab.Save();
        }
    }
}
