/*
 * Holds a text file of attribute lines in memory as a string array plus a count of the lines in
 * use, and lets callers read, set, insert, comment out and remove lines, attributes and #include
 * lines before Save writes the result back. Edits shift entries through InsertLine, RemoveLine and
 * AppendLine. Load allocates twice the line count, and MakeRoomForLine grows the array before each
 * append or insert, so slots past the count stay available as spare. Attribute lookups match a
 * line whose upper-cased text begins with the upper-cased name plus a space, so names compare
 * case-insensitively. Value text is built and parsed by the static OdfParser helpers, which also
 * convert between the current culture's decimal separator and '.'.
 */
using System;
using System.IO;

namespace taldeVo.Odf
{
	//Class that basically does everything with ODFs
	public class OdfDocument
	{
		//Arrays that hold the lines of the ODF
		string[] lines;
		
		//Amount of lines in the ODF
		int reallines;
		
		//CONSTRUCTORS START
			public OdfDocument(string path)
			{
				// The constructor is the only place the file is read; the document then lives in
				// memory until Save writes it out.
				Load(path);
		}
		//CONSTRUCTORS END
		
		//PRIVATE FUNCTIONS
			private void Load(string path)
			{
				//Loads a WotR ODF from path
				StreamReader streamReader = new StreamReader(path);
				// The file is read twice: this first pass only counts lines so the array can be
				// sized before the second pass fills it.
				int lineamount=0;
				while (!streamReader.EndOfStream)
				{
					streamReader.ReadLine();
					lineamount++;
				}
				streamReader.Close();
				reallines = lineamount;
				
				// Twice the count leaves spare slots, so the first inserts and appends need no
				// resize; e.g. a 10-line file gets 20 slots with reallines 10.
				lines = new string[lineamount*2]; //InsertLine Workaround
				// Spare slots hold empty strings rather than null, so code that reads one slot
				// past the last line, such as RemoveLine's shift or the tab check in
				// GetAttributeArray, gets an empty string.
				for (int s=0; s<lines.Length; s++)
				{
					lines[s] = string.Empty;
				}
				
				lineamount=0;
				streamReader = new StreamReader(path);
				while (!streamReader.EndOfStream)
				{
					lines[lineamount] = streamReader.ReadLine();
					lineamount++;
				}
				streamReader.Close();
			}
			
			//Makes room for one more line and keeps an empty line after the last one
			private void MakeRoomForLine()
			{
				// Grows only when fewer than two slots would remain free; e.g. reallines 19 in 20
				// slots gives 21 > 20, so the array becomes 42 slots. This keeps index reallines
				// writable for the caller and leaves one more slot that RemoveLine reads when
				// shifting.
				if (reallines+2>lines.Length)
				{
					int oldlength = lines.Length;
					Array.Resize(ref lines, (reallines+2)*2);
					// New slots get empty strings, matching what Load puts in unused slots.
					Array.Fill(lines, string.Empty, oldlength, lines.Length-oldlength);
				}
			}
			
		//PUBLIC FUNCTIONS
			//Saves the ODF to disk
			public void Save(string path)
			{
				//Saves the ODF to path
				StreamWriter streamWriter = new StreamWriter(path);
				// Only the first reallines entries are written; spare slots past the count are
				// never saved.
				for (int a=0; a<reallines; a++)
				{
					streamWriter.WriteLine(lines[a]);
				}
				streamWriter.Flush();
				streamWriter.Close();
			}
			
