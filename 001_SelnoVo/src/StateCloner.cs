/// <summary>
/// Builds a new PropertyBag from up to four entries of a source bag, each found by a
/// StringDecoder.Lookup key and copied under that same key as its bnci result.
/// </summary>
internal class StateCloner
{
	internal static PropertyBag CopyState(PropertyBag source)
	{
		PropertyBag result = new PropertyBag();
		// The as cast yields null for a missing entry or one of another type, so that key is left
		// out.
		PropertyItem firstItem = source[StringDecoder.Lookup("", 61938)] as PropertyItem;
		if (firstItem != null)
		{
			result.bnct(StringDecoder.Lookup("", 61938), firstItem.bnci());
		}
		PropertyItem secondItem = source[StringDecoder.Lookup("", 61194)] as PropertyItem;
		if (secondItem != null)
		{
			result.bnct(StringDecoder.Lookup("", 61194), secondItem.bnci());
		}
		EventItem eventItem = source[StringDecoder.Lookup("", 62112)] as EventItem;
		if (eventItem != null)
		{
			result.bnct(StringDecoder.Lookup("", 62112), eventItem.bnci());
		}
		// No cast here, so only a null entry is skipped.
		ContentObject content = source[StringDecoder.Lookup("", 62892)];
		if (content != null)
		{
			result.bnct(StringDecoder.Lookup("", 62892), content.bnci());
		}
		return result;
	}
}
