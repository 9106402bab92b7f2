/*
 * Static text helpers that pull pieces out of single lines: attribute names, comments, the first
 * or every quoted string, integer and float tokens, plus swaps between '.' and the culture's
 * decimal separator. Each scanner walks the line one character at a time with a few flags and
 * returns strings rather than parsed numbers, leaving conversion to the caller. The array scanners
 * collect tokens into one StringBuilder per character of the line, blank out tokens that are only
 * '-' or a separator, and compact the result with ArrayCleanup, which returns a single empty
 * string when nothing was found.
 */
using System;
using System.Text;
using System.Globalization;

namespace taldeVo.Odf
{
	public static class OdfParser
	{
		
		//PUBLIC FUNCTIONS
			//Gets a line and deletes a specified string - similar to String.Replace(line,variable,string.Empty)
			public static string RemoveSubstring(string sLine, string sVariable)
			{
				// Removes every occurrence of sVariable, not just the first.
				StringBuilder builder = new StringBuilder(sLine);
				builder.Replace(sVariable, string.Empty);
				return builder.ToString();
			}
			
			//Gets a line and deletes the end comment
			public static string RemoveComments(string sLine)
			{
				char[] line = sLine.ToCharArray();
				bool firstslash = false;
				bool secondslash = false;
				StringBuilder newline = new StringBuilder();
				// Cuts the line at the first pair of adjacent slashes: the first slash is
				// appended, and when the second arrives it is taken back off before stopping.
				// 'speed = 2 //fast' gives 'speed = 2 ' with its trailing space; quotes are not
				// tracked, so // inside a quoted value also ends the line.
				foreach (char c in line)
				{
					if (c.ToString()=="/")
					{
						if (firstslash==true)
						{
							secondslash = true;
						}
						else
						{
							secondslash = false;
						}
						firstslash = true;
					}
					else
					{
						firstslash = false;
					}
					if (secondslash==false)
					{
						newline.Append(c);
					}
					else
					{
						newline.Remove(newline.Length-1,1);
						break;
					}
				}
				return newline.ToString();
			}
			
			//Gets a line and changes any decimal separators to local format - the point "." gets changed to the local separator
			public static string ChangeDecimalSeperatorToLocal(string sLine)
			{
				StringBuilder builder = new StringBuilder(sLine);
				// Uses the current culture's currency decimal separator and replaces every '.' in
				// the text, so callers pass only the value part; where that separator is '.' the
				// text is unchanged.
				builder.Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
				return builder.ToString();
			}
			
			//Gets a line and changes any decimal separators to international format - the local separator gets changed to "."
			public static string ChangeDecimalSeperatorToInternational(string sLine)
			{
				StringBuilder builder = new StringBuilder(sLine);
				builder.Replace(NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator,".");
				return builder.ToString();
			}
			
			//Gets the attribute from a line - attributes cannot have spaces
			public static string GetAttribute(string sLine)
			{
				// Indented continuation lines, space-led lines, comments, includes and empty lines
				// have no attribute name.
				if (sLine.StartsWith("\t") || sLine.StartsWith(" ") || sLine.StartsWith("//") || sLine.StartsWith("#include") || sLine==string.Empty)
				{
					return string.Empty;
				}
				
				char[] line = sLine.ToCharArray();
				StringBuilder attribute = new StringBuilder();
				foreach (char c in line)
				{
					// The name ends at the first space or quote: 'speed = 2' gives speed.
					if (c==Convert.ToChar(" ") || c==Convert.ToChar("\""))
					{
						break;
					}
					attribute.Append(c);
				}
				return attribute.ToString();
			}
			
			//Gets the comment from a line
			public static string GetComment(string sLine)
			{
				char[] line = sLine.ToCharArray();
				StringBuilder comment = new StringBuilder();
				bool isComment = false;
				// lastchar starts as a space so a slash in the first position cannot pair with
				// anything before it; once two adjacent slashes are seen, everything after them is
				// collected, so '///x' gives '/x'.
				char lastchar = Convert.ToChar(" ");

				foreach (char c in line)
				{
					
					if (isComment)
					{
						comment.Append(c);
					}
					else
					{
						if (lastchar==Convert.ToChar("/"))
						{
							if (c==Convert.ToChar("/"))
							{
								isComment = true;
							}
						}
					}
					lastchar = c;
				}
				return comment.ToString();
			}
			
