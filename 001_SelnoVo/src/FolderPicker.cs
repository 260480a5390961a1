/*
 * Shows a folder picker and reports whether the user confirmed a folder and which folder it was.
 * Show chooses the path by OS version. On Windows NT 6 or later it drives the WinForms open-file
 * dialog through reflection, with an extra option bit OR-ed into its options. Otherwise it falls
 * back to FolderBrowserDialog. Both paths return a PickerResult: its folder is copied into
 * SelectedFolder and its flag becomes Show's return value.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

internal class FolderPickerDialog
{
	/// <summary>
	/// default(PickerResult) means not succeeded, with a null folder.
	/// </summary>
	private struct PickerResult
	{
		private bool succeeded;

		private string selectedFolder;

		public bool Succeeded
		{
			get
			{
				return succeeded;
			}
			set
			{
				succeeded = value;
			}
		}

		public string SelectedFolder
		{
			get
			{
				return selectedFolder;
			}
			set
			{
				selectedFolder = value;
			}
		}
	}

	private static class VistaFolderDialog
	{
		private const string FoldersFilter = "Folders|\n";

		private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		private static readonly Assembly windowsFormsAssembly;

		private static readonly System.Type dialogType;

		private static readonly MethodInfo createDialogMethod;

		private static readonly MethodInfo beforeDialogMethod;

		private static readonly MethodInfo getOptionsMethod;

		private static readonly MethodInfo setOptionsMethod;

		private static readonly uint pickFoldersOption;

		private static readonly ConstructorInfo eventsConstructor;

		private static readonly MethodInfo adviseMethod;

		private static readonly MethodInfo unadviseMethod;

		private static readonly MethodInfo showMethod;

		/// <summary>
		/// Resolves the reflected types, members and option value once, on first use, from names
		/// given by StringDecoder.Lookup. If a GetType or GetField call here returns null, the
		/// dereference throws and the type initializer fails, so every later Show throws
		/// TypeInitializationException.
		/// </summary>
		static VistaFolderDialog()
		{
			windowsFormsAssembly = typeof(FileDialog).Assembly;
			dialogType = windowsFormsAssembly.GetType(StringDecoder.Lookup("飶爨渨侪椬カ崮帰継猲颶院渨澪動Γ", 60759));
			createDialogMethod = typeof(OpenFileDialog).GetMethod(StringDecoder.Lookup("飶爨渨侪椬", 60670), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			beforeDialogMethod = typeof(OpenFileDialog).GetMethod(StringDecoder.Lookup("飶爨渨侪椬ヶ崨帤", 61723), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			getOptionsMethod = typeof(FileDialog).GetMethod(StringDecoder.Lookup("飶爨渨侬椬カ崞帰継猰颶陮渐璮", 59750), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			setOptionsMethod = dialogType.GetMethod(StringDecoder.Lookup("飶爨渨侬椬ソ崞帴継猲顶", 59417), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			pickFoldersOption = (uint)windowsFormsAssembly.GetType(StringDecoder.Lookup("飶爨渨侪椬ダ崼帄継猰颺険渫璬琨癪焨媪化", 63672)).GetField(StringDecoder.Lookup("飶爨渨侪椲六", 62604)).GetValue(null);
			eventsConstructor = windowsFormsAssembly.GetType(StringDecoder.Lookup("飶爨渨侪椬メ崨帰継猨颽院測澳動", 62969)).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[1] { typeof(FileDialog) }, null);
			adviseMethod = dialogType.GetMethod(StringDecoder.Lookup("飶爨渨侬椬ソ崞帴継猵頶院涬", 60943));
			unadviseMethod = dialogType.GetMethod(StringDecoder.Lookup("飶爨渨侬椬ソ崞帶継猨頽限渀璯ExE", 60302));
			showMethod = dialogType.GetMethod(StringDecoder.Lookup("飶爨渨侬椬カ崞帰継猨頥院測澶動凔", 58872));
		}

		public static PickerResult Show(nint ownerHandle, string initialDirectory, string title)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.AddExtension = false;
			openFileDialog.CheckFileExists = false;
			openFileDialog.DereferenceLinks = true;
			openFileDialog.Filter = StringDecoder.Lookup("買Ｍ塡回埓", 63664);
			openFileDialog.InitialDirectory = initialDirectory;
			openFileDialog.Multiselect = false;
			openFileDialog.Title = title;
			OpenFileDialog openFileDialog2 = openFileDialog;
			// Steps run in this order: obj is created from the configured dialog,
			// beforeDialogMethod receives it, and its options become the dialog's own options OR
			// pickFoldersOption, so the extra bit sits on top of what the properties above
			// produced.
			object obj = createDialogMethod.Invoke(openFileDialog2, new object[0]);
			beforeDialogMethod.Invoke(openFileDialog2, new object[1] { obj });
			setOptionsMethod.Invoke(obj, new object[1] { (uint)getOptionsMethod.Invoke(openFileDialog2, new object[0]) | pickFoldersOption });
			// Invoke copies by-ref results back into the argument array, so this array is kept;
			// its second slot, starting at 0, is what unadviseMethod later receives.
			object[] array = new object[2]
			{
				eventsConstructor.Invoke(new object[1] { openFileDialog2 }),
				0u
			};
			adviseMethod.Invoke(obj, array);
			PickerResult result;
			// The finally runs unadviseMethod even when showMethod throws; advise sits outside the
			// try, so a failure there skips it.
			try
			{
				int num = (int)showMethod.Invoke(obj, new object[1] { ownerHandle });
				result = default(PickerResult);
				// A zero return counts as success, and FileName is read from the managed dialog
				// either way.
				result.Succeeded = num == 0;
				result.SelectedFolder = openFileDialog2.FileName;
				return result;
			}
			finally
			{
				unadviseMethod.Invoke(obj, new object[1] { array[1] });
			}
		}
	}

	/// <summary>
	/// Wraps a raw handle as IWin32Window so FolderBrowserDialog.ShowDialog can take it as owner.
	/// </summary>
	private class OwnerWindow : IWin32Window
	{
		private readonly nint handle;

		public nint Handle => handle;

		public OwnerWindow(nint Z)
		{
			handle = Z;
		}
	}

	private string initialDirectory;

	private string title;

	private string selectedPath = "";

	/// <summary>
	/// Null or empty falls back to the process's current directory.
	/// </summary>
	public string InitialFolder
	{
		get
		{
			if (!string.IsNullOrEmpty(initialDirectory))
			{
				return initialDirectory;
			}
			return Environment.CurrentDirectory;
		}
		set
		{
			initialDirectory = value;
		}
	}

	/// <summary>
	/// Only null falls back to the default text; an empty title set by the caller is kept.
	/// </summary>
	public string Title
	{
		get
		{
			return title ?? StringDecoder.Lookup("譨浪娬侮嬪庲", 59944);
		}
		set
		{
			title = value;
		}
	}

	/// <summary>
	/// Starts empty and is overwritten by every Show; it becomes null when the fallback dialog is
	/// cancelled.
	/// </summary>
	public string SelectedFolder
	{
		get
		{
			return selectedPath;
		}
		private set
		{
			selectedPath = value;
		}
	}

	public bool Show()
	{
		return Show(IntPtr.Zero);
	}

	public bool Show(nint hWndOwner)
	{
		// Windows NT major version 6 or later takes the reflection path; anything else uses
		// FolderBrowserDialog.
		PickerResult pickerResult = ((Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6) ? VistaFolderDialog.Show(hWndOwner, InitialFolder, Title) : ShowFolderBrowser(hWndOwner, InitialFolder, Title));
		SelectedFolder = pickerResult.SelectedFolder;
		return pickerResult.Succeeded;
	}

	/// <summary>
	/// X is the owner handle, Y the starting folder and Z the description. Any result other than OK
	/// returns default.
	/// </summary>
	private static PickerResult ShowFolderBrowser(nint X, string Y, string Z)
	{
		FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
		folderBrowserDialog.Description = Z;
		folderBrowserDialog.SelectedPath = Y;
		folderBrowserDialog.ShowNewFolderButton = false;
		FolderBrowserDialog folderBrowserDialog2 = folderBrowserDialog;
		if (folderBrowserDialog2.ShowDialog(new OwnerWindow(X)) != DialogResult.OK)
		{
			return default(PickerResult);
		}
		PickerResult result = default(PickerResult);
		result.Succeeded = true;
		result.SelectedFolder = folderBrowserDialog2.SelectedPath;
		return result;
	}
}
