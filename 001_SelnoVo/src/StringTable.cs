/// <summary>
/// Holds twenty static string fields that the static constructor fills once, each from
/// StringDecoder.Lookup given a literal and an integer, plus a Get method keyed by number. The
/// runtime runs the static constructor before any static member is first used, so callers always
/// see the fields already assigned. Get reads neither the fields nor its id.
/// </summary>
internal class StringTable
{
	// The hidden strings that SelnoVo/ClassifierTestTool reads by number: "" without the decoder's key.
	internal static string Get(int id)
	{
		// Every id, including negative or out-of-range ones, gives the same result, and nothing is
		// indexed, so no exception can arise here.
		return "";
	}

	public static string StringValue01;

	public static string StringValue02;

	public static string StringValue03;

	public static string StringValue04;

	public static string StringValue05;

	public static string StringValue06;

	public static string StringValue07;

	public static string StringValue08;

	public static string StringValue09;

	public static string StringValue10;

	public static string StringValue11;

	public static string StringValue12;

	public static string StringValue13;

	public static string StringValue14;

	public static string StringValue15;

	public static string StringValue16;

	public static string StringValue17;

	public static string StringValue18;

	public static string StringValue19;

	public static string StringValue20;

	/// <summary>
	/// Instances carry no state, because every member is static.
	/// </summary>
	public StringTable()
	{
	}

	static StringTable()
	{
		// Fields are assigned in order 01 to 20. Any exception thrown by Lookup here surfaces as
		// TypeInitializationException on every later use of the type.
		StringValue01 = StringDecoder.Lookup("dfōƕɋϷɵӶەŏϬƒǎɛӒ؛ۘ", 63629);
		StringValue02 = StringDecoder.Lookup("dfōƕɋϷɶӶە", 57902);
		StringValue03 = StringDecoder.Lookup("eǂōƖɋϳɷӳİəǛưŖɋϷɴӿٖܞ", 57450);
		StringValue04 = StringDecoder.Lookup("dfōƔɋπɶӶێėƜƘƓȡϵɴӹۈܞ", 59090);
		StringValue05 = StringDecoder.Lookup("dfōƔɋϵɵӸېėƜơǒƘǆɚϲɴӵۅܝޟ", 60406);
		StringValue06 = StringDecoder.Lookup("cǀōƔɋƹƗịǑ", 61608);
		StringValue07 = StringDecoder.Lookup("dfōƕɋϷɵӶۓęƞƘ", 61458);
		StringValue08 = StringDecoder.Lookup("dfōƔɋϵɴӸۇęƞƘ", 62686);
		StringValue09 = StringDecoder.Lookup("dfōƔɋϵɵӶۃĕƛƘ", 58600);
		StringValue10 = StringDecoder.Lookup("dfōƔɋπɵӷۀęƝƤƕ", 61642);
		StringValue11 = StringDecoder.Lookup("dfōƕɋϷɵӶېęƞƘ", 62070);
		StringValue12 = StringDecoder.Lookup("cǀōƔɋπɵӷۃęƞƘ", 58933);
		StringValue13 = StringDecoder.Lookup("dfōƔɋϵɵӶۉęƞƘ", 63195);
		StringValue14 = StringDecoder.Lookup("dfōƖɋϳɳӼۏĘƞƘ", 58769);
		StringValue15 = StringDecoder.Lookup("dfōƔɋϵɴӸې", 59028);
		StringValue16 = StringDecoder.Lookup("dfōƔɋϵɳӶۃĕϯ", 59917);
		StringValue17 = StringDecoder.Lookup("cŨōƔɋϳɴӿۏė", 58824);
		StringValue18 = StringDecoder.Lookup("dœōƔƹƖŝƔɋƹ", 58764);
		StringValue19 = StringDecoder.Lookup("dēō", 60715);
		StringValue20 = StringDecoder.Lookup("dēōƔɋƶ", 61106);
	}
}
