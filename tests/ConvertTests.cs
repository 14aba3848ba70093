/*
 * Drives the convert button with hand-written .dat files. Each file has a header row whose
 * tab-separated values after the first are per-locus divisors, then two skipped rows, then one row
 * per individual: population, a second field, group, then alleles. The tests check the .arp
 * written beside the input, and that cancelling or a bad divisor writes nothing.
 */
using System;
using System.IO;
using Program;
using Xunit;

public class ConvertTests
{
    /// <summary>
    /// Writes the text to a uniquely named .dat in the temp folder and returns its path.
    /// </summary>
    private static string Dat(string text)
    {
        string dat = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
        File.WriteAllText(dat, text);
        return dat;
    }

    [Fact]
    public void ConvertWritesArpBesideTheDatFile()
    {
        // Locus 1's divisor is 1, locus 2's is 2; P1_1 misses its first allele.
        string dat = Dat("x\t1\t2\nskip\nskip\n" +
            "P1\ta\tG1\t100\t102\t200\t204\n" +
            "P1\tb\tG1\t?\t104\t202\t206\n" +
            "P2\tc\tG1\t100\t100\t200\t200\n" +
            "P3\td\tG2\t102\t104\t210\t212\n");
        using (Form1 form = new Form1())
        {
            form.Show();
            // The single path answers the open dialog; the output name is that path plus .arp.
            Assert.Equal(new[] { "File was saved as: " + dat + ".arp" }, Dialogs.Press(form, "Convert file to *.arp format", dat));
        }

        string text = File.ReadAllText(dat + ".arp");
        Assert.Contains("\n   NbSamples=3\n", text);
        Assert.Contains("\t\tSampleName=\"P1\"\n\t\tSampleSize=2\n", text);
        Assert.Contains("\t\tSampleName=\"P2\"\n\t\tSampleSize=1\n", text);
        Assert.Contains("\t\tSampleName=\"P3\"\n\t\tSampleSize=1\n", text);
        Assert.Contains("\nP1_0 1  100 100\n             102 102\n", text);
        Assert.Contains("\nP1_1 1  ? 101\n             104 103\n", text);
        // Locus 2 values are divided by 2: P3's 210 becomes 105, as P1_0's 200 and 204 become 100
        // and 102.
        Assert.Contains("\nP3_0 1  102 105\n", text);
        Assert.EndsWith("NbGroups=2\n\n\t\tGroup={\n\t\t\t\"P1\"\n\t\t\t\"P2\"\n\t\t}\n\n\t\tGroup={\n\t\t\t\"P3\"\n\t\t}\n", text);
    }

    [Fact]
    public void ConvertCountsItsOwnFileAndWritesAnUnreadableAlleleAsMissing()
    {
        string dat = Dat("x\t1\nskip\nskip\nQ1\ta\tH1\t100\tx\n");
        using (Form1 form = LoadTests.Window(Sheet.Spawners()))
        {
            Dialogs.Press(form, "Load data");
            // Data from the loaded sheet is present, yet the counts below come from this one-row
            // file.
            Dialogs.Press(form, "Convert file to *.arp format", dat);
        }

        string text = File.ReadAllText(dat + ".arp");
        Assert.Contains("\n   NbSamples=1\n", text);
        Assert.Contains("\t\tNbGroups=1\n", text);
        Assert.Contains("\nQ1_0 1  100\n             ?\n", text);
    }

    [Fact]
    public void ConvertStopsOnCancelAndOnAWordForADivisor()
    {
        string dat = Dat("x\tone\nskip\nskip\nP1\ta\tG1\t100\t102\n");
        using (Form1 form = new Form1())
        {
            form.Show();
            Assert.Equal(new[] { "No file was choosen." }, Dialogs.Press(form, "Convert file to *.arp format", new string[] { null }));
            string message = Assert.Single(Dialogs.Press(form, "Convert file to *.arp format", dat));
            Assert.StartsWith("Unknown error occurred while converting file", message);
        }

        // Neither the cancel nor the failed conversion leaves an .arp behind.
        Assert.False(File.Exists(dat + ".arp"));
    }
}
