// Stand-in for NGUI (asset-store plug-in): NGUIText, called members only.

/// <summary>
/// NGUI's inline markup: [RRGGBB] and [RRGGBBAA] colours, [AA] alpha, [-] (previous colour),
/// [b] [i] [u] [s] [c] [sub] [sup] and their closing tags, [url=...] and [/url].
/// </summary>
public static class NGUIText
{
	static readonly string[] mTags =
	{
		"[-]", "[b]", "[i]", "[u]", "[s]", "[c]",
		"[/b]", "[/i]", "[/u]", "[/s]", "[/c]",
		"[sub]", "[sup]", "[/sub]", "[/sup]", "[/url]",
	};

	/// <summary>
	/// If a markup symbol starts at index, moves index past it and returns true; otherwise leaves
	/// index as it is and returns false.
	/// </summary>
	public static bool ParseSymbol(string text, ref int index)
	{
		int length = MatchSymbol(text, index);
		if (length <= 0) return false;
		index += length;
		return true;
	}

	/// <summary>The text with every markup symbol taken out.</summary>
	public static string StripSymbols(string text)
	{
		if (text == null) return null;
		System.Text.StringBuilder sb = null;
		int copied = 0;
		for (int i = 0; i < text.Length; )
		{
			int length = (text[i] == '[') ? MatchSymbol(text, i) : 0;
			if (length > 0)
			{
				if (sb == null) sb = new System.Text.StringBuilder(text.Length);
				sb.Append(text, copied, i - copied);
				i += length;
				copied = i;
			}
			else
			{
				++i;
			}
		}
		if (sb == null) return text;
		sb.Append(text, copied, text.Length - copied);
		return sb.ToString();
	}

	/// <summary>Length of the symbol starting at index, 0 when there is none.</summary>
	static int MatchSymbol(string text, int index)
	{
		if (text == null || index < 0 || index + 2 >= text.Length || text[index] != '[') return 0;

		for (int i = 0; i < mTags.Length; ++i)
		{
			string tag = mTags[i];
			if (string.CompareOrdinal(text, index, tag, 0, tag.Length) == 0) return tag.Length;
		}

		// [url=...]
		if (string.CompareOrdinal(text, index, "[url=", 0, 5) == 0)
		{
			int close = text.IndexOf(']', index + 5);
			return close < 0 ? 0 : close - index + 1;
		}

		// [AA], [RRGGBB] and [RRGGBBAA]
		int[] hexLengths = { 2, 6, 8 };
		for (int h = 0; h < hexLengths.Length; ++h)
		{
			int n = hexLengths[h];
			int end = index + 1 + n;
			if (end >= text.Length || text[end] != ']') continue;
			bool isHex = true;
			for (int c = index + 1; c < end; ++c)
			{
				if (!IsHex(text[c]))
				{
					isHex = false;
					break;
				}
			}
			if (isHex) return n + 2;
		}
		return 0;
	}

	static bool IsHex(char ch)
	{
		return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
	}
}
