using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

/// <summary>
/// Writes input spreadsheets for the tests.
/// </summary>
static class Sheet
{
    /// <summary>
    /// Two groups, three populations, three females and three males; loci L1 and L2 of two alleles and
    /// L3 of four; F3 misses its second L1 allele.
    /// </summary>
    public static string Spawners()
    {
        return Write(
            new object[] { "Group", "Population", "Sex", "Label", "L1", null, "L2", null, "L3", null, null, null },
            new object[] { "G1", "P1", "F", "F1", 100, 102, 200, 202, 1, 1, 3, 4 },
            new object[] { "G1", "P1", "F", "F2", 100, 100, 200, 200, 1, 1, 1, 1 },
            new object[] { "G1", "P2", "M", "M1", 100, 104, 200, 204, 1, 2, 3, 5 },
            new object[] { "G2", "P3", "M", "M2", 102, 104, 202, 206, 2, 2, 3, 4 },
            new object[] { "G2", "P3", "F", "F3", 104, null, 204, 206, 2, 3, 4, 5 },
            new object[] { "G2", "P3", "M", "M3", 100, 102, 200, 202, 1, 1, 3, 4 });
    }

    /// <summary>
    /// An .xls file in the temporary folder with the rows given; null leaves a cell empty.
    /// </summary>
    public static string Write(params object[][] rows)
    {
        HSSFWorkbook book = new HSSFWorkbook();
        ISheet sheet = book.CreateSheet("Data");
        for (int r = 0; r < rows.Length; r++)
        {
            IRow row = sheet.CreateRow(r);
            for (int c = 0; c < rows[r].Length; c++)
            {
                if (rows[r][c] is string)
                {
                    row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
                else if (rows[r][c] != null)
                {
                    row.CreateCell(c).SetCellValue(Convert.ToDouble(rows[r][c]));
                }
            }
        }

        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
        using (FileStream stream = File.Create(path))
        {
            book.Write(stream);
        }

        return path;
    }
}
