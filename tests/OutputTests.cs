/*
 * Generates the Excel reports from the loaded sample sheet and reads them back with NPOI. The
 * first save dialog gets the full report and the second gets the best-combinations workbook, each
 * with three named sheets. Female labels run across row 4 and male labels down column B, with pair
 * values from C5 in the 0.0000 format. A pair where F3 misses an allele is filled yellow, and the
 * best workbook leaves pairs outside the top five blank.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Program;
using Xunit;

public class OutputTests
{
    [Fact]
    public void GenerateOutputDataWritesBothWorkbooks()
    {
        string report = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
        string best = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
        using (Form1 form = LoadTests.Window(Sheet.Spawners()))
        {
            Dialogs.Press(form, "Load data");
            foreach (string box in new[] { "checkBox1", "checkBox2", "checkBox3", "checkBox4" })
            {
                Assert.True(((System.Windows.Forms.CheckBox)form.Controls[box]).Checked);
            }

            Assert.Empty(Dialogs.Press(form, "Generate output data", report, best));
        }

        HSSFWorkbook reports = Read(report);
        HSSFWorkbook bests = Read(best);
        string[] names = { "Heterozygosity", "Weak heterozygotes", "Alleles inherited" };
        Assert.Equal(names, Enumerable.Range(0, 3).Select(reports.GetSheetName));
        Assert.Equal(names, Enumerable.Range(0, 3).Select(bests.GetSheetName));

        ISheet heterozygosity = reports.GetSheetAt(0);
        Assert.Equal("F1", Cell(heterozygosity, "C4").StringCellValue);
        Assert.Equal("M1", Cell(heterozygosity, "B5").StringCellValue);
        ICell pair = Cell(heterozygosity, "C5");
        Assert.Equal(CellType.Numeric, pair.CellType);
        Assert.Equal(0.8333, pair.NumericCellValue);
        Assert.Equal("0.0000", pair.CellStyle.GetDataFormatString());
        Assert.Equal(11, Cell(reports.GetSheetAt(2), "C5").NumericCellValue);

        // M1 x F3, where F3 misses an allele: yellow.
        ICellStyle flagged = Cell(heterozygosity, "E5").CellStyle;
        // Females run C, D, E, so E5 is M1 against F3.
        Assert.Equal(FillPattern.SolidForeground, flagged.FillPattern);
        // The fill is a palette index, so its colour is read back through the workbook's custom
        // palette.
        Assert.Equal(new byte[] { 255, 255, 0 }, reports.GetCustomPalette().GetColor(flagged.FillForegroundColor).RGB);

        // M3 x F1 (0.6574) is below the five best heterozygosities, M1 x F1 (0.8333) among them.
        Assert.Equal(0.6574, Cell(heterozygosity, "C7").NumericCellValue);
        Assert.Equal(0.8333, Cell(bests.GetSheetAt(0), "C5").NumericCellValue);
        // Cell gives a blank for a missing cell in an existing row, which this check relies on.
        Assert.Equal(CellType.Blank, Cell(bests.GetSheetAt(0), "C7").CellType);
    }

    [Fact]
    public void BestCombinationsOutliveGeneratingAnArpFile()
    {
        string best = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
        using (Form1 form = LoadTests.Window(Sheet.Spawners()))
        {
            Dialogs.Press(form, "Load data");
            Dialogs.Press(form, "Generate *.arp file", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".arp"));
            foreach (string box in new[] { "checkBox1", "checkBox2", "checkBox3" })
            {
                ((System.Windows.Forms.CheckBox)form.Controls[box]).Checked = false;
            }

            // With only checkBox4 still checked, a single save dialog opens, and its workbook must
            // still hold the pairs computed before the .arp export.
            Assert.Empty(Dialogs.Press(form, "Generate output data", best));
        }

        Assert.Equal(0.8333, Cell(Read(best).GetSheetAt(0), "C5").NumericCellValue);
    }

    [Theory]
    [InlineData("Generate output data")]
    [InlineData("Generate *.arp file")]
    public void ButtonNeedsLoadedData(string button)
    {
        using (Form1 form = LoadTests.Window(Sheet.Spawners()))
        {
            // Without Load data, each button shows just this message.
            Assert.Equal(new[] { "Please load data first." }, Dialogs.Press(form, button));
        }
    }

    /// <summary>
    /// Opens a saved .xls as an HSSF workbook; the stream is closed once it is read.
    /// </summary>
    private static HSSFWorkbook Read(string path)
    {
        using (FileStream stream = File.OpenRead(path))
        {
            return new HSSFWorkbook(stream);
        }
    }

    private static ICell Cell(ISheet sheet, string reference)
    {
        NPOI.SS.Util.CellReference at = new NPOI.SS.Util.CellReference(reference);
        IRow row = sheet.GetRow(at.Row);
        // A missing row gives null; a missing cell in an existing row gives a blank cell rather
        // than null.
        return row == null ? null : row.GetCell(at.Col, MissingCellPolicy.CREATE_NULL_AS_BLANK);
    }
}
