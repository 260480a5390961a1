using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using EnvDTE;
using EnvDTE80;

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
	}
}
