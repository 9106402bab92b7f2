/*
 * Restores a working ODF file from a backup, opens it and prints its include, attribute and line
 * counts, then reads single values, a multi-line array, the includes and the attribute list,
 * pausing for Enter between sections. It then edits the loaded document in memory by setting
 * arrays and values, inserting and appending comments, lines and an include, and removing
 * attributes. Finally it prints every line and saves the result under a new file name.
 */
using System;

namespace taldeVo.Odf
{
	class Program
	{
		static void Main(string[] args)
		{
            //Create fresh copy of file from backup
            System.IO.File.Copy("F_Discovery.backup", "F_Discovery.odf",true);

            Console.WriteLine("Welcome to jdoe's OdfLibary Example Application...");
            // Opened only after the copy, so the file exists and matches the backup.
            OdfDocument odf = new OdfDocument("F_Discovery.odf");

            Console.WriteLine("...example file: F_Discovery.odf");
            Console.WriteLine("Press ENTER to continue...");

            Console.WriteLine();
            Console.WriteLine("Number of Includes: " + odf.CountIncludes());
            Console.WriteLine("Number of Attributes: " + odf.CountAttributes());
            Console.WriteLine("Number of Lines: " + odf.CountLines());
            Console.ReadLine();

            string[] attrPlain = new string[] { "unitName", "race", "weapon1", "weapon2", "weapon3", "weapon4", "weapon15" };
            foreach (string attr in attrPlain)
            {
                // An empty result counts as not found; the attribute is read once to test and
                // again to print.
                if (odf.GetAttribute(attr, OdfAttributeType.String) != string.Empty)
                    Console.WriteLine(attr + ": " + odf.GetAttribute(attr, OdfAttributeType.String));
                else
                    Console.WriteLine(attr + ": not found!");
            }
            Console.ReadLine();

            string[] attrNum = new string[] { "energyPerPulsePhaser", "weaponsEnergyReplenishRate", "weaponPoolDiminishRate" };
            foreach (string attr in attrNum)
            {
                // Same check as the string loop, but each value is requested as a Float.
                if (odf.GetAttribute(attr, OdfAttributeType.Float) != string.Empty)
                    Console.WriteLine(attr + ": " + odf.GetAttribute(attr, OdfAttributeType.Float));
                else
                    Console.WriteLine(attr + ": not found!");
            }
            Console.ReadLine();

            string attrCraftNames = "possibleCraftNames";
            Console.WriteLine(attrCraftNames + ": ");
            // When the attribute is absent, only the heading above is printed.
            if (odf.AttributeExists(attrCraftNames))
            {
                string[] craftNames = odf.GetAttributeArray(attrCraftNames, OdfAttributeArrayType.StringMultiLine);
                foreach (string name in craftNames)
                    Console.WriteLine(name);
            }
            Console.ReadLine();

            Console.WriteLine("Includes:");
            string[] includes = odf.GetIncludes();
            foreach (string include in includes)
                Console.WriteLine(include);
            Console.ReadLine();

            Console.WriteLine("All Attributes from this file:");
            string[] attributes = odf.GetAttributeList();
            foreach (string attr in attributes)
                Console.WriteLine(attr);
            Console.WriteLine();

            Console.WriteLine("Let's make some changes to the odf now. Press enter to view odf");
            Console.ReadLine();

            odf.SetAttributeArray("possibleCraftNames", new string[] { "JDOE", "WHO", "IS", "THE", "GREATEST", "MODDER", "EVER", "MADE", "THIS", "FREAKING", "LIBRARY" }, OdfAttributeArrayType.StringMultiLine, "jdoe made some weird changes here");
            odf.SetAttributeArray("shieldColor", new string[] { "0.5", "0.4", "0.8" }, OdfAttributeArrayType.Float);

            // The index is taken before the removal below, so the comment lands where the
            // attribute stood.
            odf.InsertComment(odf.IndexOfAttribute("HasSensors"), "This is where the hasSensors attribute was!");
            odf.RemoveAttribute("hasSensors", false);

            odf.MakeUniqueAttribute("MassScale", true);

            // Integer division picks the middle: with 41 lines the text goes in at index 20.
            odf.InsertLine(odf.CountLines() / 2, "//This should be at the mid of the file!");

            // The index equals the include count, so in a file whose first lines are its includes
            // the comment follows them.
            odf.InsertComment(odf.CountIncludes(), "Welcome to this file!!! Above are the Includes");

            odf.AppendComment("This file has been changed on: " + DateTime.Now.ToString());

            odf.AppendCommentToAttribute("commandPointCost", "This is our price!");

            // Index 15 is counted after the insertions above, which have already shifted the
            // lines.
            odf.AppendCommentToLine(15, "Let's add something here!");

            odf.AppendInclude("this_include_does_not_exist.odf");

            // The new value is passed as text and tagged with the Int type.
            odf.SetAttribute("commandPointCost", "500", OdfAttributeType.Int);

            odf.RemoveAttribute("possibleCraftNames", true);

            // The count is read again on each pass, so the loop covers every line left after the
            // edits.
            for (int i = 0; i < odf.CountLines(); i++)
                Console.WriteLine(odf.GetLine(i));

            // The edits go to a new file; the working copy on disk is not the save target.
            odf.Save("F_Discovery_changed.odf");

            Console.WriteLine("Press Enter to Exit");           
            Console.ReadLine();
		}
	}
}
