using System.Reflection;
using System.Windows.Forms;
using Program;
using Xunit;

public class LoadTests
{
    /// <summary>
    /// A shown window with the input file picked through "Input file" and the number of values filled in.
    /// </summary>
    public static Form1 Window(string file, string values = "5")
    {
        Form1 form = new Form1();
        form.Show();
        Dialogs.Press(form, "Input file", file);
        Assert.Equal(file, form.Controls["txtFileName"].Text);
        form.Controls["textBox1"].Text = values;
        return form;
    }

    [Fact]
    public void LoadDataComputesThePairs()
    {
        using (Form1 form = Window(Sheet.Spawners()))
        {
            Assert.Equal(new[] { "Data loaded." }, Dialogs.Press(form, "Load data"));

            Assert.True(form.wczytanoDane);
            Assert.Equal(3, form.fIndex);
            Assert.Equal(3, form.mIndex);
            // M1 x F1: one shared allele of four at L1 and L2 (0.25 each), no homozygote at L3:
            // 1 - (0.25 + 0.25 + 0) / 3.
            Assert.Equal(0.8333, form.wyjscie[0, 0]);
            // M3 x F1: 0.5 at L1 and L2, and at L3 (1 1 3 4 both) 2 x 2 of 144: 1 - (1 + 4 / 144) / 3.
            Assert.Equal(0.6574, form.wyjscie[2, 0]);
            // M1 x F3: F3's L1 is left out, 0.25 at L2 and 0 at L3: 1 - 0.25 / 2.
            Assert.Equal(0.875, form.wyjscie[0, 2]);
            // M1 x F1 at L3 (1 2 3 5 with 1 1 3 4): 12 of 144, the only four-allele locus.
            Assert.Equal(0.0833, form.wyjscieSlabe[0, 0]);
            // M1 x F1: 3 alleles at L1, 3 at L2, 5 at L3.
            Assert.Equal(11, form.wyjscieRozno[0, 0]);
            Assert.Equal(1, form.colors[0, 2]);
            Assert.Equal(0, form.colors[0, 0]);
        }
    }

    [Fact]
    public void LoadDataTakesMoreThan32767Pairs()
    {
        object[][] rows = new object[1 + 2 * 182][];
        rows[0] = new object[] { "Group", "Population", "Sex", "Label", "L1", null, "L2", null };
        for (int r = 1; r < rows.Length; r++)
        {
            rows[r] = new object[] { "G1", "P1", r % 2 == 0 ? "F" : "M", "S" + r, 100, 102, 200, 200 + r };
        }

        using (Form1 form = Window(Sheet.Write(rows)))
        {
            // Under Mono, each repaint of the bar makes the load's DoEvents wait for the next timer tick.
            form.Controls["progressBar1"].Visible = false;
            Assert.Equal(new[] { "Data loaded." }, Dialogs.Press(form, "Load data"));
            Assert.Equal(0.625, form.wyjscie[181, 181]);
        }
    }

    [Fact]
    public void NumberOfValuesMustBeAnInteger()
    {
        using (Form1 form = Window(Sheet.Spawners(), "2.5"))
        {
            Assert.Equal(new[] { "Number of best values is not an integer." }, Dialogs.Press(form, "Load data"));
            Assert.False(form.wczytanoDane);
            Assert.Null(form.wyjscie);
        }
    }

    [Fact]
    public void SheetNeedsMoreThanSixColumns()
    {
        string file = Sheet.Write(
            new object[] { "Group", "Population", "Sex", "Label", "L1", null },
            new object[] { "G1", "P1", "F", "F1", 100, 102 });
        using (Form1 form = Window(file))
        {
            Assert.Equal(new[] { "Error occurred - file contains only 6 or less columns." }, Dialogs.Press(form, "Load data"));
            Assert.False(form.wczytanoDane);
        }
    }

    [Fact]
    public void ColourIsTheWorstLocusWhenAMaleMissesAlleles()
    {
        // M1 misses an allele at every locus, F2 only at L1, F1 at none; F2's L2 is 200 then a gap then 202.
        string file = Sheet.Write(
            new object[] { "Group", "Population", "Sex", "Label", "L1", null, "L2", null, null, null, "L3", null },
            new object[] { "G1", "P1", "M", "M1", 100, null, 200, 201, null, 203, 300, null },
            new object[] { "G1", "P1", "F", "F1", 100, 102, 200, 201, 202, 203, 300, 302 },
            new object[] { "G1", "P1", "F", "F2", null, 102, 200, null, 202, 204, 300, 302 });
        using (Form1 form = Window(file))
        {
            Dialogs.Press(form, "Load data");
            Assert.Equal(1, form.colors[0, 0]);
            Assert.Equal(2, form.colors[0, 1]);
            // L1: 100 102, L2: 200 201 203 202 204, L3: 300 302.
            Assert.Equal(9, form.wyjscieRozno[0, 1]);
        }
    }

    [Fact]
    public void ColourIsTwoWhenBothParentsMissAnAllele()
    {
        using (Form1 form = new Form1())
        {
            Assert.Equal(2.0, Call(form, "compareColor", new[] { "", "102" }, new[] { null, "104" }));
        }
    }

    [Fact]
    public void ColumnLettersGoPastZ()
    {
        using (Form1 form = new Form1())
        {
            Assert.Equal("AB", Call(form, "getSymbol", 28.0));
        }
    }

    private static object Call(Form1 form, string method, params object[] arguments)
    {
        return typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, arguments);
    }
}
