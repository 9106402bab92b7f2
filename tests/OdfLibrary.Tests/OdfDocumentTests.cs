/*
 * Every test loads a fresh temporary copy of one small unit file into OdfDocument, queries or
 * edits it, and asserts on returned values, line counts and line text by index. The expected
 * indices follow the sample's order, so adding or moving a sample line shifts them across tests.
 * Attribute names are matched whole and without regard to case
 */
using System;
using System.IO;
using Xunit;

namespace taldeVo.Odf.Tests
{
	public class OdfDocumentTests
	{
		//A small unit file; weapon15 stands before weapon1 so that a match on the first letters would find it
		static string[] sample = new string[]
		{
			"#include \"base.odf\"",
			"#include \"weapons.odf\"",
			"//unit file",
			"unitName = \"Scout\" \"Second\"",
			"weapon15 = \"Torpedo\"",
			"weapon1 = \"Phaser\"",
			"crew = -12",
			"speed = 3.5",
			"turn = 2.25f",
			"hasSensors = 1;",
			"color = 0.5 -0.25 1 //2",
			"ranks = 1 -2 3",
			"tags = \"a\" \"b\" //\"c\"",
			"names = ",
			"\t\"A\" \"B\" \"C\" \"D\" ",
			"\t\"E\" ",
			"MassScale = 1",
			"massscale = 2"
		};

		//Writes the lines to a new temporary file and returns its path
		static string Write(string[] filelines)
		{
			string path = Path.GetTempFileName();
			File.WriteAllLines(path, filelines);
			return path;
		}

		//Loads the sample file
		static OdfDocument Load()
		{
			return new OdfDocument(Write(sample));
		}

		//Loads a file and saves it back unchanged
		[Fact]
		public void LoadAndSave()
		{
			OdfDocument odf = Load();
			// Saving to a second path makes the last check read what Save wrote, not the loaded
			// file
			string path = Path.GetTempFileName();
			odf.Save(path);
			Assert.Equal(sample.Length, odf.CountLines());
			Assert.Equal("crew = -12", odf.GetLine(6));
			Assert.Equal(sample, File.ReadAllLines(path));
		}

		//Reads one attribute by type, whatever the case of its name and only as a whole word
		[Fact]
		public void GetAttributeReadsEachType()
		{
			OdfDocument odf = Load();
			// Case is ignored, and only the first of the two quoted strings is returned
			Assert.Equal("Scout", odf.GetAttribute("UNITNAME", OdfAttributeType.String));
			Assert.Equal("Phaser", odf.GetAttribute("weapon1", OdfAttributeType.String));
			Assert.Equal("-12", odf.GetAttribute("crew", OdfAttributeType.Int));
			Assert.Equal("3.5", odf.GetAttribute("speed", OdfAttributeType.Float));
			Assert.Equal("2.25f", odf.GetAttribute("turn", OdfAttributeType.FloatF));
			Assert.Equal("1", odf.GetAttribute("hasSensors", OdfAttributeType.Boolean));
			// weapon starts both weapon15 and weapon1 but names neither, so the result is an empty
			// string
			Assert.Equal(string.Empty, odf.GetAttribute("weapon", OdfAttributeType.String));
			odf.SetAttribute("weapon1Range", "40", OdfAttributeType.Int);
			Assert.Equal("40", odf.GetAttribute("weapon1Range", OdfAttributeType.Int));
		}

		//Reads an attribute array by type; what follows // is left out
		[Fact]
		public void GetAttributeArrayReadsEachType()
		{
			OdfDocument odf = Load();
			Assert.Equal(new string[] { "0.5", "-0.25", "1" }, odf.GetAttributeArray("color", OdfAttributeArrayType.Float));
			Assert.Equal(new string[] { "0.5f", "-0.25f", "1f" }, odf.GetAttributeArray("color", OdfAttributeArrayType.FloatF));
			Assert.Equal(new string[] { "1", "-2", "3" }, odf.GetAttributeArray("ranks", OdfAttributeArrayType.Int));
			Assert.Equal(new string[] { "a", "b" }, odf.GetAttributeArray("tags", OdfAttributeArrayType.String));
			// The five values come from the two tab-indented lines after the names line, which
			// holds none itself
			Assert.Equal(new string[] { "A", "B", "C", "D", "E" }, odf.GetAttributeArray("names", OdfAttributeArrayType.StringMultiLine));
			// A missing attribute gives an empty array, not one holding an empty string
			Assert.Empty(odf.GetAttributeArray("missing", OdfAttributeArrayType.String));
			odf.SetAttributeArray("color2", new string[] { "0.5", "1" }, OdfAttributeArrayType.Float);
			Assert.Equal(new string[] { "0.5", "1" }, odf.GetAttributeArray("color2", OdfAttributeArrayType.Float));
		}

