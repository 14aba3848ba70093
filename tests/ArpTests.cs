/*
 * Loads the six-individual sample sheet, exports it as .arp and checks each population's sample
 * count, the two-line layout of each individual and the closing group list.
 */
using System;
using System.IO;
using Program;
using Xunit;

public class ArpTests
{
    [Fact]
    public void GenerateArpFileWritesTheLoadedSheet()
    {
        string arp = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".arp");
        using (Form1 form = LoadTests.Window(Sheet.Spawners()))
        {
            Dialogs.Press(form, "Load data");
            Assert.Empty(Dialogs.Press(form, "Generate *.arp file", arp));
        }

        string text = File.ReadAllText(arp);
        Assert.Contains("\tSampleName=\"P1\"\n\tSampleSize=2\n", text);
        Assert.Contains("\tSampleName=\"P2\"\n\tSampleSize=1\n", text);
        Assert.Contains("\tSampleName=\"P3\"\n\tSampleSize=3\n", text);
        // F1's L3 (1 1 3 4) is split across its two lines.
        Assert.Contains("\nF1 1 100 200 1 3\n\t\t 102 202 1 4\n", text);
        // F3 lacks its second L1 allele, written as ?; its L3 alleles 2 3 4 5 split as 2 4 and 3
        // 5.
        Assert.Contains("\nF3 1 104 204 2 4\n\t\t ? 206 3 5\n", text);
        Assert.EndsWith("NbGroups=2\n\n\t\tGroup={\n\t\t\"P1\"\n\t\t\"P2\"\n}\n\t\tGroup={\n\t\t\"P3\"\n}\n", text);
    }
}