			//Set a single attribute
			public void SetAttribute(string attribute, string attributevalue, OdfAttributeType attributetype)
			{
				string newattribute = string.Empty;
				bool nolinefound;
				// Formats the line as name, ' = ' and the value: Float and FloatF swap the
				// culture's decimal separator for '.', FloatF adds a trailing f, String wraps the
				// value in quotes and Boolean ends with a semicolon; e.g. ("scale", "1,5", FloatF)
				// under a culture using ',' gives scale = 1.5f.
				switch (attributetype)
				{
					case OdfAttributeType.Float:
						newattribute = (attribute+" = "+OdfParser.ChangeDecimalSeperatorToInternational(attributevalue));
						break;
					case OdfAttributeType.FloatF:
						newattribute = (attribute+" = "+OdfParser.ChangeDecimalSeperatorToInternational(attributevalue)+"f");
						break;
					case OdfAttributeType.Int:
						newattribute = (attribute+" = "+attributevalue);
						break;
					case OdfAttributeType.String:
						newattribute = (attribute+" = \""+attributevalue+"\"");
						break;
					case OdfAttributeType.Boolean:
						newattribute = (attribute+" = "+attributevalue+";");
						break;
				}
				
				nolinefound = true;
				
				for (int a=0; a<reallines; a++)
				{
					// There is no break, so every line starting with the name plus a space is
					// overwritten with the same text; the whole line is replaced, so an
					// end-of-line comment on it is dropped.
					if (lines[a].ToUpper().StartsWith(attribute.ToUpper()+" "))
					{
						lines[a] = newattribute;
						nolinefound = false;
					}
				}
				
				// The attribute was not present anywhere, so the new line goes after the last
				// line.
				if (nolinefound)
				{
					MakeRoomForLine();
					lines[reallines] = newattribute;
					reallines++;
				}
			}
			
			//Set a complete attribute array
			public void SetAttributeArray(string attribute, string[] attributevalues, OdfAttributeArrayType attributetype)
			{
				string newattribute = string.Empty;
				bool nolinefound;
				// Int and Float share one case, so Int values also pass through the separator
				// swap. FloatF joins with 'f ' and adds a final f, so ["1","2"] becomes 1f 2f;
				// String quotes each value, giving "a" "b". StringMultiLine sets no text here; its
				// lines are built below.
				switch (attributetype)
				{
					case OdfAttributeArrayType.Int:
					case OdfAttributeArrayType.Float:
						newattribute = (attribute+" = "+OdfParser.ChangeDecimalSeperatorToInternational(string.Join(" ",attributevalues)));
						break;
					case OdfAttributeArrayType.FloatF:
						newattribute = (attribute+" = "+OdfParser.ChangeDecimalSeperatorToInternational(string.Join("f ",attributevalues))+"f");
						break;
					case OdfAttributeArrayType.String:
						newattribute = (attribute+" = \""+string.Join("\" \"",attributevalues)+"\"");
						break;
				}
				
				nolinefound = true;
				
				for (int a=0; a<reallines; a++)
				{
					if (lines[a].ToUpper().StartsWith(attribute.ToUpper()+" "))
					{
						// Single-line types replace only the first match and stop.
						if (attributetype!=OdfAttributeArrayType.StringMultiLine)
						{
							lines[a] = newattribute;
							nolinefound = false;
							break;
						}
						else
						{
							nolinefound = false;
							// The multi-line case first deletes every occurrence of the attribute
							// together with its tab-indented continuation lines, then rebuilds it
							// at index a; lines above a are untouched because a was the first
							// match.
							RemoveAttribute(attribute, false);
							InsertLine(a, (attribute+" = "));

							string curstring = "\t";
							int subcount = 0;
							int fifth = 0;
							// fifth counts values on the current line; when the fifth value
							// arrives the four collected ones are inserted and a new tab-prefixed
							// line starts. With six values, line a holds 'name = ', line a+1 the
							// first four quoted values and line a+2 the last two, each value
							// followed by a space.
							for (int g=0; g<attributevalues.Length; g++)
							{
								fifth++;
								if (fifth==5)
								{
									fifth = 1;
									subcount++;
									InsertLine(a+subcount, curstring);
									curstring = "\t";
								}
								curstring += ("\""+attributevalues[g]+"\" ");
							}
							// Writes the last, possibly partial, group; with no values this is a
							// line containing only a tab.
							InsertLine(a+subcount+1, curstring);
							break;
						}
					}
				}
				
				if (nolinefound)
				{
					if (attributetype!=OdfAttributeArrayType.StringMultiLine)
					{
						MakeRoomForLine();
						lines[reallines] = newattribute;
						reallines++;
					}
					else
					{
						// When the attribute is absent, the same layout is appended at the end,
						// using g%4 to start a new line before values 4, 8 and so on.
						AppendLine((attribute+" = "));
						string curstring = "\t";
						for (int g=0; g<attributevalues.Length; g++)
						{
							if ((g%4)==0 && g>0)
							{
								AppendLine(curstring);
								curstring = "\t";
							}
							curstring += ("\""+attributevalues[g]+"\" ");
						}
						AppendLine(curstring);
					}
				}
			}
			