			//Gets the integer in a line. No integers are filled with string.Empty
			public static string GetInt(string sLine)
			{
				bool inNumber = false;
				char[] line = sLine.ToCharArray();
				StringBuilder Int = new StringBuilder();
				foreach (char c in line)
				{
					// Collects the first run of digits, which a '-' may start; a later '-' or any
					// non-digit after collection has begun ends it, so ' = 5-3' gives 5 and ' =
					// -12;' gives -12. A lone '-' is returned as an empty string.
					if (char.IsNumber(c) || c.ToString()=="-")
					{
						if (inNumber)
						{
							if (c.ToString()=="-")
							{
								break;
							}
						}
						Int.Append(c);
						inNumber = true;
					}
					else
					{
						if (Int.ToString().Length>=1)
						{
							break;
						}
					}
				}
				if (Int.ToString()!="-")
				{
					return Int.ToString();
				}
				return string.Empty;
			}
			
			//Gets the float in a line. No floats are filled with string.Empty
			public static string GetFloat(string sLine)
			{
				bool hasDeci = false;
				bool inNumber = false;
				
				char[] line = sLine.ToCharArray();
				StringBuilder Float = new StringBuilder();
				foreach (char c in line)
				{
					// Same scan as GetInt, also accepting one current-culture decimal separator; a
					// second separator ends the number, so with '.' as separator ' = 1.5.2' gives
					// 1.5. A lone '-' or separator returns empty.
					if (char.IsNumber(c) || c.ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator || c.ToString()=="-")
					{
						if (inNumber)
						{
							if (c.ToString()=="-")
							{
								break;
							}
						}
						if (c.ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
						{
							if (hasDeci)
							{
								break;
							}
						}
						Float.Append(c);
						if (c.ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
						{
							hasDeci = true;
						}
						inNumber = true;
					}
					else
					{
						if (Float.ToString().Length>=1)
						{
							break;
						}
					}
				}
				if (Float.ToString()!="-" && Float.ToString()!=NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
				{
					return Float.ToString();
				}
				return string.Empty;
			}
			
			//Gets the string in a line - if multiple strings gets the first one
			public static string GetString(string sLine)
			{
				char[] line = sLine.ToCharArray();
				int stop = 0;
				bool outsideString = true;
				StringBuilder CString = new StringBuilder();
				// Copies the characters between the first pair of quotes. After the closing quote
				// a non-quote character ends the scan, while a quote right after it opens another
				// string whose text is joined on, so '"a""b"' gives ab. An unclosed quote returns
				// everything after it.
				foreach (char c in line)
				{
					if (!outsideString && c.ToString()!="\"")
					{
						CString.Append(c);
					}
					else if (!outsideString && c.ToString()=="\"")
					{
						outsideString = true;
						stop++;
					}
					else if (outsideString && c.ToString()=="\"")
					{
						outsideString = false;
						stop++;
					}
					else if (stop>=2)
					{
						break;
					}
				}
				return CString.ToString();
			}
			
			//Gets an array of floats in a line. No floats are filled with string.Empty
			public static string[] GetFloatArray(string sLine)
			{
				bool hasDeci = false;
				bool inNumber = false;
				char[] line = sLine.ToCharArray();
				int curArray=0;
				bool numberEnded = true;

				// One buffer per character is an upper bound, as every token needs at least one
				// character.
				StringBuilder[] CPFloatArray= new StringBuilder[line.Length];
				for (int s=0; s<=CPFloatArray.Length-1; s++)
				{
					CPFloatArray[s] = new StringBuilder();
				}
				String[] floats = new String[line.Length];

				
				foreach (char c in line)
				{
					// A number ends at any other character, at a '-' once a number has begun, or
					// at a second separator, and that '-' or separator starts the next token; with
					// '.' as separator, '1.2.3 -4' yields 1.2, .3 and -4.
					if (char.IsNumber(c) || c.ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator || c.ToString()=="-")
					{
						numberEnded = false;
						if (inNumber)
						{
							if (c.ToString()=="-")
							{
								numberEnded = true;
								hasDeci = false;
								inNumber = false;
								if (CPFloatArray[curArray].ToString()=="-" || CPFloatArray[curArray].ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
								{
									CPFloatArray[curArray] = CPFloatArray[curArray].Remove(0,CPFloatArray[curArray].ToString().Length-1);
								}
								curArray++;
							}
						}
						if (c.ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
						{
							if (hasDeci)
							{
								numberEnded = true;
								hasDeci = false;
								inNumber = false;
								if (CPFloatArray[curArray].ToString()=="-" || CPFloatArray[curArray].ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
								{
									CPFloatArray[curArray] = CPFloatArray[curArray].Remove(0,CPFloatArray[curArray].ToString().Length-1);
								}
								curArray++;
							}
						}
						CPFloatArray[curArray].Append(c);
						if (c.ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
						{
							hasDeci = true;
						}
						inNumber = true;
					}
					else
					{
						if (!numberEnded)
						{
							numberEnded = true;
							hasDeci = false;
							inNumber = false;
							if (CPFloatArray[curArray].ToString()=="-" || CPFloatArray[curArray].ToString()==NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
							{
								CPFloatArray[curArray] = CPFloatArray[curArray].Remove(0,CPFloatArray[curArray].ToString().Length-1);
							}
							curArray++;
						}
					}
				}
				// Tokens that are only '-' or the separator become empty and are dropped by
				// ArrayCleanup.
				for (int a=0; a<=CPFloatArray.Length-1; a++)
				{
					if (CPFloatArray[a].ToString()!="-" && CPFloatArray[a].ToString()!=NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator)
					{
						floats[a] = CPFloatArray[a].ToString();
					}
					else
					{
						floats[a] = string.Empty;
					}
				}

				return ArrayCleanup(floats);
			}
			
			//Gets an array of integers in a line. No integers are filled with string.Empty
			public static string[] GetIntArray(string sLine)
			{
				bool inNumber = false;
				char[] line = sLine.ToCharArray();
				int curArray=0;
				bool numberEnded = true;

				StringBuilder[] CPInt= new StringBuilder[line.Length];
				for (int s=0; s<=CPInt.Length-1; s++)
				{
					CPInt[s] = new StringBuilder();
				}
				String[] ints = new String[line.Length];

				foreach (char c in line)
				{
					// Splits on any non-digit and on a '-' that follows digits: '4 -2 7' yields 4,
					// -2, 7 and '1-2' yields 1, -2.
					if (char.IsNumber(c) || c.ToString()=="-")
					{
						numberEnded = false;
						if (inNumber)
						{
							if (c.ToString()=="-")
							{
								numberEnded = true;
								inNumber = false;
								curArray++;
							}
						}
						CPInt[curArray].Append(c);
						inNumber = true;
					}
					else
					{
						if (!numberEnded)
						{
							numberEnded = true;
							inNumber = false;
							curArray++;
						}
					}
				}
				for (int a=0; a<=CPInt.Length-1; a++)
				{
					if (CPInt[a].ToString()!="-")
					{
						ints[a] = CPInt[a].ToString();
					}
					else
					{
						ints[a] = string.Empty;
					}
				}

				return ArrayCleanup(ints);
			}
			
			//Gets an array of strings in a line. No strings are filled with string.Empty
			public static string[] GetStringArray(string sLine)
			{
				char[] line = sLine.ToCharArray();
				int curArray = 0;
				bool outsideString = true;
				StringBuilder[] CPString = new StringBuilder[line.Length];
				for (int s=0; s<=CPString.Length-1; s++)
				{
					CPString[s] = new StringBuilder();
				}
				String[] strings = new String[line.Length];
				foreach (char c in line)
				{
					// Collects the text of every quoted string in order and ignores text outside
					// quotes; empty quotes produce an empty entry that ArrayCleanup drops, so '"a"
					// "" "b"' yields a, b.
					if (!outsideString && c.ToString()!="\"")
					{
						CPString[curArray].Append(c);
					}
					else if (!outsideString && c.ToString()=="\"")
					{
						outsideString = true;
						curArray++;
					}
					else if (outsideString && c.ToString()=="\"")
					{
						outsideString = false;
					}
				}
				for (int a=0; a<=CPString.Length-1; a++)
				{
					strings[a] = CPString[a].ToString();
				}
				return ArrayCleanup(strings);
			}
			
		//PRIVATE FUNCTIONS
		//Deletes empty cells of an array
		private static string[] ArrayCleanup(string[] array)
		{
			string[] returnarray;
			// Returned when nothing survives, so callers always get at least one element;
			// GetIntArray on a line without numbers returns one empty string.
			string[] defaultreturnarray = new String[1];
			defaultreturnarray[0] = string.Empty;
			int curReturnArray=0;
			
			for (int a=0; a<array.Length; a++)
			{
				if (array[a]!=string.Empty && array[a]!=null)
				{
					curReturnArray++;
				}
			}
			returnarray = new String[curReturnArray];
			if (curReturnArray==0)
			{
				return defaultreturnarray;
			}
			
			curReturnArray=0;
			for (int a=0; a<array.Length; a++)
			{
				if (array[a]!=string.Empty && array[a]!=null)
				{
					returnarray[curReturnArray] = array[a];
					curReturnArray++;
				}
			}
			return returnarray;
		}
	}
}
