using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using EnvDTE;
using EnvDTE80;
using EnvDTE90;
using ILegacyComAccessor = Microsoft.VisualStudio.OLE.Interop.IMessageFilter;
using INTERFACEINFO = Microsoft.VisualStudio.OLE.Interop.INTERFACEINFO;

namespace ToolboxManager
{
	public sealed class Installer : ILegacyComAccessor, IDisposable
	{
		/// <summary>
		/// The list is untyped, so any object can be added, and callers get the same instance
		/// through Tasks.
		/// </summary>
		ArrayList tasks;
		/// <summary>
		/// One flag per edition, each set independently, so any combination may be selected.
		/// </summary>
		bool isVisualStudio2005;
		bool isVisualStudio2008;
		bool isVisualStudio2010;
		bool isVisualStudio2012;
		bool isVisualStudio2013;
		bool isVisualStudio2015;
		bool isVisualStudio2017;
		bool isVisualStudio2019;
		DTE dte2005;
		DTE dte2008;
		DTE dte2010;
		DTE dte2012;
		DTE dte2013;
		DTE dte2015;
		DTE dte2017;
		DTE dte2019;
		/// <summary>
		/// Holds the filter that was registered before this one, so it can be registered again
		/// later.
		/// </summary>
		ILegacyComAccessor oldFilter;
		EventHandler productMemberAttachedHandler;
		EventHandler operationCompletedHandler;
		EventHandler taskProgressOccurredHandler;

		public event EventHandler OperationStarted;
		public event EventHandler TaskProgressOccurred;
		public event EventHandler OperationCompleted;

		/// <summary>
		/// COM calls into a running environment can be rejected while it is busy; a message filter
		/// registered through this call decides how those calls are retried, and the previous
		/// filter comes back in the out parameter.
		/// </summary>
		[DllImport("ole32.dll", EntryPoint = "CoRegisterMessageFilter")]
		static extern int
		CoRegisterMessageFilter(ILegacyComAccessor newFilter, out ILegacyComAccessor oldFilter);

		public ArrayList
		Tasks
		{
			get
			{
				return tasks;
			}
		}

		public bool
		IsVisualStudio2005
		{
			get
			{
				return isVisualStudio2005;
			}
			set
			{
				isVisualStudio2005 = value;
			}
		}

		public bool
		IsVisualStudio2008
		{
			get
			{
				return isVisualStudio2008;
			}
			set
			{
				isVisualStudio2008 = value;
			}
		}

		public bool
		IsVisualStudio2010
		{
			get
			{
				return isVisualStudio2010;
			}
			set
			{
				isVisualStudio2010 = value;
			}
		}

		public bool
		IsVisualStudio2012
		{
			get
			{
				return isVisualStudio2012;
			}
			set
			{
				isVisualStudio2012 = value;
			}
		}

		public bool
		IsVisualStudio2013
		{
			get
			{
				return isVisualStudio2013;
			}
			set
			{
				isVisualStudio2013 = value;
			}
		}

		public bool
		IsVisualStudio2015
		{
			get
			{
				return isVisualStudio2015;
			}
			set
			{
				isVisualStudio2015 = value;
			}
		}

		public bool
		IsVisualStudio2017
		{
			get
			{
				return isVisualStudio2017;
			}
			set
			{
				isVisualStudio2017 = value;
			}
		}

		public bool
		IsVisualStudio2019
		{
			get
			{
				return isVisualStudio2019;
			}
			set
			{
				isVisualStudio2019 = value;
			}
		}

		/// <summary>
		/// Program's events, backed by the handler fields: a tab was added, deleted or moved.
		/// </summary>
		public event EventHandler
		ToolboxTabAdded
		{
			add { productMemberAttachedHandler += value; }
			remove { productMemberAttachedHandler -= value; }
		}

		public event EventHandler
		ToolboxTabDeleted
		{
			add { operationCompletedHandler += value; }
			remove { operationCompletedHandler -= value; }
		}

		public event EventHandler
		ToolboxTabSwaped
		{
			add { taskProgressOccurredHandler += value; }
			remove { taskProgressOccurredHandler -= value; }
		}

		/// <summary>
		/// Starts each installed edition (2005 to 2019) and registers this message filter where COM exists.
		/// </summary>
		public
		Installer()
		{
			tasks = new ArrayList();
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				CoRegisterMessageFilter(this, out oldFilter);
			isVisualStudio2005 = (dte2005 = StartEdition("VisualStudio.DTE.8.0")) != null;
			isVisualStudio2008 = (dte2008 = StartEdition("VisualStudio.DTE.9.0")) != null;
			isVisualStudio2010 = (dte2010 = StartEdition("VisualStudio.DTE.10.0")) != null;
			isVisualStudio2012 = (dte2012 = StartEdition("VisualStudio.DTE.11.0")) != null;
			isVisualStudio2013 = (dte2013 = StartEdition("VisualStudio.DTE.12.0")) != null;
			isVisualStudio2015 = (dte2015 = StartEdition("VisualStudio.DTE.14.0")) != null;
			isVisualStudio2017 = (dte2017 = StartEdition("VisualStudio.DTE.15.0")) != null;
			isVisualStudio2019 = (dte2019 = StartEdition("VisualStudio.DTE.16.0")) != null;
		}