			//Set a single attribute with a comment after it
			public void SetAttribute(string attribute, string attributevalue, OdfAttributeType attributetype, string comment)
			{
				string newattribute = string.Empty;
				bool nolinefound;
				switch (attributetype)
				{
					case OdfAttributeType.Float:
						newattribute = (attribute+" = "+OdfParser.ChangeDecimalSeperatorToInternational(attributevalue));
						break;
					case OdfAttributeType.FloatF:
						newattribute = (attribute+" = "+OdfParser.ChangeDecimalSeperatorToInternational(attributevalue)+"f");
						break;
					case OdfAttributeType.Int:
						newattribute = (attribute+" = "+attributevalue);
						break;
					case OdfAttributeType.String:
						newattribute = (attribute+" = \""+attributevalue+"\"");
						break;
					case OdfAttributeType.Boolean:
						newattribute = (attribute+" = "+attributevalue+";");
						break;
				}
				
				// Single-line forms carry the comment after the value on the same line, separated
				// by ' //'.
				newattribute += (" //"+comment);
				
				nolinefound = true;
				
				for (int a=0; a<reallines; a++)
				{
					if (lines[a].ToUpper().StartsWith(attribute.ToUpper()+" "))
					{
						lines[a] = newattribute;
						nolinefound = false;
					}
				}
				
				if (nolinefound)
				{
					MakeRoomForLine();
					lines[reallines] = newattribute;
					reallines++;
				}
			}
			
			//Set an attribute array with a comment after it
			public void SetAttributeArray(string attribute, string[] attributevalues, OdfAttributeArrayType attributetype, string comment)
			{
				string newattribute = string.Empty;
				bool nolinefound;
				switch (attributetype)
				{
					case OdfAttributeArrayType.Int:
					case OdfAttributeArrayType.Float:
						newattribute = (attribute+" = "+OdfParser.ChangeDecimalSeperatorToInternational(string.Join(" ",attributevalues)));
						break;
					case OdfAttributeArrayType.FloatF:
						newattribute = (attribute+" = "+OdfParser.ChangeDecimalSeperatorToInternational(string.Join("f ",attributevalues))+"f");
						break;
					case OdfAttributeArrayType.String:
						newattribute = (attribute+" = \""+string.Join("\" \"",attributevalues)+"\"");
						break;
				}
				
				// This text is used only by the single-line types; StringMultiLine puts the
				// comment on its own line after the values.
				newattribute += (" //"+comment);
				
				nolinefound = true;
				
				for (int a=0; a<reallines; a++)
				{
					if (lines[a].ToUpper().StartsWith(attribute.ToUpper()+" "))
					{
						if (attributetype!=OdfAttributeArrayType.StringMultiLine)
						{
							lines[a] = newattribute;
							nolinefound = false;
							break;
						}
						else
						{
							nolinefound = false;
							RemoveAttribute(attribute, false);
							InsertLine(a, (attribute+" = "));

							string curstring = "\t";
							int subcount = 0;
							int fifth = 0;
							for (int g=0; g<attributevalues.Length; g++)
							{
								fifth++;
								if (fifth==5)
								{
									fifth = 1;
									subcount++;
									InsertLine(a+subcount, curstring);
									curstring = "\t";
								}
								curstring += ("\""+attributevalues[g]+"\" ");
							}
							InsertLine(a+subcount+1, curstring);
							InsertLine(a+subcount+2, "//"+comment);
							break;
						}
					}
				}
				
				if (nolinefound)
				{
					if (attributetype!=OdfAttributeArrayType.StringMultiLine)
					{
						MakeRoomForLine();
						lines[reallines] = newattribute;
						reallines++;
					}
					else
					{
						AppendLine((attribute+" = "));
						string curstring = "\t";
						for (int g=0; g<attributevalues.Length; g++)
						{
							if ((g%4)==0 && g>0)
							{
								AppendLine(curstring);
								curstring = "\t";
							}
							curstring += ("\""+attributevalues[g]+"\" ");
						}
						AppendLine(curstring);
						AppendLine("//"+comment);
					}
				}
			}
			
