/*
 * Represents a combo box form field whose selection, export value and shown text live in a
 * dictionary of PDF-style nodes. Every value property uses the same choice: it works on the
 * field's own dictionary when that has a "D" entry or lacks an "N" entry (or the matching
 * StringTable2 keys). Otherwise it follows the "N" chain to the node that holds the value. Setters
 * match the incoming string against the choice list, write an index array plus a text entry, and
 * then patch or rebuild the appearance stream. For fields that inherit through the chain, setters
 * also copy the result to other combo boxes in the document that share the same
 * InternalIdentifier.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Draws its appearance with FormattedString and EmitText, and edits appearances it already has
/// through ContentStreamEditor.ReplaceText.
/// </summary>
internal class ComboBoxField : FieldBase
{
	public override Bytescout.PDF.AnnotationType Kind
	{
		get
		{
			return Bytescout.PDF.AnnotationType.ComboBox;
		}
	}

	/// <summary>
	/// DrawContent reads this flag. When it is true the raw CurrentText is drawn, and otherwise the
	/// part of DisplayText before its last separator is drawn.
	/// </summary>
	public bool IsEditable
	{
		get
		{
			return editable;
		}
		set
		{
			editable = value;
		}
	}

	public string CurrentText
	{
		get
		{
			// A field with its own "D" entry, or with no "N" parent, keeps its value locally under
			// "Form". A missing or non-string entry reads as "".
			if (Dictionary["D"] != null || Dictionary["N"] == null)
			{
				StringNode text = Dictionary["Form"] as StringNode;
				if (text == null)
				{
					return "";
				}
				return text.GetText();
			}
			DictNode node = Dictionary["N"] as DictNode;
			// Walks up the "N" chain and stops at the first node that has "D" or has no further
			// "N". That node holds the shared value.
			while (node["D"] == null && node["N"] != null)
			{
				node = node["N"] as DictNode;
			}
			StringNode inherited = node["Form"] as StringNode;
			if (inherited == null)
			{
				return "";
			}
			return inherited.GetText();
		}
		set
		{
			// Null is stored as the empty string, so the comparisons below never see null.
			if (value == null)
			{
				value = "";
			}
			if (Dictionary["D"] == null && Dictionary["N"] != null)
			{
				DictNode node = Dictionary["N"] as DictNode;
				while (node["D"] == null && node["N"] != null)
				{
					node = node["N"] as DictNode;
				}
				// The choice list comes from the "C" array of the node the chain resolves to.
				ChoiceList choices = new ChoiceList(node["C"] as ArrayNode);
				int index = -1;
				// The first pass accepts the combined form, which is the choice text, the
				// StringTable2 separator and the index. For example, GetText(2) followed by the
				// separator and "2" selects index 2, and value becomes plain GetText(2).
				for (int i = 0; i < choices.Count; i++)
				{
					if (string.Concat(choices.GetText(i), StringTable2.GetString("", 63241), i.ToString()) == value)
					{
						index = i;
						value = choices.GetText(i);
						break;
					}
				}
				// The second pass compares against the indexer entry, which need not equal
				// GetText.
				if (index == -1)
				{
					for (int j = 0; j < choices.Count; j++)
					{
						if (choices[j] == value)
						{
							index = j;
							break;
						}
					}
				}
				// A matched value goes through ExportValue, which writes the selection and the
				// appearance. The early return skips the free-text "V" write and the font
				// character registration.
				if (index > -1)
				{
					ExportValue = value;
					return;
				}
				// Text that matches no choice is stored as free text under "V" on the resolved
				// node.
				node.SetValue("V", new StringNode(value, false));
			}
			else
			{
				int index = -1;
				for (int i = 0; i < Items.Count; i++)
				{
					if (string.Concat(Items.GetText(i), StringTable2.GetString("", 63241), i.ToString()) == value)
					{
						index = i;
						value = Items.GetText(i);
						break;
					}
				}
				if (index == -1)
				{
					for (int j = 0; j < Items.Count; j++)
					{
						if (Items[j] == value)
						{
							index = j;
							break;
						}
					}
				}
				if (index > -1)
				{
					ExportValue = value;
					return;
				}
				// Locally held free text is written to both "V" and "DV".
				Dictionary.SetValue("V", new StringNode(value, false));
				Dictionary.SetValue("DV", new StringNode(value, false));
			}
			// Only unmatched text reaches this line, and its characters are recorded in
			// Font.UsedCharacters.
			Font.UsedCharacters.AddText(value);
		}
	}

	/// <summary>
	/// Creates a detached field with no owning document. isCombo marks the base as a combo box.
	/// </summary>
	public ComboBoxField(float left, float top, float width, float height, string name)
		: base(left, top, width, height, name, (DocumentBase)null)
	{
		isCombo = true;
	}

	public ComboBoxField(System.Drawing.RectangleF bounds, string name)
		: this(bounds.Left, bounds.Top, bounds.Width, bounds.Height, name)
	{
	}

	/// <summary>
	/// Wraps a dictionary that already exists, such as one read from a document or cloned by
	/// Duplicate.
	/// </summary>
	internal ComboBoxField(DictNode dictionary, DocumentBase parent)
		: base(dictionary, parent)
	{
	}

	public int SelectedIndex
	{
		get
		{
			// Returns the first number of the index array, truncated to int. A missing or empty
			// array gives 0, so 0 means both "first item" and "nothing selected".
			if (Dictionary[StringTable2.GetString("", 58779)] != null || Dictionary[StringTable2.GetString("", 58568)] == null)
			{
				ArrayNode indices = Dictionary[StringTable2.GetString("", 63530)] as ArrayNode;
				if (indices == null || indices.Count <= 0)
				{
					return 0;
				}
				return (int)(indices[0] as NumberNode).GetNumber();
			}
			DictNode node = Dictionary[StringTable2.GetString("", 58568)] as DictNode;
			while (node[StringTable2.GetString("", 58779)] == null && node[StringTable2.GetString("", 58568)] != null)
			{
				node = node[StringTable2.GetString("", 58568)] as DictNode;
			}
			ArrayNode inherited = node[StringTable2.GetString("", 63530)] as ArrayNode;
			if (inherited == null || inherited.Count <= 0)
			{
				return 0;
			}
			return (int)(inherited[0] as NumberNode).GetNumber();
		}
		set
		{
			// Locally, the one-element index array is written even when value is out of range.
			// ExportValue and its appearance update run only for 0 ≤ value < Items.Count.
			if (Dictionary[StringTable2.GetString("", 57659)] != null || Dictionary[StringTable2.GetString("", 61899)] == null)
			{
				ArrayNode indices = new ArrayNode();
				indices.Add(new NumberNode(value));
				Dictionary.SetValue(StringTable2.GetString("", 61478), indices);
				if (value >= 0 && value < Items.Count)
				{
					ExportValue = Items[value];
				}
				return;
			}
			DictNode node = Dictionary[StringTable2.GetString("", 61899)] as DictNode;
			while (node[StringTable2.GetString("", 57659)] == null && node[StringTable2.GetString("", 61899)] != null)
			{
				node = node[StringTable2.GetString("", 61899)] as DictNode;
			}
			// For an inherited field, an out-of-range index is ignored. Otherwise the choice entry
			// is passed to ExportValue, which writes the chain node.
			ChoiceList choices = new ChoiceList(node[StringTable2.GetString("", 58184)] as ArrayNode);
			if (value < 0 || value >= choices.Count)
			{
				return;
			}
			ExportValue = choices[value];
		}
	}

	public string ExportValue
	{
		get
		{
			// Maps the stored index back through Items, or through the chain node's choice list.
			// It returns "" when there is no array, the array is empty, or the index is out of
			// range.
			if (Dictionary[StringTable2.GetString("", 59533)] != null || Dictionary[StringTable2.GetString("", 58110)] == null)
			{
				ArrayNode indices = Dictionary[StringTable2.GetString("", 58376)] as ArrayNode;
				if (indices == null || indices.Count <= 0)
				{
					return "";
				}
				int index = (int)(indices[0] as NumberNode).GetNumber();
				if (index >= 0 && index < Items.Count)
				{
					return Items[index];
				}
				return "";
			}
			DictNode node = Dictionary[StringTable2.GetString("", 58110)] as DictNode;
			while (node[StringTable2.GetString("", 59533)] == null && node[StringTable2.GetString("", 58110)] != null)
			{
				node = node[StringTable2.GetString("", 58110)] as DictNode;
			}
			ArrayNode selected = node[StringTable2.GetString("", 58376)] as ArrayNode;
			if (selected == null || selected.Count <= 0)
			{
				return "";
			}
			ChoiceList choices = new ChoiceList(node[StringTable2.GetString("", 61701)] as ArrayNode);
			int position = (int)(selected[0] as NumberNode).GetNumber();
			if (position < 0 || position >= choices.Count)
			{
				return "";
			}
			return choices[position];
		}
		set
		{
			// Uses the same two-pass match as CurrentText. Any value that matches no choice leaves
			// the field unchanged.
			if (Dictionary[StringTable2.GetString("", 58480)] != null || Dictionary[StringTable2.GetString("", 61318)] == null)
			{
				int index = -1;
				for (int i = 0; i < Items.Count; i++)
				{
					if (string.Concat(Items.GetText(i), StringTable2.GetString("", 59726), i.ToString()) == value)
					{
						index = i;
						value = Items.GetText(i);
						break;
					}
				}
				if (index == -1)
				{
					for (int j = 0; j < Items.Count; j++)
					{
						if (Items[j] == value)
						{
							index = j;
							break;
						}
					}
				}
				if (index <= -1)
				{
					return;
				}
				ArrayNode indices = new ArrayNode();
				indices.Add(new NumberNode(index));
				// The selection is written as a one-element "I" array, and "TV" gets the indexer
				// text of the chosen item.
				Dictionary.SetValue("I", indices);
				Dictionary.SetValue("TV", new StringNode(Items[index], false));
				// With no "FormPages" dictionary a full appearance is built from scratch, and
				// nothing is patched.
				DictNode appearance = (DictNode)Dictionary["FormPages"];
				if (appearance == null)
				{
					BuildAppearance();
					return;
				}
				PdfNode normal = appearance["Form"];
				// When "FormPages" exists but its "Form" entry is not a stream, the appearance
				// stays as it is.
				if (!(normal is DictStream))
				{
					return;
				}
				// A clone is decoded so the stream held in normal keeps its encoding. The clone is
				// used only to look for a "BT" text block, and a blank appearance is built first
				// when none is found.
				DictStream copy = (DictStream)((DictStream)normal).Clone();
				copy.Decode();
				MemoryStream data = copy.GetStream();
				if (!Encoding.Default.GetString(data.ToArray()).Contains("BT"))
				{
					BuildBlankAppearance();
				}
				// ReplaceText edits the stream object held in normal, not the cloned copy.
				ContentStreamEditor.ReplaceText((DictStream)normal, value, 0f, -1f);
				return;
			}
			DictNode node = Dictionary[StringTable2.GetString("", 61318)] as DictNode;
			while (node[StringTable2.GetString("", 58480)] == null && node[StringTable2.GetString("", 61318)] != null)
			{
				node = node[StringTable2.GetString("", 61318)] as DictNode;
			}
			ChoiceList choices = new ChoiceList(node[StringTable2.GetString("", 63298)] as ArrayNode);
			int found = -1;
			for (int k = 0; k < choices.Count; k++)
			{
				if (string.Concat(choices.GetText(k), StringTable2.GetString("", 59726), k.ToString()) == value)
				{
					found = k;
					value = choices.GetText(k);
					break;
				}
			}
			if (found == -1)
			{
				for (int l = 0; l < choices.Count; l++)
				{
					if (choices[l] == value)
					{
						found = l;
						break;
					}
				}
			}
			if (found <= -1)
			{
				return;
			}
			ArrayNode selection = new ArrayNode();
			selection.Add(new NumberNode(found));
			// For an inherited field, the selection and "TV" go on the resolved chain node, so
			// every widget sharing that node sees them.
			node.SetValue("I", selection);
			node.SetValue("TV", new StringNode(value, false));
			RefreshAppearance(this, value, "FormPages", "Form", "BT");
			// Copying to other widgets happens only when the chain node has the StringTable2-keyed
			// entry and Parent is a full Document.
			if (node[StringTable2.GetString("", 60010)] == null || !(Parent is Document))
			{
				return;
			}
			Document document = (Document)Parent;
			// Scans every annotation on every page. Each combo box with this InternalIdentifier
			// that also inherits through its own chain gets the same index and text, and its
			// appearance is refreshed.
			for (int p = 0; p < document.PageCount; p++)
			{
				PdfPage page = document.GetPage(p);
				for (int s = 0; s < page.Annotations.Count; s++)
				{
					ComboBoxField other = page.Annotations[s] as ComboBoxField;
					if (other != null && other.InternalIdentifier == InternalIdentifier && other.Dictionary[StringTable2.GetString("", 58480)] == null && other.Dictionary[StringTable2.GetString("", 61318)] != null)
					{
						DictNode sibling = other.Dictionary[StringTable2.GetString("", 61318)] as DictNode;
						while (sibling[StringTable2.GetString("", 58480)] == null && sibling[StringTable2.GetString("", 61318)] != null)
						{
							sibling = sibling[StringTable2.GetString("", 61318)] as DictNode;
						}
						ArrayNode siblingSelection = new ArrayNode();
						siblingSelection.Add(new NumberNode(found));
						sibling.SetValue("I", siblingSelection);
						sibling.SetValue("TV", new StringNode(value, false));
						RefreshAppearance(other, value, "FormPages", "Form", "BT");
					}
				}
			}
		}
	}

	public string DisplayText
	{
		get
		{
			// Produces "text/index". For example, index 1 whose GetText(1) "Blue" equals
			// CurrentText gives "Blue/1". Otherwise CurrentText is paired with the stored index,
			// and a missing "I" gives "".
			if (Dictionary["D"] != null || Dictionary["N"] == null)
			{
				ArrayNode indices = Dictionary["I"] as ArrayNode;
				if (indices == null || indices.Count <= 0)
				{
					return "";
				}
				int index = (int)(indices[0] as NumberNode).GetNumber();
				if (index >= 0 && index < Items.Count && (Items.GetText(index) == CurrentText || Items[index] == CurrentText))
				{
					return string.Concat(Items.GetText(index), "/", index.ToString());
				}
				return string.Concat(CurrentText, "/", index.ToString());
			}
			DictNode node = Dictionary["N"] as DictNode;
			while (node["D"] == null && node["N"] != null)
			{
				node = node["N"] as DictNode;
			}
			ArrayNode selected = node["I"] as ArrayNode;
			if (selected == null || selected.Count <= 0)
			{
				return "";
			}
			ChoiceList choices = new ChoiceList(node["C"] as ArrayNode);
			int position = (int)(selected[0] as NumberNode).GetNumber();
			if (position >= 0 && position < choices.Count && choices.GetText(position) == CurrentText || choices[position] == CurrentText)
			{
				return string.Concat(choices.GetText(position), "/", position.ToString());
			}
			return string.Concat(CurrentText, "/", position.ToString());
		}
		set
		{
			// Unlike ExportValue, this setter accepts only the exact "text/index" form, with no
			// fallback pass. Other strings are ignored.
			if (Dictionary["D"] != null || Dictionary["N"] == null)
			{
				int index = -1;
				for (int i = 0; i < Items.Count; i++)
				{
					if (string.Concat(Items.GetText(i), "/", i.ToString()) == value)
					{
						index = i;
						value = Items.GetText(i);
						break;
					}
				}
				if (index <= -1)
				{
					return;
				}
				ArrayNode indices = new ArrayNode();
				indices.Add(new NumberNode(index));
				Dictionary.SetValue("I", indices);
				// Locally, "TI" receives the indexer entry, while value (now GetText) is what gets
				// drawn into the appearance.
				Dictionary.SetValue("TI", new StringNode(Items[index], false));
				DictNode appearance = (DictNode)Dictionary["FormPages"];
				if (appearance == null)
				{
					BuildAppearance();
					return;
				}
				PdfNode normal = appearance["Form"];
				if (!(normal is DictStream))
				{
					return;
				}
				DictStream copy = (DictStream)((DictStream)normal).Clone();
				copy.Decode();
				MemoryStream data = copy.GetStream();
				// Here the marker that decides whether a blank appearance is built first is "/FaDa
				// ", not "BT".
				if (!Encoding.Default.GetString(data.ToArray()).Contains("/FaDa "))
				{
					BuildBlankAppearance();
				}
				ContentStreamEditor.ReplaceText((DictStream)normal, value, 0f, -1f);
				return;
			}
			DictNode node = Dictionary["N"] as DictNode;
			while (node["D"] == null && node["N"] != null)
			{
				node = node["N"] as DictNode;
			}
			ChoiceList choices = new ChoiceList(node["C"] as ArrayNode);
			int found = -1;
			for (int k = 0; k < choices.Count; k++)
			{
				if (string.Concat(choices.GetText(k), "/", k.ToString()) == value)
				{
					found = k;
					value = choices.GetText(k);
					break;
				}
			}
			if (found <= -1)
			{
				return;
			}
			ArrayNode selection = new ArrayNode();
			selection.Add(new NumberNode(found));
			node.SetValue("I", selection);
			// The chain node gets the indexer entry under "TI", while the sibling fields below get
			// the GetText value.
			node.SetValue("TI", new StringNode(choices[found], false));
			RefreshAppearance(this, value, "FormPages", "Form", "/FaDa ");
			// Propagation follows the same rules as in ExportValue: a StringTable2-keyed entry on
			// the node and a Document parent.
			if (node[StringTable2.GetString("", 60674)] == null || !(Parent is Document))
			{
				return;
			}
			Document document = (Document)Parent;
			for (int p = 0; p < document.PageCount; p++)
			{
				PdfPage page = document.GetPage(p);
				for (int s = 0; s < page.Annotations.Count; s++)
				{
					ComboBoxField other = page.Annotations[s] as ComboBoxField;
					if (other != null && other.InternalIdentifier == InternalIdentifier && other.Dictionary["D"] == null && other.Dictionary["N"] != null)
					{
						DictNode sibling = other.Dictionary["N"] as DictNode;
						while (sibling["D"] == null && sibling["N"] != null)
						{
							sibling = sibling["N"] as DictNode;
						}
						ArrayNode siblingSelection = new ArrayNode();
						siblingSelection.Add(new NumberNode(found));
						sibling.SetValue("I", siblingSelection);
						sibling.SetValue("TI", new StringNode(value, false));
						RefreshAppearance(other, value, "FormPages", "Form", "/FaDa ");
					}
				}
			}
		}
	}

	/// <summary>
	/// Patches text into target's existing appearance stream when one exists, rebuilding a blank
	/// one first if marker is absent. With no appearance dictionary at all, it draws text into a
	/// new stream under streamKey. An existing entry that is not a stream is left untouched.
	/// </summary>
	private static void RefreshAppearance(ComboBoxField target, string text, string appearanceKey, string streamKey, string marker)
	{
		DictNode appearance = (DictNode)target.Dictionary[appearanceKey];
		if (appearance != null)
		{
			PdfNode normal = appearance[streamKey];
			if (normal is DictStream)
			{
				DictStream copy = (DictStream)((DictStream)normal).Clone();
				copy.Decode();
				MemoryStream data = copy.GetStream();
				if (!Encoding.Default.GetString(data.ToArray()).Contains(marker))
				{
					target.BuildBlankAppearance();
				}
				ContentStreamEditor.ReplaceText((DictStream)normal, text, 0f, -1f);
			}
		}
		else
		{
			appearance = new DictNode();
			FormattedString formattedString = new FormattedString(target.Width, target.Height);
			formattedString.StartText();
			// The matrix moves the origin to the top edge of the box, (0, Height), before EmitText
			// positions the text.
			formattedString.SetMatrix(1f, 0f, 0f, 1f, 0f, target.Height);
			target.EmitText(text, formattedString);
			formattedString.EndText();
			appearance.SetValue(streamKey, formattedString.GetContentStream());
			target.Dictionary.SetValue(appearanceKey, appearance);
		}
	}

	internal override Annotation Duplicate(DocumentBase parent, PdfPage page)
	{
		// A field not yet on a page is reused as is: it adopts the new parent and attaches to the
		// page. Only placed fields are cloned.
		if (Page == null)
		{
			SetParent(parent);
			AttachToPage(page, true);
			return this;
		}
		// The clone takes the copied dictionary plus the field and choice entries. It is attached
		// to the source page with false and then to the target page with true, in that order,
		// before font, color and field state are copied over.
		DictNode dictionary = AnnotationCloner.CloneDictionary(Dictionary);
		FormField.CopyFieldEntries(Dictionary, dictionary);
		FieldBase.CopyChoiceEntries(Dictionary, dictionary);
		ComboBoxField copy = new ComboBoxField(dictionary, parent);
		copy.AttachToPage(Page, false);
		copy.AttachToPage(page, true);
		copy.SetFontAndColor(Font, FontColor);
		FormField.CopyFieldState(this, copy);
		return copy;
	}

	/// <summary>
	/// Besides replacing Parent, reapplies font and color and hands every non-null action to the
	/// new owner.
	/// </summary>
	internal override void SetParent(DocumentBase parent)
	{
		Parent = parent;
		SetFontAndColor(Font, FontColor);
		if (OnMouseEnter != null)
		{
			OnMouseEnter.SetOwner(parent);
		}
		if (OnMouseExit != null)
		{
			OnMouseExit.SetOwner(parent);
		}
		if (OnMouseDown != null)
		{
			OnMouseDown.SetOwner(parent);
		}
		if (OnMouseUp != null)
		{
			OnMouseUp.SetOwner(parent);
		}
		if (OnReceiveFocus != null)
		{
			OnReceiveFocus.SetOwner(parent);
		}
		if (OnLoseFocus != null)
		{
			OnLoseFocus.SetOwner(parent);
		}
		if (OnPageOpen != null)
		{
			OnPageOpen.SetOwner(parent);
		}
		if (OnPageClose != null)
		{
			OnPageClose.SetOwner(parent);
		}
		if (OnPageVisible != null)
		{
			OnPageVisible.SetOwner(parent);
		}
		if (OnPageInvisible != null)
		{
			OnPageInvisible.SetOwner(parent);
		}
		if (OnKeyPressed != null)
		{
			OnKeyPressed.SetOwner(parent);
		}
		if (BeforeFormatting != null)
		{
			BeforeFormatting.SetOwner(parent);
		}
		if (OnValueChanged != null)
		{
			OnValueChanged.SetOwner(parent);
		}
		if (BeforeCalculation != null)
		{
			BeforeCalculation.SetOwner(parent);
		}
		if (OnActivated != null)
		{
			OnActivated.SetOwner(parent);
		}
	}

	internal override void BuildAppearance()
	{
		// Replaces any existing appearance dictionary with one that holds a single freshly drawn
		// stream.
		DictNode appearance = new DictNode();
		FormattedString formattedString = new FormattedString(Width, Height);
		DrawContent(formattedString);
		appearance.SetValue(StringTable2.GetString("", 62402), formattedString.GetContentStream());
		Dictionary.SetValue(StringTable2.GetString("", 62791), appearance);
	}

	private void DrawContent(FormattedString formattedString)
	{
		// When CurrentText is empty, no text block is emitted and the stream stays empty.
		if (string.IsNullOrEmpty(CurrentText))
		{
			return;
		}
		formattedString.StartText();
		formattedString.SetMatrix(1f, 0f, 0f, 1f, 0f, Height);
		string text;
		if (IsEditable)
		{
			text = CurrentText;
		}
		else
		{
			// If DisplayText has no separator, Substring(0, 0) yields "" and no label is drawn.
			// For example, "Blue" followed by the separator and "1" draws "Blue".
			int separator = DisplayText.LastIndexOf(StringTable2.GetString("", 61027));
			text = DisplayText.Substring(0, separator < 0 ? 0 : separator);
		}
		EmitText(text, formattedString);
		formattedString.EndText();
	}

	private void EmitText(string text, FormattedString formattedString)
	{
		// Padding is twice the border width, doubled again for Beveled and Inset borders. For
		// example, width 1 gives 2, or 4 for Beveled.
		float padding = Border.Width * 2f;
		if (Border.Style == BorderStyle.Beveled || Border.Style == BorderStyle.Inset)
		{
			padding *= 2f;
		}
		// A font size of 0 means auto-fit. The font starts at 12 and shrinks by 0.5 while the text
		// is wider than the truncated field width, stopping at 4.5 at the smallest. The result is
		// written back into Font.Size.
		if (Font.Size == 0f)
		{
			int maxWidth = (int)Width;
			FieldFont fitted = new FieldFont(Font.Name, 12f, Font.Bold, Font.Italic, Font.Underline, Font.Strikeout);
			float step = 0.5f;
			while (fitted.MeasureWidth(text) > maxWidth && fitted.Size > 4f + step)
			{
				fitted.Size -= step;
			}
			Font.Size = fitted.Size;
			if (Dictionary[StringTable2.GetString("", 60860)] != null)
			{
				Dictionary.Remove(StringTable2.GetString("", 60860));
			}
		}
		TextFormat format = new TextFormat();
		format.VerticalAlign = VerticalAlignment.Center;
		// Centers one line vertically. For example, Height 20 with line height 12 gives top 4.
		float top = Height / 2f - Font.GetLineHeight() / 2f;
		if (TextAlign == TextAlignment.Left)
		{
			format.HorizontalAlign = HorizontalAlignment.Left;
			formattedString.DrawString(text, Font, new PdfSolidBrush((PdfColor)FontColor), padding, top, format);
			return;
		}
		if (TextAlign == TextAlignment.Center)
		{
			// Centered or right-aligned text is used only if it fits within Width − 4·padding + 1,
			// which is 93 for Width 100 and padding 2. Wider text falls back to left alignment at
			// the padding offset.
			if (Font.MeasureWidth(text) <= Width - 4f * padding + 1f)
			{
				format.HorizontalAlign = HorizontalAlignment.Center;
				formattedString.DrawStringInRectangle(text, Font, new PdfSolidBrush((PdfColor)FontColor), new System.Drawing.RectangleF(0f, 0f, Width, Height), format);
				return;
			}
			format.HorizontalAlign = HorizontalAlignment.Left;
			formattedString.DrawString(text, Font, new PdfSolidBrush((PdfColor)FontColor), padding, top, format);
			return;
		}
		// Any alignment other than Left, Center or Right draws nothing.
		if (TextAlign != TextAlignment.Right)
		{
			return;
		}
		if (Font.MeasureWidth(text) <= Width - 4f * padding + 1f)
		{
			format.HorizontalAlign = HorizontalAlignment.Right;
			formattedString.DrawStringInRectangle(text, Font, new PdfSolidBrush((PdfColor)FontColor), new System.Drawing.RectangleF(padding, 0f, Width - 2f * padding, Height), format);
			return;
		}
		format.HorizontalAlign = HorizontalAlignment.Left;
		formattedString.DrawString(text, Font, new PdfSolidBrush((PdfColor)FontColor), padding, top, format);
	}

	internal void BuildBlankAppearance()
	{
		// Draws the normal content and then a second text block containing a StringTable2 string.
		// The combined stream replaces the appearance stored under a StringTable2 key.
		DictNode appearance = new DictNode();
		FormattedString formattedString = new FormattedString(Width, Height);
		DrawContent(formattedString);
		formattedString.StartText();
		formattedString.SetMatrix(1f, 0f, 0f, 1f, 0f, Height);
		EmitText(StringTable2.GetString("", 61338), formattedString);
		formattedString.EndText();
		appearance.SetValue(StringTable2.GetString("", 57935), formattedString.GetContentStream());
		Dictionary.SetValue(StringTable2.GetString("", 59925), appearance);
	}
}
