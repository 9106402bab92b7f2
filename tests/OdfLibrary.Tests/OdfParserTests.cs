using System;
using System.Globalization;
using Xunit;

namespace taldeVo.Odf.Tests
{
	public class OdfParserTests
	{
		//Comments start at a double slash only; attribute names end at a space or a quote
		[Fact]
		public void CommentsAndAttributeNames()
		{
			// A single slash is not a comment, and the space before // stays.
			Assert.Equal("a = 1/2 ", OdfParser.RemoveComments("a = 1/2 //x"));
			Assert.Equal("x", OdfParser.GetComment("a = 1/2 //x"));
			Assert.Equal(string.Empty, OdfParser.GetComment("a = 1/2"));
			Assert.Equal("speed", OdfParser.GetAttribute("speed = 3"));
			// A name also ends at a quote with no space before it.
			Assert.Equal("name", OdfParser.GetAttribute("name\"x\""));
			// Continuation lines, comment lines and includes give no name.
			Assert.Equal(string.Empty, OdfParser.GetAttribute("\t\"A\""));
			Assert.Equal(string.Empty, OdfParser.GetAttribute("//a = 1"));
			Assert.Equal(string.Empty, OdfParser.GetAttribute("#include \"a.odf\""));
		}

		//Reads the first value of a line: negative numbers, one decimal point, the first of several strings
		[Fact]
		public void SingleValueReaders()
		{
			Assert.Equal("-12", OdfParser.GetInt("crew = -12 5"));
			// A minus counts only before the number, so reading stops at the second one.
			Assert.Equal("4", OdfParser.GetInt("crew = 4-5"));
			Assert.Equal(string.Empty, OdfParser.GetInt("crew = -"));
			Assert.Equal("-3.25", OdfParser.GetFloat("x = -3.25 4"));
			// A second point ends the number.
			Assert.Equal("1.2", OdfParser.GetFloat("x = 1.2.3"));
			Assert.Equal(string.Empty, OdfParser.GetFloat("x = ."));
			Assert.Equal("x", OdfParser.GetString("a = \"x\" \"y\""));
			// Every match is removed, not just the first.
			Assert.Equal("acac", OdfParser.RemoveSubstring("abcabc", "b"));
		}

		//Reads every value of a line; a line with none gives one empty string
		[Fact]
		public void ArrayReaders()
		{
			Assert.Equal(new string[] { "1", "-2", "3" }, OdfParser.GetIntArray("r = 1 -2 3"));
			Assert.Equal(new string[] { "0.5", "-1.25", "2" }, OdfParser.GetFloatArray("c = 0.5 -1.25 2"));
			Assert.Equal(new string[] { "a", "b c" }, OdfParser.GetStringArray("t = \"a\" \"b c\""));
			// A line with no values gives one empty string, not an empty array.
			Assert.Equal(new string[] { string.Empty }, OdfParser.GetIntArray("none"));
			string many = new string(' ', 65);
			// Each of the 65 spaces becomes one value.
			Assert.Equal(65, OdfParser.GetIntArray(many.Replace(" ", "1 ")).Length);
			Assert.Equal(65, OdfParser.GetFloatArray(many.Replace(" ", "1.5 ")).Length);
			Assert.Equal(65, OdfParser.GetStringArray(many.Replace(" ", "\"a\" ")).Length);
		}

		//Changes the point to the local decimal separator and back, and reads floats with the local one
		[Fact]
		public void DecimalSeparators()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			// Only the currency separator is changed; the conversions and GetFloat are expected to
			// follow it.
			comma.NumberFormat.CurrencyDecimalSeparator = ",";
			CultureInfo.CurrentCulture = comma;
			try
			{
				Assert.Equal("a = 1,5", OdfParser.ChangeDecimalSeperatorToLocal("a = 1.5"));
				Assert.Equal("a = 1.5", OdfParser.ChangeDecimalSeperatorToInternational("a = 1,5"));
				Assert.Equal("-1,5", OdfParser.GetFloat("a = -1,5"));
			}
			finally
			{
				// Restored in finally so other tests keep their culture.
				CultureInfo.CurrentCulture = culture;
			}
		}
	}
}