			//Set the includes - Not like OdfDocument.AppendInclude(), this one overrides all previeous includes
			public void SetIncludes(string[] includes)
			{
				RemoveIncludes();
				for (int i=includes.Length-1; i>=0; i--)
				{
					InsertLine(0, ("#include \""+includes[i]+"\""));
				}
			}
			
			//Appends a comment at the end of the ODF
			public void AppendComment(string comment)
			{
				MakeRoomForLine();
				// The comment sits alone on a new last line, prefixed with //.
				lines[reallines] = "//"+comment;
				reallines++;
			}
			
			//Appends a comment at the end of an attribute's first line
			public void AppendCommentToAttribute(string attribute, string comment)
			{
				// Only the first occurrence gets the comment; a missing attribute is ignored.
				int a = IndexOfAttribute(attribute);
				if (a!=-1)
				{
					AppendCommentToLine(a, comment);
				}
			}
			
			//Appends a comment at the end of a line
			public void AppendCommentToLine(int index, string comment)
			{
				// Indexes at or past the line count are ignored.
				if (index<reallines)
				{
					lines[index] += (" //"+comment);
				}
			}
			
			//Appends a line at the end of the ODF
			public void AppendLine(string line)
			{
				MakeRoomForLine();
				lines[reallines] = line;
				reallines++;
			}

			//Adds an include at the top of the ODF
			public void AppendInclude(string include)
			{
				InsertLine(0, ("#include \""+include+"\""));
			}

			//Get a line
			public string GetLine(int index)
			{
				if (index<reallines)
				{
					return lines[index];
				}
				return string.Empty;
			}

			//Get all includes
			public string[] GetIncludes()
			{
				// Sized to the line count as an upper bound, then compacted; an include with empty
				// quotes yields an empty string and is dropped by ArrayCleanup.
				string[] includes = new string[reallines];
				int curinclude = 0;
				for (int a=0; a<reallines; a++)
				{
					// Commented-out includes are skipped because RemoveComments turns a line
					// starting with // into an empty string; the #include keyword itself matches
					// in any case.
					if (OdfParser.RemoveComments(lines[a].ToUpper()).StartsWith(("#INCLUDE ")))
					{
						includes[curinclude] = OdfParser.GetString(OdfParser.RemoveComments(lines[a]));
						curinclude++;
					}
				}
				return ArrayCleanup(includes);
			}
			
			//Get attribute - with type
			public string GetAttribute(string attribute, OdfAttributeType attributetype)
			{
				string sAttribute = string.Empty;
				
				for (int a=0; a<reallines; a++)
				{
					// Only the first matching line is read, because of the break after the switch.
					if (OdfParser.RemoveComments(lines[a].ToUpper()).StartsWith((attribute.ToUpper()+" ")))
					{
						switch (attributetype)
						{
							case OdfAttributeType.Float:
								// The name is cut off before parsing so digits in it are not read
								// as the value; e.g. 'scale2 = 1.5' gives 1.5, not 2. The result
								// keeps the culture's separator, the reverse of what SetAttribute
								// writes.
								sAttribute = OdfParser.GetFloat(OdfParser.ChangeDecimalSeperatorToLocal(OdfParser.RemoveComments(lines[a]).Substring(attribute.Length)));
								break;
							case OdfAttributeType.FloatF:
								sAttribute = (OdfParser.GetFloat(OdfParser.ChangeDecimalSeperatorToLocal(OdfParser.RemoveComments(lines[a]).Substring(attribute.Length)))+"f");
								break;
							case OdfAttributeType.Int:
								sAttribute = OdfParser.GetInt(OdfParser.RemoveComments(lines[a]).Substring(attribute.Length));
								break;
							case OdfAttributeType.String:
								sAttribute = OdfParser.GetString(OdfParser.RemoveComments(lines[a]));
								break;
							case OdfAttributeType.Boolean:
								// Boolean is read as the first integer after the name, so only
								// numeric values come back; text such as true yields an empty
								// string.
								sAttribute = OdfParser.GetInt(OdfParser.RemoveComments(lines[a]).Substring(attribute.Length));
								break;
						}
						break;
					}
				}

				// Empty when the attribute is missing or has no value of the requested kind.
				return sAttribute;
			}
			