		//Writes one attribute over an existing line or at the end, with and without a comment
		[Fact]
		public void SetAttributeReplacesOrAppends()
		{
			OdfDocument odf = Load();
			odf.SetAttribute("turn", "3.5", OdfAttributeType.FloatF);
			odf.SetAttribute("cost", "x", OdfAttributeType.String);
			// Boolean values get a closing semicolon, and a comment follows after a space and //
			odf.SetAttribute("hasSensors", "0", OdfAttributeType.Boolean, "off");
			Assert.Equal("turn = 3.5f", odf.GetLine(8));
			Assert.Equal("hasSensors = 0; //off", odf.GetLine(9));
			// A new attribute lands at index 18, one past the last sample line, with its value
			// quoted
			Assert.Equal("cost = \"x\"", odf.GetLine(sample.Length));
			Assert.Equal(sample.Length + 1, odf.CountLines());
		}

		//Writes an attribute array over an existing one or at the end, with and without a comment
		[Fact]
		public void SetAttributeArrayReplacesOrAppends()
		{
			OdfDocument odf = Load();
			odf.SetAttributeArray("color", new string[] { "1", "2", "3" }, OdfAttributeArrayType.Float);
			odf.SetAttributeArray("tags", new string[] { "x", "y" }, OdfAttributeArrayType.String, "c");
			odf.SetAttributeArray("names", new string[] { "P", "Q", "R", "S", "T" }, OdfAttributeArrayType.StringMultiLine, "c");
			odf.SetAttributeArray("scale", new string[] { "1", "2" }, OdfAttributeArrayType.FloatF);
			// Writing without a comment drops the //2 the line had
			Assert.Equal("color = 1 2 3", odf.GetLine(10));
			Assert.Equal("tags = \"x\" \"y\" //c", odf.GetLine(12));
			Assert.Equal("names = ", odf.GetLine(13));
			Assert.Equal("\t\"P\" \"Q\" \"R\" \"S\" ", odf.GetLine(14));
			Assert.Equal("\t\"T\" ", odf.GetLine(15));
			// The five names fill two value lines, four then one, and the comment takes its own
			// line after them, moving MassScale from 16 to 17
			Assert.Equal("//c", odf.GetLine(16));
			Assert.Equal("MassScale = 1", odf.GetLine(17));
			Assert.Equal("scale = 1f 2f", odf.GetLine(odf.CountLines() - 1));
		}

		//A new multi-line attribute gets the layout of an existing one, with its comment line after it
		[Fact]
		public void SetAttributeArrayWritesNewMultiLineAttribute()
		{
			OdfDocument odf = Load();
			string[] crafts = new string[] { "A", "B", "C", "D", "E" };
			odf.SetAttributeArray("crafts", crafts, OdfAttributeArrayType.StringMultiLine);
			odf.SetAttributeArray("ships", crafts, OdfAttributeArrayType.StringMultiLine, "c");
			Assert.Equal(crafts, odf.GetAttributeArray("crafts", OdfAttributeArrayType.StringMultiLine));
			Assert.Equal(sample.Length + 7, odf.CountLines());
			Assert.Equal("ships = ", odf.GetLine(sample.Length + 3));
			Assert.Equal("\t\"A\" \"B\" \"C\" \"D\" ", odf.GetLine(sample.Length + 4));
			Assert.Equal("\t\"E\" ", odf.GetLine(sample.Length + 5));
			Assert.Equal("//c", odf.GetLine(sample.Length + 6));
		}

		//Reads, adds, sets and removes includes
		[Fact]
		public void Includes()
		{
			OdfDocument odf = Load();
			Assert.Equal(new string[] { "base.odf", "weapons.odf" }, odf.GetIncludes());
			odf.AppendInclude("x.odf");
			Assert.Equal("#include \"x.odf\"", odf.GetLine(0));
			Assert.Equal(2, odf.IndexOfInclude("weapons.odf"));
			odf.RemoveInclude("x.odf", true);
			Assert.Equal("//#include \"x.odf\"", odf.GetLine(0));
			odf.RemoveInclude("base.odf", false);
			Assert.Equal(1, odf.CountIncludes());
			odf.SetIncludes(new string[] { "a.odf", "b.odf" });
			Assert.Equal("#include \"b.odf\"", odf.GetLine(1));
			Assert.Equal("//#include \"x.odf\"", odf.GetLine(2));
			odf.RemoveIncludes();
			Assert.Equal(0, odf.CountIncludes());
			Assert.Equal(-1, odf.IndexOfInclude("a.odf"));
			for (int i=0; i<65; i++)
			{
				odf.AppendInclude("x.odf");
			}
			// Duplicates are kept: all 65 copies are listed and all are removed
			Assert.Equal(65, odf.GetIncludes().Length);
			odf.RemoveIncludes();
			Assert.Equal(0, odf.CountIncludes());
		}

