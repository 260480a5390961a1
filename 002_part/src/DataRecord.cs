internal class DataRecord : qg
{
	internal readonly bsl Source;

	public DataRecord(bsl source)
	{
		Source = source;
	}

	public wh CreateHandle()
	{
		return new wh(Source.cfbh);
	}

	public object ReadEntry()
	{
		bry entry = Source.cfbi;
		if (entry.cfah == 0)
		{
			return null;
		}
		if (entry.cfah == 1)
		{
			return new TimedCounter(bsi.acfh(entry.cfai));
		}
		return new EmptyValue();
	}

	public System.DateTime LastUpdated
	{
		get
		{
			return Source.cfbj.zop();
		}
	}

	public tc Token
	{
		get
		{
			if (Source.cfbk != null)
			{
				return new tc(Source.cfbk.zop());
			}
			return null;
		}
	}

	public bnm Metadata
	{
		get
		{
			return Source.cfbl;
		}
	}

	protected override bnm lcc()
	{
		return Metadata;
	}
}