			//Get attribute array - with type
			public string[] GetAttributeArray(string attribute, OdfAttributeArrayType attributetype)
			{
				string[] attributevalues = new string[0];
				int a = IndexOfAttribute(attribute);
				if (a==-1)
				{
					// A missing attribute returns a zero-length array, while a present attribute
					// with no parsable values gets the parser's one-element array holding an empty
					// string.
					return attributevalues;
				}
				
				switch (attributetype)
				{
					case OdfAttributeArrayType.Float:
						attributevalues = OdfParser.GetFloatArray(OdfParser.ChangeDecimalSeperatorToLocal(OdfParser.RemoveComments(lines[a]).Substring(attribute.Length)));
						break;
					case OdfAttributeArrayType.FloatF:
						attributevalues = OdfParser.GetFloatArray(OdfParser.ChangeDecimalSeperatorToLocal(OdfParser.RemoveComments(lines[a]).Substring(attribute.Length)));
						// Parsed values get an f appended again, since GetFloatArray returns only
						// digits, sign and separator.
						for (int g=0; g<attributevalues.Length; g++)
						{
							attributevalues[g] += "f";
						}
						break;
					case OdfAttributeArrayType.Int:
						attributevalues = OdfParser.GetIntArray(OdfParser.RemoveComments(lines[a]).Substring(attribute.Length));
						break;
					case OdfAttributeArrayType.String:
						attributevalues = OdfParser.GetStringArray(OdfParser.RemoveComments(lines[a]));
						break;
					case OdfAttributeArrayType.StringMultiLine:
						string multiline = OdfParser.RemoveComments(lines[a]);
						// Joins the first line with up to 31 following lines that begin with a
						// tab, stopping at the first one that does not; comments are stripped from
						// each, then GetStringArray takes every quoted value across the joined
						// text.
						for (int s=1; s<32; s++)
						{
							if (!lines[a+s].StartsWith("\t"))
							{
								break;
							}
							multiline += OdfParser.RemoveComments(lines[a+s]);
						}
						attributevalues = OdfParser.GetStringArray(multiline);
						break;
				}
				return attributevalues;
			}
			
			//Gets an attribute list
			public string[] GetAttributeList()
			{
				string[] attributes = new string[reallines];
				int curattribute = 0;
				for (int a=0; a<reallines; a++)
				{
					// GetAttribute returns an empty name for blank, indented, space-led, comment
					// and #include lines, so only attribute lines are listed; a duplicated
					// attribute is listed once per line.
					if (OdfParser.GetAttribute(OdfParser.RemoveComments(lines[a]))!=string.Empty)
					{
						attributes[curattribute] = OdfParser.GetAttribute(OdfParser.RemoveComments(lines[a]));
						curattribute ++;
					}
				}
				return ArrayCleanup(attributes);
			}
			
			//Gets the comment of a line
			public string GetComment(int index)
			{
				if (index<reallines)
				{
					// Returns the text after the first //, or an empty string when the line has
					// none.
					return OdfParser.GetComment(lines[index]);
				}
				return string.Empty;
			}
			
			//Makes commented out lines available again
			public void UnCommentLine(int index)
			{
				if (index<reallines)
				{
					// The line becomes only the text after its first //: '//speed = 2' becomes
					// 'speed = 2', while a line without // becomes empty.
					lines[index] = OdfParser.GetComment(lines[index]);
				}
			}
			
			//Removes all includes
			public void RemoveIncludes()
			{
				int[] includestodelete = new int[reallines];
				int curinclude = 0;
				for (int a=0; a<reallines; a++)
				{
					if (OdfParser.RemoveComments(lines[a].ToUpper()).StartsWith(("#INCLUDE ")))
					{
						includestodelete[curinclude] = a;
						curinclude++;
					}
				}
				for (int a=0; a<curinclude ; a++)
				{
					RemoveLine(includestodelete[a]-a);
				}
			}
			
