/*
 * Holds OCR text corrections and keeps them in an ordered list that COM callers can use. Each
 * correction is an immutable set of search string, replacement, regex flag and regex options.
 * Corrections compare by value over all four fields, so the list's internal lookup, index and
 * removal helpers match any correction with equal contents, not only the same instance. Regex
 * options can only be given through members hidden from COM, so COM callers always get
 * RegexOptions.None.
 */
using Bytescout.PDFExtractor;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Bytescout.PDFExtractor
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class OCRCorrection
	{
		public string SearchString { get { return m_SearchString; } }
		public string ReplacementString { get { return m_ReplacementString; } }
		public bool IsRegex { get { return m_isRegex; } }

		/// <summary>
		/// Hidden from COM, so COM clients cannot read the regex options.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public RegexOptions RegexOptions
		{ get { return m_RegexOptions; } }

		public OCRCorrection(string searchString, string replacementString, bool isRegex, RegexOptions regexOptions)
		{
			m_SearchString = searchString;
			m_ReplacementString = replacementString;
			m_isRegex = isRegex;
			m_RegexOptions = regexOptions;
		}

		/// <summary>
		/// Assigned only in the constructor, so a correction never changes after creation and its
		/// hash code stays stable while it sits in a hashed collection.
		/// </summary>
		readonly string m_SearchString, m_ReplacementString;
		readonly bool m_isRegex;
		readonly RegexOptions m_RegexOptions;

		#region Equality members

		/// <summary>
		/// Called only after the public override has ruled out null and a different runtime type;
		/// the static string.Equals accepts null strings on either side.
		/// </summary>
		protected bool Equals(OCRCorrection other)
		{
			return string.Equals(SearchString, other.SearchString) && IsRegex == other.IsRegex && string.Equals(ReplacementString, other.ReplacementString) && RegexOptions == other.RegexOptions;
		}

		public override bool Equals(object obj)
		{
			if(ReferenceEquals(null, obj)) return false;
			if(ReferenceEquals(this, obj)) return true;
			// Comparing exact runtime types means a subclass instance never equals a base
			// instance, even when all four fields match.
			if(obj.GetType() != GetType ()) return false;
			return Equals((OCRCorrection) obj);
		}

		public override int GetHashCode()
		{
			// Overflow from the repeated multiply by 397 wraps instead of throwing, so each field
			// is mixed into the running value; a null string contributes 0.
			unchecked
			{
				var hashCode = (SearchString != null ? SearchString.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ IsRegex.GetHashCode();
				hashCode = (hashCode * 397) ^ (ReplacementString != null ? ReplacementString.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ RegexOptions.GetHashCode();
				return hashCode;
			}
		}

		#endregion
	}
}

namespace Bytescout.PDFExtractor
{
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class OCRCorrectionList : System.Collections.IEnumerable
	{
		/// <summary>
		/// Contains, Remove and IndexOf on this list use OCRCorrection.Equals, so they match by
		/// value.
		/// </summary>
		readonly System.Collections.Generic.List<OCRCorrection> m_List = new System.Collections.Generic.List<OCRCorrection>();

		public OCRCorrection this[int index] { get { return m_List[index]; } set { m_List[index] = value; }  }

		public int Count { get { return m_List.Count; } }

		public System.Collections.IEnumerator GetEnumerator()
		{ return m_List.GetEnumerator(); }
		
		/// <summary>
		/// GetRange returns a new list, so callers can change the result without touching this
		/// collection.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public System.Collections.Generic.IList<OCRCorrection> GetGenericList()
		{ return m_List.GetRange(0, Count); }

		/// <summary>
		/// The COM-visible overload always stores RegexOptions.None; with isRegex left at its
		/// default, the search string is not a regex.
		/// </summary>
		public void Add(string searchString, string replacementString, bool isRegex = false)
			{ m_List.Add(new OCRCorrection(searchString, replacementString, isRegex, RegexOptions.None)); }

		[System.Runtime.InteropServices.ComVisible(false)]
		public void Add(string searchString, string replacementString, bool isRegex, RegexOptions regexOptions)
			{ m_List.Add(new OCRCorrection(searchString, replacementString, isRegex, regexOptions)); }

		public void Add(OCRCorrection item) { m_List.Add(item); }
		public void Clear() { m_List.Clear(); }
		internal bool ContainsItem(OCRCorrection item) { return m_List.Contains(item); }
		/// <summary>
		/// A negative arrayIndex is raised to 0 before copying.
		/// </summary>
		internal void CopyItemsTo(OCRCorrection[] array, int arrayIndex) { m_List.CopyTo(array, Math.Max(arrayIndex, 0)); }
		internal bool RemoveItem(OCRCorrection item) { return m_List.Remove(item); }
		internal int IndexOfItem(OCRCorrection item) { return m_List.IndexOf(item); }
		internal void InsertItem(int index, OCRCorrection item) { m_List.Insert(index, item); }
		internal void RemoveItemAt(int index) { m_List.RemoveAt(index); }
	}
}
