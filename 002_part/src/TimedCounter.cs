internal class TimedCounter : wi
{
	internal readonly bsi Payload;

	public TimedCounter(bsi payload)
	{
		Payload = payload;
	}

	public TimedCounter(System.DateTime stamp, int counter)
	{
		Payload = new bsi(new bhy(stamp), new bln(counter));
	}

	public System.DateTime Stamp
	{
		get
		{
			return Payload.cfba.zop();
		}
	}

	public bool HasCounter
	{
		get
		{
			return Payload.cfbb != null;
		}
	}

	public int Counter
	{
		get
		{
			if (Payload.cfbb == null)
			{
				throw new System.InvalidOperationException(StringTable2.ccbi("", 59720));
			}
			return Payload.cfbb.ceoj.IntValue;
		}
	}
}
