/// <summary>
/// Chat word filter. No list of words is named anywhere in the project, so the text passes as it
/// is; the caller needs a string back, never null.
/// </summary>
public static class WordFilter
{
	public static string FilterString(string text)
	{
		return text ?? string.Empty;
	}
}
