/*
 * Holds one immutable text-replacement rule for ApplyReplacements: Pattern is a regular expression
 * when UseRegex is true and a literal string otherwise, and Options apply only in the regex case.
 */
using System.Text.RegularExpressions;

internal class ReplacementRule
{
	private readonly string pattern;

	private readonly string replacement;

	private readonly bool useRegex;

	private readonly RegexOptions options;

	internal string Pattern
	{
		get
		{
			return this.pattern;
		}
	}

	internal string Replacement
	{
		get
		{
			return this.replacement;
		}
	}

	internal bool UseRegex
	{
		get
		{
			return this.useRegex;
		}
	}

	internal RegexOptions Options
	{
		get
		{
			return this.options;
		}
	}

	internal ReplacementRule(string pattern, string replacement, bool useRegex, RegexOptions options)
	{
		this.pattern = pattern;
		this.replacement = replacement;
		this.useRegex = useRegex;
		this.options = options;
	}
}