			//Removes only the specified include
			public void RemoveInclude(string include, bool commentoutonly)
			{
				for (int a=0; a<reallines; a++)
				{
					// Exact, case-sensitive match of the comment-stripped line against #include
					// "name"; only the first match is handled.
					if (OdfParser.RemoveComments(lines[a])==("#include \""+include+"\""))
					{
						if (!commentoutonly)
						{
							RemoveLine(a);
						}
						else
						{
							lines[a] = ("//"+lines[a]);
						}
						break;
					}
				}
			}
			
			//Removes only the specified attribute
			public void RemoveAttribute(string attribute, bool commentoutonly)
			{
				for (int a=0; a<reallines; a++)
				{
					if (OdfParser.RemoveComments(lines[a].ToUpper()).StartsWith(attribute.ToUpper()+" "))
					{
						
						if (!commentoutonly)
						{
							// Deletes the header line and then up to 32 tab-indented lines that
							// follow it; a-- makes the outer loop re-examine index a, which now
							// holds the next unchecked line.
							RemoveLine(a);
							for (int s=0; s<32; s++)
							{
								if (!lines[a].StartsWith("\t"))
								{
									break;
								}
								RemoveLine(a);
							}
							a--;
						}
						else
						{
							// Commenting out prefixes // to the header and to up to 31
							// continuation lines; the header then strips to an empty string, so
							// later scans no longer match it.
							lines[a] = ("//"+lines[a]);
							for (int s=1; s<32; s++)
							{
								if (!lines[a+s].StartsWith("\t"))
								{
									break;
								}
								lines[a+s] = ("//"+lines[a+s]);
							}
						}
					}
				}
			}
			
			//Removes a line
			public void RemoveLine(int index)
			{
				if (index>=reallines)
				{
					return;
				}
				// Shifts each later line down one slot; the last step copies lines[reallines], the
				// spare slot, into the old last position.
				for (int a=index; a<reallines; a++)
				{
					lines[a] = lines[a+1];
				}
				reallines--;
			}
			
			//Removes all comments
			public void RemoveAllComments()
			{
				// Walks backwards so removing a line does not shift lines still to be visited;
				// lines that are empty after stripping, including blank lines and whole-line
				// comments, are deleted, and the rest lose their trailing comment.
				for (int a=reallines-1; a>=0; a--)
				{
					if (OdfParser.RemoveComments(lines[a])!=string.Empty)
					{
						lines[a] = OdfParser.RemoveComments(lines[a]);
					}
					else
					{
						RemoveLine(a);
					}
				}
			}
			
			//Removes a comment at the end of a line
			public void RemoveComment(int index)
			{
				if (index<reallines)
				{
					lines[index] = OdfParser.RemoveComments(lines[index]);
				}
			}
			
			//Removes all empty lines
			public void RemoveEmptyLines()
			{
				int[] linestoremove = new int[reallines];
				int lino = 0;
				for (int a=0; a<reallines; a++)
				{
					// Only exact empty strings count; a line holding only a tab or spaces stays.
					if (lines[a]==string.Empty)
					{
						linestoremove[lino] = a;
						lino++;
					}
				}
				// Same shift correction as RemoveIncludes: the i-th collected index is reduced by
				// i.
				for (int a=0; a<lino ; a++)
				{
					RemoveLine(linestoremove[a]-a);
				}
			}
			
			//Replaces a line
			public void ReplaceLine(int index, string line)
			{
				if (index<reallines)
				{
					lines[index] = line;
				}
			}
			
			//Replaces a line if found
			public void ReplaceLine(string linebefore, string lineafter)
			{
				// Only the first exact match is replaced; no match leaves the document unchanged.
				int a = IndexOfLine(linebefore);
				if (a!=-1)
				{
					lines[a] = lineafter;
				}
			}
			
			//Returns the first index of an attribute if there are multiple
			public int IndexOfAttribute(string attribute)
			{
				int returnedint = -1; //returns -1 if line not found
				for (int a=0; a<reallines; a++)
				{
					// Comments are stripped first, so a commented-out line never matches, while a
					// line with a name and a trailing comment still does.
					if (OdfParser.RemoveComments(lines[a]).ToUpper().StartsWith(attribute.ToUpper()+" "))
					{
						returnedint = a;
						break;
					}
				}
				return returnedint;
			}