		//Lists, counts, finds, makes unique and removes attributes
		[Fact]
		public void AttributeHousekeeping()
		{
			OdfDocument odf = Load();
			// Names keep their written case and line order; include, comment and tab-indented
			// value lines add none, so 18 lines give 13 names
			Assert.Equal(new string[] { "unitName", "weapon15", "weapon1", "crew", "speed", "turn", "hasSensors", "color", "ranks", "tags", "names", "MassScale", "massscale" }, odf.GetAttributeList());
			Assert.Equal(13, odf.CountAttributes());
			Assert.True(odf.AttributeExists("WEAPON1"));
			Assert.False(odf.AttributeExists("weapon"));
			Assert.Equal(5, odf.IndexOfAttribute("weapon1"));
			// MassScale and massscale differ only in case, so neither is unique
			Assert.False(odf.IsUniqueAttribute("MASSSCALE"));
			odf.MakeUniqueAttribute("MassScale", true);
			Assert.Equal("//massscale = 2", odf.GetLine(17));
			Assert.True(odf.IsUniqueAttribute("MassScale"));
			odf.RemoveAttribute("names", true);
			Assert.Equal("//\t\"E\" ", odf.GetLine(15));
			Assert.False(odf.AttributeExists("names"));

			odf = Load();
			odf.MakeUniqueAttribute("MassScale", false);
			odf.RemoveAttribute("names", false);
			Assert.Equal("MassScale = 1", odf.GetLine(13));
			Assert.Equal(14, odf.CountLines());

			odf = Load();
			odf.RemoveAttribute("MassScale", false);
			// Lookup ignores case, so this holds only if the massscale line went too
			Assert.False(odf.AttributeExists("MassScale"));
		}

		//Inserts, appends, removes, replaces and finds lines
		[Fact]
		public void LineEditing()
		{
			OdfDocument odf = Load();
			odf.InsertLine(1, string.Empty);
			odf.AppendLine(string.Empty);
			odf.AppendLine("last");
			// Removing the first include puts the inserted empty line at 0 and weapons.odf at 1,
			// the line ReplaceLine then overwrites
			odf.RemoveLine(0);
			odf.ReplaceLine(1, "second");
			odf.ReplaceLine("second", "line");
			Assert.Equal(1, odf.IndexOfLine("line"));
			Assert.Equal(-1, odf.IndexOfLine("second"));
			odf.RemoveEmptyLines();
			// 18 + 3 added - 1 removed = 20 lines, and dropping the two empty ones gives 18
			Assert.Equal(sample.Length, odf.CountLines());
			Assert.Equal("line", odf.GetLine(0));
			Assert.Equal("last", odf.GetLine(sample.Length - 1));

			odf = new OdfDocument(Write(new string[] { "crew = 4" }));
			odf.AppendLine("a");
			odf.RemoveLine(1);
			for (int i=0; i<129; i++)
			{
				// The 129 empty lines sit next to each other at the top, and every one of them
				// must go
				odf.InsertLine(0, string.Empty);
			}
			odf.RemoveEmptyLines();
			Assert.Equal("crew = 4", odf.GetLine(0));
			Assert.Equal(1, odf.CountLines());
		}

		//Adds, reads, uncomments and removes comments
		[Fact]
		public void Comments()
		{
			OdfDocument odf = Load();
			odf.InsertComment(0, "crew = 4");
			odf.AppendComment("end");
			odf.AppendCommentToAttribute("crew", "c");
			// No attribute named missing exists, so nothing changes; the final count of 18 relies
			// on that
			odf.AppendCommentToAttribute("missing", "c");
			odf.AppendCommentToLine(8, "d");
			Assert.Equal("//end", odf.GetLine(sample.Length + 1));
			Assert.Equal("crew = -12 //c", odf.GetLine(7));
			Assert.Equal("speed = 3.5 //d", odf.GetLine(8));
			Assert.Equal("c", odf.GetComment(7));
			odf.RemoveComment(7);
			Assert.Equal("crew = -12 ", odf.GetLine(7));
			odf.UnCommentLine(0);
			Assert.Equal("crew = 4", odf.GetLine(0));
			odf.RemoveAllComments();
			Assert.Equal(sample.Length, odf.CountLines());
			Assert.Equal("speed = 3.5 ", odf.GetLine(7));
			Assert.Equal("color = 0.5 -0.25 1 ", odf.GetLine(10));
		}

		//A line index past the end is ignored by the line and comment members
		[Fact]
		public void IndexPastTheEndIsIgnored()
		{
			OdfDocument odf = Load();
			int count = odf.CountLines();
			// The insert is given count + 1 and the other calls count, the first index with no
			// line
			odf.InsertLine(count + 1, "x");
			odf.RemoveLine(count);
			odf.ReplaceLine(count, "x");
			odf.AppendCommentToLine(count, "x");
			odf.UnCommentLine(count);
			odf.RemoveComment(count);
			Assert.Equal(string.Empty, odf.GetLine(count));
			Assert.Equal(string.Empty, odf.GetComment(count));
			Assert.Equal(count, odf.CountLines());
		}
	}
}
