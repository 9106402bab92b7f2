/*
 * Runs the OdfLibraryExample entry point like a program inside a new temporary folder holding a
 * copy of F_Discovery.backup, with empty console input and captured output, then checks the
 * printed text and the F_Discovery_changed.odf it writes there
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace taldeVo.Odf.Tests
{
	public class ExampleProgramTests
	{
		//Runs the example on a copy of its unit file with empty console input and checks the file it saves
		[Fact]
		public void ExampleChangesTheUnitFile()
		{
			string folder = Directory.CreateTempSubdirectory().FullName;
			File.Copy(Path.Combine(AppContext.BaseDirectory, "F_Discovery.backup"), Path.Combine(folder, "F_Discovery.backup"));
			string currentdirectory = Directory.GetCurrentDirectory();
			TextReader input = Console.In;
			TextWriter output = Console.Out;
			StringWriter printed = new StringWriter();
			Directory.SetCurrentDirectory(folder);
			Console.SetIn(new StringReader(string.Empty));
			Console.SetOut(printed);
			try
			{
				Assembly.Load("OdfLibraryExample").EntryPoint.Invoke(null, new object[] { new string[0] });
			}
			finally
			{
				// Restoring in finally matters because the current directory and console streams
				// belong to the whole process; a throwing example would otherwise leave later
				// tests running in the temporary folder
				Directory.SetCurrentDirectory(currentdirectory);
				Console.SetIn(input);
				Console.SetOut(output);
			}
			string[] changed = File.ReadAllLines(Path.Combine(folder, "F_Discovery_changed.odf"));
			Assert.Contains("weapon15: not found!", printed.ToString());
			Assert.Equal("#include \"this_include_does_not_exist.odf\"", changed[0]);
			Assert.Contains("//\t\"GREATEST\" \"MODDER\" \"EVER\" \"MADE\" ", changed);
			Assert.Contains("commandPointCost = 500", changed);
			Assert.DoesNotContain("hasSensors = 1", changed);
		}
	}
}
