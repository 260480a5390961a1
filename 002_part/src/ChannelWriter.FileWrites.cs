/*
 * Forwards text writes to the Channels.Items entry chosen by index, through five overloads that
 * pass zero to four extra arguments along unchanged. Each overload first calls EnsureOpen, then
 * checks ChannelState.IsReady before writing.
 */
using System;
using System.Text;

internal partial class ChannelWriter : IDisposable, IStreamSink
{
	public void Write(string value, int channelIndex)
	{
		EnsureOpen();
		if (!ChannelState.IsReady)
		{
			// Each overload throws a plain Exception with its own StringTable2 message, so nothing
			// reaches the channel when not ready.
			throw new Exception(StringTable2.Get("", 60579));
		}
		Channels.Items[channelIndex].Write(value);
	}

	public void Write(string value, int channelIndex, string first)
	{
		EnsureOpen();
		if (!ChannelState.IsReady)
		{
			throw new Exception(StringTable2.Get("", 62716));
		}
		Channels.Items[channelIndex].Write(value, first);
	}

	public void Write(string value, int channelIndex, string first, string second)
	{
		EnsureOpen();
		if (!ChannelState.IsReady)
		{
			throw new Exception(StringTable2.Get("", 61858));
		}
		Channels.Items[channelIndex].Write(value, first, second);
	}

	public void Write(string value, int channelIndex, string first, string second, Encoding encoding)
	{
		EnsureOpen();
		if (!ChannelState.IsReady)
		{
			throw new Exception(StringTable2.Get("", 62354));
		}
		Channels.Items[channelIndex].Write(value, first, second, encoding);
	}

	public void Write(string value, int channelIndex, string first, string second, Encoding encoding, bool flag)
	{
		EnsureOpen();
		if (!ChannelState.IsReady)
		{
			throw new Exception(StringTable2.Get("", 59013));
		}
		// The index is used as given; its range is left to the Items indexer.
		Channels.Items[channelIndex].Write(value, first, second, encoding, flag);
	}
}
