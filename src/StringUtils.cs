/*
 * Null or zero-length check for strings; text made only of whitespace counts as not empty.
 */
using System;

internal class StringUtils
{
	public static bool isEmpty (String text)
	{
		return text == null || text.Length == 0;
	}
}