		/// <summary>
		/// On Windows the edition is started through COM; elsewhere Visual Studio can't run and the
		/// stand-in answers (stubs/VisualStudio).
		/// </summary>
		static DTE
		StartEdition(string progId)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return VisualStudioStandIn.StandInDte.Start(progId);
			Type type = Type.GetTypeFromProgID(progId);
			return type == null ? null : (DTE)Activator.CreateInstance(type);
		}

		public void
		Dispose()
		{
			foreach (DTE dte in new DTE[] { dte2005, dte2008, dte2010, dte2012, dte2013, dte2015, dte2017, dte2019 })
				if (dte != null)
					dte.Quit();
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				CoRegisterMessageFilter(oldFilter, out oldFilter);
		}

		// IOleMessageFilter, the usual way: handle incoming calls, retry calls that a busy
		// environment rejected with "retry later", and let pending messages be processed.
		public uint
		HandleInComingCall(uint dwCallType, IntPtr htaskCaller, uint dwTickCount, INTERFACEINFO[] lpInterfaceInfo)
		{
			return 0; // SERVERCALL_ISHANDLED
		}

		public uint
		RetryRejectedCall(IntPtr htaskCallee, uint dwTickCount, uint dwRejectType)
		{
			if (dwRejectType == 2) // SERVERCALL_RETRYLATER
				return 99; // retry at once
			return unchecked((uint)-1); // cancel the call
		}

		public uint
		MessagePending(IntPtr htaskCallee, uint dwTickCount, uint dwPendingType)
		{
			return 2; // PENDINGMSG_WAITDEFPROCESS
		}

		/// <summary>
		/// The toolbox of each selected edition, with the edition's name as key.
		/// </summary>
		ArrayList
		Toolboxes()
		{
			ArrayList toolboxes = new ArrayList();
			AddToolbox(toolboxes, isVisualStudio2005, dte2005, "Visual Studio 2005");
			AddToolbox(toolboxes, isVisualStudio2008, dte2008, "Visual Studio 2008");
			AddToolbox(toolboxes, isVisualStudio2010, dte2010, "Visual Studio 2010");
			AddToolbox(toolboxes, isVisualStudio2012, dte2012, "Visual Studio 2012");
			AddToolbox(toolboxes, isVisualStudio2013, dte2013, "Visual Studio 2013");
			AddToolbox(toolboxes, isVisualStudio2015, dte2015, "Visual Studio 2015");
			AddToolbox(toolboxes, isVisualStudio2017, dte2017, "Visual Studio 2017");
			AddToolbox(toolboxes, isVisualStudio2019, dte2019, "Visual Studio 2019");
			return toolboxes;
		}

		static void
		AddToolbox(ArrayList toolboxes, bool selected, DTE dte, string edition)
		{
			if (selected && dte != null)
				toolboxes.Add(new DictionaryEntry(edition, dte.Windows.Item(Constants.vsWindowKindToolbox).Object as ToolBox));
		}

		static ArrayList
		Tabs(ToolBox toolbox)
		{
			ArrayList tabs = new ArrayList();
			foreach (ToolBoxTab tab in toolbox.ToolBoxTabs)
				tabs.Add(tab);
			return tabs;
		}

