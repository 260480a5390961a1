/*
 * Holds per-instance state only: private flags, a retry count, a base URI and three public option
 * objects.
 */
using System;
using System.Collections.Generic;

internal partial class LookupCache
{
	private bool IsRetryEnabled;

	private string Label;

	private bool IsCached;

	private int RetryCount;

	private Uri BaseAddress;

	private bool IsAuthenticated;

	private bool IsVerbose;

	public RequestOptions Options;

	public ResponseOptions Response;

	public ProxyOptions Proxy;

	/// <summary>
	/// Static, so every instance shares one dictionary, and it stays null until something assigns
	/// it.
	/// </summary>
	private static Dictionary<string, string> DefaultHeaders;
}