			//Returns the index of a line
			public int IndexOfLine(string line)
			{
				int returnedint = -1; //returns -1 if line not found
				for (int a=0; a<reallines; a++)
				{
					if (lines[a]==line)
					{
						returnedint = a;
						break;
					}
				}
				return returnedint;
			}
			
			//Returns the index of an inlcude
			public int IndexOfInclude(string include)
			{
				int returnedint = -1; //returns -1 if line not found
				for (int a=0; a<reallines; a++)
				{
					if (OdfParser.RemoveComments(lines[a])==("#include \""+include+"\""))
					{
						returnedint = a;
						break;
					}
				}
				return returnedint;
			}
			
			//Inserts a line at the specified position in the ODF
			public void InsertLine(int index, string line)
			{
				// index may equal reallines, which appends; larger indexes are ignored.
				if (index>reallines)
				{
					return;
				}
				// Room is made before shifting so lines[reallines] exists as the target of the
				// first copy; copying from the end downward keeps each line from being overwritten
				// before it moves.
				MakeRoomForLine();
				for (int a=reallines; a>index; a--)
				{
					lines[a] = lines[a-1];
				}
				lines[index] = line;
				reallines++;
			}
			
			//Inserts a comment at the specified position in the ODF
			public void InsertComment(int index, string comment)
			{
				InsertLine(index, ("//"+comment));
			}
			
			//Checks if an attribute is unique
			public bool IsUniqueAttribute(string attribute)
			{
				// Zero or one occurrence both count as unique.
				if (CountAttribute(attribute)>1)
				{
					return false;
				}
				return true;
			}
			
			//Makes an attribute unique
			public void MakeUniqueAttribute(string attribute, bool commentoutonly)
			{
				int attributeamt = CountAttribute(attribute);
				if (attributeamt<2)
				{
					return;
				}
				// Walks from the bottom and removes or comments out matches until one remains, so
				// the topmost occurrence is kept; continuation lines of the removed occurrences
				// stay in place.
				for (int a=reallines-1; a>=0; a--)
				{
					if (OdfParser.RemoveComments(lines[a].ToUpper()).StartsWith(attribute.ToUpper()+" "))
					{
						if (attributeamt<=1)
						{
							break;
						}
						
						if (!commentoutonly)
						{
							RemoveLine(a);
						}
						else
						{
							lines[a] = ("//"+lines[a]);
						}
						attributeamt--;
					}
				}
			}
			
			//Returns the total amount of lines in a file
			public int CountLines()
			{
				return reallines;
			}
			
			//Returns amount of includes
			public int CountIncludes()
			{
				int inclamt = 0;
				for (int a=0; a<reallines; a++)
				{
					if (OdfParser.RemoveComments(lines[a].ToUpper()).StartsWith(("#INCLUDE ")))
					{
						inclamt++;
					}
				}
				return inclamt;
			}
			
			//Returns amount of attributes
			public int CountAttributes()
			{
				// Counts attribute lines, so an attribute present twice counts twice.
				return GetAttributeList().Length;
			}
			
			//Returns true if an attribute exists
			public bool AttributeExists(string attribute)
			{
				if (CountAttribute(attribute)==0)
				{
					return false;
				}
				return true;
			}
			
			//Returns the amount of an attribute in a file
			private int CountAttribute(string attribute)
			{
				int attributenumber=0;
				for (int a=0; a<reallines; a++)
				{
					if (OdfParser.RemoveComments(lines[a].ToUpper()).StartsWith(attribute.ToUpper()+" "))
					{
						attributenumber++;
					}
				}
				return attributenumber;
			}
			
			//Removes all empty cells from the processed array
			private string[] ArrayCleanup(string[] array)
			{
				// Unlike the OdfParser version, this returns a zero-length array when nothing is
				// left, so GetIncludes and GetAttributeList can return empty arrays.
				string[] returnarray;
				int curReturnArray=0;

				for (int a=0; a<array.Length; a++)
				{
					if (array[a]!=string.Empty && array[a]!=null)
					{
						curReturnArray++;
					}
				}
				returnarray = new String[curReturnArray];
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