		static bool
		Matches(string name, object task, bool matchCase)
		{
			return string.Equals(name, (string)task, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
		}

		static ToolBoxTab
		FindTab(ToolBox toolbox, object name, bool matchCase)
		{
			foreach (ToolBoxTab tab in toolbox.ToolBoxTabs)
				if (Matches(tab.Name, name, matchCase))
					return tab;
			return null;
		}

		static void
		Raise(EventHandler handler, object sender)
		{
			if (handler != null)
				handler(sender, EventArgs.Empty);
		}

		/// <summary>
		/// The names of the tabs of all selected editions, each once.
		/// </summary>
		internal ArrayList
		TabNames()
		{
			ArrayList names = new ArrayList();
			foreach (DictionaryEntry entry in Toolboxes())
				foreach (ToolBoxTab tab in Tabs((ToolBox)entry.Value))
					if (!names.Contains(tab.Name))
						names.Add(tab.Name);
			return names;
		}

		/// <summary>
		/// Adds the components of the assembly at path to the tab, creating the tab where it is
		/// missing; controls is "*" to keep them all or a ';' list of the ones to keep.
		/// </summary>
		public void
		AddTabOrControl(string path, string tabName, string controls)
		{
			Raise(OperationStarted, this);
			bool added = false;
			foreach (DictionaryEntry entry in Toolboxes())
			{
				ToolBox toolbox = (ToolBox)entry.Value;
				ToolBoxTab tab = FindTab(toolbox, tabName, true);
				if (tab == null)
				{
					tab = toolbox.ToolBoxTabs.Add(tabName);
					added = true;
				}
				tab.Activate();
				int before = tab.ToolBoxItems.Count;
				tab.ToolBoxItems.Add(tabName, path, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
				if (controls != "*")
				{
					string[] keep = controls.Split(';');
					for (int index = tab.ToolBoxItems.Count; index > before; index--)
					{
						ToolBoxItem item = tab.ToolBoxItems.Item(index);
						if (Array.IndexOf(keep, item.Name) < 0)
							item.Delete();
					}
				}
				Raise(TaskProgressOccurred, this);
			}
			if (added)
				Raise(productMemberAttachedHandler, this);
			Raise(OperationCompleted, this);
		}

		/// <summary>
		/// Queues the ';' separated names that the named operations work on.
		/// </summary>
		public void
		AddArgumentsToTabOrControl(string arguments)
		{
			tasks.AddRange(arguments.Split(';'));
		}

		/// <summary>
		/// Shows each selected edition's tabs in a message box; Cancel stops before the next edition.
		/// </summary>
		public void
		DisplayTabs(MessageBoxButtons buttons)
		{
			foreach (DictionaryEntry entry in Toolboxes())
			{
				string text = entry.Key + ":";
				foreach (ToolBoxTab tab in Tabs((ToolBox)entry.Value))
					text += "\n" + tab.Name;
				if (MessageBox.Show(text, "Toolbox", buttons, MessageBoxIcon.Information) == DialogResult.Cancel)
					break;
			}
		}

		public void
		DisplayTabs(bool nogui)
		{
			if (nogui)
				DisplayTabs(MessageBoxButtons.OKCancel);
		}

		/// <summary>
		/// Deletes the tabs named in Tasks, and elsewhere the controls of that name.
		/// </summary>
		public void
		DeleteTabOrControl(bool matchCase)
		{
			Raise(OperationStarted, this);
			bool deleted = false;
			foreach (object task in tasks)
			{
				foreach (DictionaryEntry entry in Toolboxes())
					foreach (ToolBoxTab tab in Tabs((ToolBox)entry.Value))
					{
						if (Matches(tab.Name, task, matchCase))
						{
							tab.Delete();
							deleted = true;
							continue;
						}
						ArrayList items = new ArrayList();
						foreach (ToolBoxItem item in tab.ToolBoxItems)
							items.Add(item);
						foreach (ToolBoxItem item in items)
							if (Matches(item.Name, task, matchCase))
								item.Delete();
					}
				Raise(TaskProgressOccurred, this);
			}
			if (deleted)
				Raise(operationCompletedHandler, this);
			Raise(OperationCompleted, this);
		}

		/// <summary>
		/// Creates each tab named in Tasks where no tab of that name is.
		/// </summary>
		public void
		NewTab(bool matchCase)
		{
			Raise(OperationStarted, this);
			bool added = false;
			foreach (object task in tasks)
			{
				foreach (DictionaryEntry entry in Toolboxes())
					if (FindTab((ToolBox)entry.Value, task, matchCase) == null)
					{
						((ToolBox)entry.Value).ToolBoxTabs.Add((string)task);
						added = true;
					}
				Raise(TaskProgressOccurred, this);
			}
			if (added)
				Raise(productMemberAttachedHandler, this);
			Raise(OperationCompleted, this);
		}

		/// <summary>
		/// Hiding and showing a tab go through ToolBoxTab3.Expanded (collapsed or expanded).
		/// </summary>
		public void
		HideTabOn(bool matchCase)
		{
			Expand(false, matchCase);
		}

		public void
		ShowTabOn(bool matchCase)
		{
			Expand(true, matchCase);
		}

		void
		Expand(bool expanded, bool matchCase)
		{
			Raise(OperationStarted, this);
			foreach (object task in tasks)
			{
				foreach (DictionaryEntry entry in Toolboxes())
				{
					ToolBoxTab3 tab = FindTab((ToolBox)entry.Value, task, matchCase) as ToolBoxTab3;
					if (tab != null)
						tab.Expanded = expanded;
				}
				Raise(TaskProgressOccurred, this);
			}
			Raise(OperationCompleted, this);
		}

		/// <summary>
		/// Swaps the tabs named in Tasks two by two.
		/// </summary>
		public void
		SwapTabs(bool matchCase)
		{
			Reorder(matchCase, delegate(ArrayList order, int index, int task)
			{
				if (task % 2 == 1)
					return;
				int other = task + 1 < tasks.Count ? order.IndexOf(FindIn(order, tasks[task + 1], matchCase)) : -1;
				if (other >= 0)
					Swap(order, index, other);
			});
		}

		/// <summary>
		/// Swaps each tab named in Tasks with the last tab.
		/// </summary>
		public void
		SwapTabsOnlyToLast(bool matchCase)
		{
			Reorder(matchCase, delegate(ArrayList order, int index, int task) { Swap(order, index, order.Count - 1); });
		}

		public void
		MoveUp(bool matchCase)
		{
			Reorder(matchCase, delegate(ArrayList order, int index, int task)
			{
				if (index > 0)
					Swap(order, index, index - 1);
			});
		}

		public void
		MoveDown(bool matchCase)
		{
			Reorder(matchCase, delegate(ArrayList order, int index, int task)
			{
				if (index < order.Count - 1)
					Swap(order, index, index + 1);
			});
		}

		/// <summary>
		/// Moves each tab named in Tasks down to the last place.
		/// </summary>
		public void
		MoveDownOnlyLast(bool matchCase)
		{
			Reorder(matchCase, delegate(ArrayList order, int index, int task)
			{
				object tab = order[index];
				order.RemoveAt(index);
				order.Add(tab);
			});
		}

		/// <summary>
		/// Moves each tab named in Tasks up to the first place.
		/// </summary>
		public void
		MoveUpOnlyFirst(bool matchCase)
		{
			Reorder(matchCase, delegate(ArrayList order, int index, int task)
			{
				object tab = order[index];
				order.RemoveAt(index);
				order.Insert(0, tab);
			});
		}

		static void
		Swap(ArrayList order, int first, int second)
		{
			object tab = order[first];
			order[first] = order[second];
			order[second] = tab;
		}

		static ToolBoxTab
		FindIn(ArrayList order, object name, bool matchCase)
		{
			foreach (ToolBoxTab tab in order)
				if (Matches(tab.Name, name, matchCase))
					return tab;
			return null;
		}

		/// <summary>
		/// EnvDTE has no call that reorders tabs: each toolbox's tabs are put in the new order (move
		/// gets the tab's place and the task's number) and then rebuilt in that order from the first
		/// place that changed, each with its items and its expanded state.
		/// </summary>
		void
		Reorder(bool matchCase, Action<ArrayList, int, int> move)
		{
			Raise(OperationStarted, this);
			bool moved = false;
			foreach (DictionaryEntry entry in Toolboxes())
			{
				ToolBox toolbox = (ToolBox)entry.Value;
				ArrayList tabs = Tabs(toolbox);
				ArrayList order = new ArrayList(tabs);
				for (int task = 0; task < tasks.Count; task++)
				{
					int index = order.IndexOf(FindIn(order, tasks[task], matchCase));
					if (index >= 0)
						move(order, index, task);
				}
				int first = 0;
				while (first < tabs.Count && tabs[first] == order[first])
					first++;
				if (first == tabs.Count)
					continue;
				ArrayList rebuilt = new ArrayList();
				for (int index = first; index < order.Count; index++)
				{
					ToolBoxTab tab = (ToolBoxTab)order[index];
					ArrayList items = new ArrayList();
					foreach (ToolBoxItem2 item in tab.ToolBoxItems)
						items.Add(new DictionaryEntry(item.Name, item.Data));
					ToolBoxTab3 tab3 = tab as ToolBoxTab3;
					rebuilt.Add(new object[] { tab.Name, tab.ListView, tab3 == null || tab3.Expanded, items });
				}
				for (int index = first; index < tabs.Count; index++)
					((ToolBoxTab)tabs[index]).Delete();
				foreach (object[] saved in rebuilt)
				{
					ToolBoxTab tab = toolbox.ToolBoxTabs.Add((string)saved[0]);
					tab.ListView = (bool)saved[1];
					if (tab is ToolBoxTab3)
						((ToolBoxTab3)tab).Expanded = (bool)saved[2];
					tab.Activate();
					foreach (DictionaryEntry item in (ArrayList)saved[3])
						tab.ToolBoxItems.Add((string)item.Key, item.Value, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
				}
				moved = true;
			}
			for (int task = 0; task < tasks.Count; task++)
				Raise(TaskProgressOccurred, this);
			if (moved)
				Raise(taskProgressOccurredHandler, this);
			Raise(OperationCompleted, this);
		}

		/// <summary>
		/// Clears the names queued for the operations once the command line is done, so the window
		/// starts on an empty list.
		/// </summary>
		public void
		CleanUITab()
		{
			tasks.Clear();
		}
	}
}
