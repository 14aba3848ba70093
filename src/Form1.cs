/*
 * Reads a genotype sheet through Excel interop, scores every male–female pairing locus by locus,
 * and writes the scores to Excel reports or to .arp text. button1_Click must run first: it fills
 * the shared range array, the male and female row lists, the four pair matrices, the top-value
 * lists and the group and population lists, then sets wczytanoDane. button5_Click builds the
 * reports from that state, and button2_Click_1 rereads the same workbook to export its genotypes.
 * button4_Click converts a separate tab-separated file on its own, and closing the form releases
 * the Excel objects and quits Excel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections;

namespace Program
{
    /// <summary>
    /// Main form
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Form constructor
        /// </summary>
        public Form1()
        {
            // Builds the controls and attaches the click, load and close handlers that drive the
            // rest of the form.
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
        }

        private void fileChooser_Click(object sender, EventArgs e)
        {
            // Puts an *.xls pattern in the dialog's file name box before the dialog opens.
            openFileDialog1.FileName = "*.xls";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is only shown here; button1_Click and button2_Click_1 open
                // whatever this box holds, so a typed path works as well.
                txtFileName.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// "Load File" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsed as a short: text that is not a whole number in the short range ends the
                // load before Excel is started. The value sets how many entries each top-value
                // list keeps.
                iloscNajlepszych = short.Parse(textBox1.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Number of best values is not an integer.");
                return;
            }

            // A new Excel instance for each load; it is kept in ExcelObj and reused by the
            // reports, by the .arp export and by the quit in the close handler.
            ExcelObj = new Microsoft.Office.Interop.Excel.Application();
            // Read before any workbook is opened; both outcomes of the open below assign
            // dotSeparator again.
            dotSeparator = ExcelObj.DecimalSeparator.ToString();

            // The instance stays hidden, so the user never sees the workbooks being read or built.
            ExcelObj.Visible = false;

            // Fresh lists for each load, so group and population counts reflect only the current
            // file; button2_Click_1 writes their counts as NbSamples and NbGroups.
            grupyArr = new ArrayList();
            populacjeArr = new ArrayList();

            Microsoft.Office.Interop.Excel.Workbook theWorkbook = null;
            try
            {
                // Opened read-only (third argument true), so the source file is never written. If
                // this call throws, the catch switches the thread culture and tries once more; a
                // second failure is not caught here.
                theWorkbook = ExcelObj.Workbooks.Open(
                    txtFileName.Text,
                    0,
                    true,
                    5,
                    "",
                    "",
                    true,
                    Microsoft.Office.Interop.Excel.XlPlatform.xlWindows,
                    "\t",
                    false,
                    false,
                    0,
                    true,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value);

                // On success the number formats built by the reports use the thread culture's
                // decimal separator, replacing the value read from Excel above.
                dotSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            }
            catch (Exception)
            {
                // Changes this thread's culture for the rest of the run, which also changes how
                // later ToString and double.Parse calls write and read numbers.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                theWorkbook = ExcelObj.Workbooks.Open(
                    txtFileName.Text,
                    0,
                    true,
                    5,
                    "",
                    "",
                    true,
                    Microsoft.Office.Interop.Excel.XlPlatform.xlWindows,
                    "\t",
                    false,
                    false,
                    0,
                    true,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value);

                // Matches the en-US culture now in force, so the report number formats become
                // 0.0000.
                dotSeparator = ".";
            }

            sheets = theWorkbook.Worksheets;
            // Only the first worksheet of the input is read.
            worksheet = (Microsoft.Office.Interop.Excel.Worksheet)sheets.get_Item(1);


            int colsNum = worksheet.UsedRange.Columns.Count;
            int rowsNum = worksheet.UsedRange.Rows.Count;

            // get_Value returns a 1-based object[rows, columns] copy of the cells; empty cells
            // come back as null, and the ToString calls below turn those into exceptions that act
            // as stop signals. getSymbol turns colsNum into column letters, e.g. 28 gives AB.
            range = (object[,])worksheet.get_Range("A1", getSymbol(colsNum) + rowsNum).get_Value(System.Reflection.Missing.Value);
            // Every pair matrix is sized by the row count, which bounds both the male and the
            // female count; entries are indexed [male index, female index].
            wyjscie = new double[rowsNum, rowsNum];
            colors = new int[rowsNum, rowsNum];
            wyjscieRozno = new double[rowsNum, rowsNum];
            wyjscieSlabe = new double[rowsNum, rowsNum];

            // female and male hold sheet row numbers of individuals; fIndex and mIndex say how
            // many slots are filled.
            female = new int[rowsNum];
            fIndex = 0;

            male = new int[rowsNum];
            mIndex = 0;

            // Progress counter that the report methods also reset and reuse.
            bylo = 0;

            bool wyjsc = false;
            string plec = "";
            string grupa = "";

            // Checked after the arrays are built; with six or fewer columns the workbook is closed
            // and the method returns before any pair is scored.
            if (colsNum <= 6)
            {
                MessageBox.Show("Error occurred - file contains only 6 or less columns.", "Error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                theWorkbook.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                return;
            }

            // Row 1 is the header. Columns: 1 group, 2 population, 3 sex, 4 the individual's
            // label, 5 onward the alleles.
            for (int i = 2; i <= rowsNum; i++)
            {
                // An empty cell in column 1, 2 or 3 makes ToString throw and the catch ends the
                // scan, so the individuals are the rows before the first such gap, even if rows
                // after it are filled.
                try
                {
                    // Gupa
                    plec = range[i, 3].ToString().Trim();
                    grupa = range[i, 1].ToString().Trim();
                    // Distinct values kept in first-seen order; Contains compares the strings by
                    // value.
                    if (!grupyArr.Contains(grupa))
                    {
                        grupyArr.Add(grupa);
                    }

                    grupa = range[i, 2].ToString().Trim();
                    if (!populacjeArr.Contains(grupa))
                    {
                        populacjeArr.Add(grupa);
                    }
                }
                catch (Exception)
                {
                    wyjsc = true;
                    break;
                }

                // Sex must be exactly F or M after trimming; any other value, lowercase included,
                // stops the scan at this row, after its group and population have already been
                // recorded.
                if (String.Equals(plec, "F"))
                {
                    try
                    {
                        this.female[fIndex] = i;
                        fIndex++;
                    }
                    catch (Exception) { }
                }
                else if (String.Equals(plec, "M"))
                {
                    try
                    {
                        this.male[mIndex] = i;
                        mIndex++;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    wyjsc = true;
                }

                if (wyjsc)
                    break;
            }

            int wierszSamca = 0;
            int wierszSamicy = 0;
            string[] samce = new string[20];
            string[] samice = new string[20];
            string mixedPointer = "";

            // skip counts columns since the current locus header; ignoruj records that an empty
            // header was seen, i.e. the scan is inside a locus.
            int skip = 0;
            bool ignoruj = false;

            // Counts loci whose compare score was usable (not -1); it is the divisor of the
            // heterozygosity mean.
            int wynik1Ok = 0;

            // heteroSample sums the per-locus overlap scores; rzadkieSample counts loci that gave
            // a weak-heterozygote share.
            double heteroSample = 0;
            double rzadkieSample = 0;

            // starting values
            double wynik1 = 0;
            double wynik2 = 0;
            double wynik3 = 0;
            double wynikSuma;

            // One progress step per male–female pair.
            progressBar1.Maximum = mIndex * fIndex;
            progressBar1.Value = 0;

            // Top-value lists are rebuilt on every load; getRaport4 reads them.
            this.wsk1 = new ArrayList();
            this.wsk2 = new ArrayList();
            this.wsk3 = new ArrayList();

            double tmph;
            double tmp2;

            // ile par OSOBNIKOW (nie plci) mamy
            for (int i = 0; i < mIndex; i++)
            {
                // Every male is paired with every female; i and j index the male and female lists,
                // and each measure lands in [i, j] of its matrix.
                wierszSamca = male[i];

                for (int j = 0; j < fIndex; j++)
                {
                    wynikSuma = 0;
                    wierszSamicy = female[j];
                    // Starts at -1 so the first allele column (k = 5) brings it to 0.
                    skip = -1;

                    wynik1 = 0;
                    heteroSample = 0;
                    wynik1Ok = 0;

                    wynik2 = 0;

                    wynik3 = 0;
                    rzadkieSample = 0;

                    // Runs one past the last column: range[1, colsNum + 1] is out of bounds and
                    // throws, the catch treats that as an empty header, and the k == colsNum + 1
                    // test below closes the final locus.
                    for (int k = 5; k <= colsNum + 1; k++)
                    {
                        // wyjsc marks that the header of column k is empty or out of range.
                        wyjsc = false;
                        mixedPointer = "";

                        try
                        {
                            // A locus begins at a column with a header in row 1 and spans the
                            // following columns whose header is empty (null, so ToString throws).
                            mixedPointer = range[1, k].ToString();
                        }
                        catch (Exception)
                        {
                            if (ignoruj == false)
                                ignoruj = true;
                            wyjsc = true;
                        }

                        if (mixedPointer == null)
                        {
                            if (ignoruj == false)
                                ignoruj = true;

                            wyjsc = true;
                        }

                        skip++;

                        // Fires when a header follows at least one empty one, so the locus ended
                        // at k - 1, or at the end. Headers at 5 and 7 with colsNum 8: k=5 skip 0,
                        // k=6 skip 1, k=7 skip 2 and fires for columns 5–6, k=8 skip 1, k=9 skip 2
                        // and fires for 7–8. Two headers side by side do not split a locus.
                        if ((ignoruj == true && wyjsc == false) || k == colsNum + 1)
                        {
                            // Cleared so that the next empty header marks the inside of the next
                            // locus.
                            ignoruj = false;

                            // Both arrays are reset so that the else branch below is reached when
                            // the locus width is neither 2 nor 4.
                            samce = null;
                            samice = null;

                            // Allele per 1 highlight
                            if (skip == 2)
                            {
                                // Two columns since the locus start mean a two-allele locus in k-2
                                // and k-1; four columns below mean a four-allele locus. An empty
                                // cell is read as "", which the compare methods and compareColor
                                // see.
                                try
                                {
                                    samce = new string[2];
                                    samce[0] = Convert.ToString(range[wierszSamca, k - 2]);
                                    samce[1] = Convert.ToString(range[wierszSamca, k - 1]);

                                    samice = new string[2];
                                    samice[0] = Convert.ToString(range[wierszSamicy, k - 2]);
                                    samice[1] = Convert.ToString(range[wierszSamicy, k - 1]);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (skip == 4)
                            {
                                try
                                {
                                    samce = new string[4];
                                    samce[0] = Convert.ToString(range[wierszSamca, k - 4]);
                                    samce[1] = Convert.ToString(range[wierszSamca, k - 3]);
                                    samce[2] = Convert.ToString(range[wierszSamca, k - 2]);
                                    samce[3] = Convert.ToString(range[wierszSamca, k - 1]);

                                    samice = new string[4];
                                    samice[0] = Convert.ToString(range[wierszSamicy, k - 4]);
                                    samice[1] = Convert.ToString(range[wierszSamicy, k - 3]);
                                    samice[2] = Convert.ToString(range[wierszSamicy, k - 2]);
                                    samice[3] = Convert.ToString(range[wierszSamicy, k - 1]);
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // Only 2- and 4-column loci reach the scoring methods.
                            if (samce != null && samice != null)
                            {
                                // Compare Heterozygote
                                tmph = this.compare(samce, samice, wyjscie);
                                // compare returns -1 when an allele it reaches is empty; such loci
                                // are left out of both the sum and wynik1Ok, so they do not pull
                                // the mean.
                                if (tmph >= 0)
                                {
                                    heteroSample += tmph;
                                    wynik1Ok++;
                                }


                                // ## koloru
                                tmph = this.compareColor(samce, samice);
                                // compareColor gives 0 with full data, 1 when one parent has an
                                // empty allele and 2 when both do; the pair keeps its highest
                                // value over all loci.
                                if (tmph > 0)
                                {
                                    wynik1 = Math.Max(tmph, wynik1);
                                }


                                // Compare Roznorodnosc
                                tmp2 = this.compareRoznorodnosc(samce, samice, wyjscie);
                                // wynik2 is the total over scored loci of the distinct alleles in
                                // the pair, e.g. 3 for {120, 124} with {120, 130}; it is a sum,
                                // not a mean.
                                if (tmp2 >= 0)
                                {
                                    wynik2 += tmp2;

                                    Console.WriteLine(k + " - roznorodnosc: " + tmp2);
                                }
                                else
                                {
                                    Console.WriteLine(k + " - roznorodnosc: -1");
                                }


                                // Compare Slabe hetero
                                tmp2 = this.compareSlabeHeterozygoty(samce, samice, wyjscie);
                                // compareSlabeHeterozygoty gives -1 for 2-column loci and for
                                // empty alleles, so rzadkieSample counts only complete 4-column
                                // loci and wynik3 / rzadkieSample below is their mean.
                                if (tmp2 >= 0)
                                {
                                    wynik3 += tmp2;
                                    rzadkieSample++;
                                }
                            }
                            else
                            {
                                // Each odd-width locus adds one to the colour value, so a pair
                                // with several of them can end above 2. The reports fill only the
                                // values 1 and 2.
                                wynik1++;
                            }


                            // Column k holds the next locus header; counting it as 0 lets the next
                            // firing see the full width, e.g. 2 after two columns.
                            skip = 0;
                        }
                    }

                    // dorzuc wynik kolorow
                    colors[i, j] = Convert.ToInt32(wynik1);
                    wynik1 = 0;

                    // One minus the mean overlap score of the scored loci, rounded to 4 places.
                    // Loci scoring 0.25 and 0.5 give 1 - 0.75 / 2 = 0.625. With no scored locus
                    // wynik1Ok is 0 and the result is NaN.
                    wynikSuma = Math.Round(1 - heteroSample / wynik1Ok, 4);
                    this.wyjscie[i, j] = wynikSuma;

                    wyjscieRozno[i, j] = wynik2;
                    // -1 marks a pair without any complete 4-column locus; getRaport2 leaves such
                    // cells empty and the weak-heterozygote top list never takes it.
                    wyjscieSlabe[i, j] = rzadkieSample == 0 ? -1 : (Math.Round(wynik3 / rzadkieSample, 4));

                    Console.WriteLine("Slabe : " + wynik3 + " / " + rzadkieSample + "= " + wyjscieSlabe[i, j]);
                    // selecting maximum for parents:

                    double wynikwsk1 = wynikSuma;
                    double tempWynik1;
                    // Keeps the iloscNajlepszych highest heterozygosity values. Until the list is
                    // full every value is appended, repeats included. Once full, a value already
                    // present is ignored; otherwise each pass swaps the carried value into any
                    // smaller slot and carries the displaced one on, until nothing moves, so the
                    // smallest drops out. [0.5, 0.6, 0.7] with 0.65: slot 0 takes 0.65, 0.5 is
                    // carried, the next pass moves nothing, giving [0.65, 0.6, 0.7].
                    if (wsk1.Count == iloscNajlepszych)
                    {
                        bool next = false;
                        do
                        {
                            next = false;
                            // Also ends the carry when a displaced value equals a kept one, so
                            // that copy is simply dropped.
                            if (this.wsk1.Contains(wynikwsk1))
                            {
                                break;
                            }

                            for (int xw = 0; xw < wsk1.Count; xw++)
                            {
                                Console.Write((wynikwsk1) + " vs " + double.Parse(wsk1[xw].ToString()) + " ");
                                // Strict greater-than: an equal value never displaces a kept one.
                                // Items are read back through ToString and double.Parse under the
                                // current culture.
                                if (wynikwsk1 > double.Parse(wsk1[xw].ToString()))
                                {
                                    tempWynik1 = double.Parse(wsk1[xw].ToString());
                                    wsk1[xw] = wynikwsk1;
                                    wynikwsk1 = tempWynik1;
                                    next = true;
                                    Console.WriteLine(wsk1[xw] + " ");
                                }
                            }
                        }
                        while (next);
                    }
                    else
                    {
                        this.wsk1.Add(wyjscie[i, j]);
                    }

                    double wynikwsk2 = wyjscieRozno[i, j];
                    // Same selection for the allele-count sums, keeping the largest values.
                    if (wsk2.Count == iloscNajlepszych)
                    {
                        bool next;
                        do
                        {
                            next = false;

                            if (this.wsk2.Contains(wynikwsk2))
                            {
                                break;
                            }

                            for (int xw = 0; xw < wsk2.Count; xw++)
                            {
                                Console.Write((wynikwsk2) + " vs " + double.Parse(wsk2[xw].ToString()) + " ");
                                if (wynikwsk2 > double.Parse(wsk2[xw].ToString()))
                                {
                                    tempWynik1 = double.Parse(wsk2[xw].ToString());
                                    wsk2[xw] = wynikwsk2;
                                    wynikwsk2 = tempWynik1;
                                    next = true;
                                    Console.WriteLine(wsk2[xw] + " ");
                                }
                            }
                        }
                        while (next);
                    }
                    else
                    {
                        this.wsk2.Add(wyjscieRozno[i, j]);
                    }

                    double wynikwsk3 = wyjscieSlabe[i, j];
                    // Same selection reversed: keeps the smallest weak-heterozygote shares, and -1
                    // is never taken, neither while filling nor once full.
                    if (wsk3.Count == iloscNajlepszych)
                    {
                        bool next;
                        do
                        {
                            next = false;

                            if (wynikwsk3 == -1 || this.wsk3.Contains(wynikwsk3))
                            {
                                break;
                            }

                            for (int xw = 0; xw < wsk3.Count; xw++)
                            {
                                Console.Write((wynikwsk3) + " vs " + double.Parse(wsk3[xw].ToString()) + " ");
                                // Strict less-than, so a carried value moves only into slots
                                // holding a larger share.
                                if (wynikwsk3 < double.Parse(wsk3[xw].ToString()))
                                {
                                    tempWynik1 = double.Parse(wsk3[xw].ToString());
                                    Console.WriteLine(tempWynik1 + " for " + wynikwsk3);
                                    wsk3[xw] = wynikwsk3;
                                    wynikwsk3 = tempWynik1;
                                    next = true;
                                    Console.WriteLine(wsk3[xw] + " ");
                                }
                            }
                        }
                        while (next);
                    }
                    else if (wyjscieSlabe[i, j] != -1)
                    {
                        this.wsk3.Add(wyjscieSlabe[i, j]);
                    }


                    bylo++;
                    Application.DoEvents();
                    // Progress reaches mIndex * fIndex at the last pair; DoEvents lets the form
                    // repaint and process pending messages during the long loop.
                    progressBar1.Value = Convert.ToInt32(bylo);
                }
            }

            progressBar1.Value = 0;

            MessageBox.Show("Data loaded.");
            // Gates button5_Click, getRaport4 and button2_Click_1; it stays set for later loads.
            wczytanoDane = true;

            Console.WriteLine(" ");

            // The input workbook can close now: range is a copy held by the form, and the Excel
            // instance stays open for the reports.
            theWorkbook.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
        }

        /// <summary>
        /// Funkcja oblicza heterozygotyczność w rodzinie
        /// </summary>
        /// <param name="aleleSamca"></param>
        /// <param name="aleleSamicy"></param>
        /// <param name="wyjscie"></param>
        /// <returns></returns>
        private double compare(string[] aleleSamca, string[] aleleSamicy, double[,] wyjscie)
        {
            // Four-column loci: counts ordered pairs (i, j), i ≠ j, of equal male alleles against
            // ordered pairs (k, l), k ≠ l, of female alleles both equal to that allele, out of
            // 4·3·4·3 = 144. Male {a,a,b,c} with female {a,a,d,e}: male pairs (0,1) and (1,0) each
            // meet female pairs (0,1) and (1,0), so 4 / 144 ≈ 0.0278. Female alleles are checked
            // for emptiness only when the male has a repeat.
            if (aleleSamca.Length == 4)
            {
                double count = 144;
                double wyliczonoSame = 0;

                for (int i = 0; i < aleleSamca.Length; i++)
                {
                    if (aleleSamca[i] == "" || aleleSamca[i] == null)
                    {
                        return -1;
                    }

                    for (int j = 0; j < aleleSamca.Length; j++)
                    {
                        if (i != j)
                        {
                            if (aleleSamca[j] == "" || aleleSamca[j] == null)
                            {
                                return -1;
                            }

                            if (aleleSamca[i] == aleleSamca[j])
                            {

                                for (int k = 0; k < aleleSamicy.Length; k++)
                                {
                                    if (aleleSamicy[k] == "" || aleleSamicy[k] == null)
                                    {
                                        return -1;
                                    }

                                    for (int l = 0; l < aleleSamicy.Length; l++)
                                    {
                                        if (k != l)
                                        {
                                            if (aleleSamicy[l] == "" || aleleSamicy[l] == null)
                                            {
                                                return -1;
                                            }

                                            if (aleleSamicy[k] == aleleSamicy[l] && aleleSamicy[l] == aleleSamca[i])
                                                wyliczonoSame++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // koniec loopow

                return (wyliczonoSame / count);
            }
            else
            {
                // Two-column loci: share of the 2 × 2 male–female allele pairings that match. Male
                // {120, 124} with female {120, 130} gives 1 / 4 = 0.25; an empty allele returns
                // -1.
                double n = aleleSamca.Length * aleleSamicy.Length;
                double wyliczonoOstatnia = 0;

                for (int i = 0; i < aleleSamca.Length; i++)
                {
                    if (aleleSamca[i] == "" || aleleSamca[i] == null)
                    {
                        return -1;
                    }

                    for (int j = 0; j < aleleSamicy.Length; j++)
                    {
                        if (aleleSamicy[j] == "" || aleleSamicy[j] == null)
                        {
                            return -1;
                        }

                        if (aleleSamca[i] == aleleSamicy[j])
                        {
                            wyliczonoOstatnia++;
                        }
                    }
                }

                return (wyliczonoOstatnia / n);
            }
        }

        /// <summary>
        /// Funkcja oblicza rzadkie heterozygoty w rodzinie
        /// </summary>
        /// <param name="aleleSamca"></param>
        /// <param name="aleleSamicy"></param>
        /// <param name="wyjscie"></param>
        /// <returns></returns>
        private double compareSlabeHeterozygoty(string[] aleleSamca, string[] aleleSamicy, double[,] wyjscie)
        {
            // Over the same 144 ordered (i, j, k, l) combinations, counts those where one parent's
            // pair is a repeated allele that matches exactly one allele of the other parent's
            // pair. Male {a,a,b,c} with female {a,d,e,f}: each male pair (0,1) and (1,0) meets
            // female pairs (0,x) and (x,0) for x = 1..3, so 12 / 144 ≈ 0.0833. An empty allele
            // returns -1.
            if (aleleSamca.Length == 4)
            {
                double count = 144;
                double wyliczone = 0;

                for (int i = 0; i < aleleSamca.Length; i++)
                {
                    if (aleleSamca[i] == "" || aleleSamca[i] == null)
                    {
                        return -1;
                    }

                    for (int j = 0; j < aleleSamca.Length; j++)
                    {
                        if (i != j)
                        {
                            if (aleleSamca[j] == "" || aleleSamca[j] == null)
                            {
                                return -1;
                            }

                            for (int k = 0; k < aleleSamicy.Length; k++)
                            {
                                if (aleleSamicy[k] == "" || aleleSamicy[k] == null)
                                {
                                    return -1;
                                }

                                for (int l = 0; l < aleleSamicy.Length; l++)
                                {
                                    if (k != l)
                                    {
                                        if (aleleSamicy[l] == "" || aleleSamicy[l] == null)
                                        {
                                            return -1;
                                        }

                                        if ((aleleSamicy[k] == aleleSamicy[l] && aleleSamicy[k] == aleleSamca[i] && aleleSamicy[k] != aleleSamca[j]) ||
                                            (aleleSamicy[k] == aleleSamicy[l] && aleleSamicy[k] == aleleSamca[j] && aleleSamicy[k] != aleleSamca[i]) ||
                                            (aleleSamicy[k] == aleleSamca[j] && aleleSamca[j] == aleleSamca[i] && aleleSamicy[k] != aleleSamicy[l]) ||
                                            (aleleSamicy[l] == aleleSamca[i] && aleleSamca[i] == aleleSamca[j] && aleleSamicy[l] != aleleSamicy[k])
                                        )
                                        {
                                            System.Console.WriteLine("Wspolne " + aleleSamca[i] + " " + aleleSamicy[k] + " " + aleleSamca[j] + " " + aleleSamicy[l]);
                                            wyliczone++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // koniec loopow

                System.Console.WriteLine("wynik jednego : " + wyliczone + " ," + count + ": " + (wyliczone / count));
                return (wyliczone / count);
            }
            else
            {
                // Two-column loci are not scored for this measure, which keeps them out of
                // rzadkieSample.
                return -1;
            }
        }

        /// <summary>
        /// Funkcja oblicza kolor pary: 1 - puste za parametrem w rodzinie, 0 - zawsze cos jest, 
        /// </summary>
        /// <param name="aleleSamca"></param>
        /// <param name="aleleSamicy"></param>
        /// <returns></returns>
        private double compareColor(string[] aleleSamca, string[] aleleSamicy)
        {
            // Counts empty entries per parent; a null entry throws on ToString and the catch
            // counts it too, so null and empty are treated alike.
            int testPozsamca = 0;
            int testPozsamica = 0;

            for (int i = 0; i < aleleSamca.Length; i++)
            {
                System.Console.WriteLine(aleleSamca[i] + " samce nie puste");
                try
                {
                    if (aleleSamca[i].ToString() == "" || aleleSamca[i].ToString() == null)
                    {
                        testPozsamca++;
                    }
                }
                catch (Exception)
                {
                    testPozsamca++;
                }
            }

            for (int i = 0; i < aleleSamicy.Length; i++)
            {

                System.Console.WriteLine(aleleSamicy[i] + " samicy nie puste");
                try
                {

                    if (aleleSamicy[i].ToString() == "" || aleleSamicy[i].ToString() == null)
                    {
                        testPozsamica++;
                    }
                }
                catch (Exception)
                {
                    testPozsamica++;
                }
            }

            // Both parents with a gap give 2, one parent gives 1, none gives 0.
            if (testPozsamca > 0 && testPozsamica > 0)
            {
                return 2;
            }
            else if (testPozsamca > 0 || testPozsamica > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        #region compareRoznorodnosc - computes diversity for given individuals

        /// <summary>
        /// Funkcja oblicza rozroność pary (zakładam jako ilość alleli<8)
        /// </summary>
        /// <param name="aleleSamca"></param>
        /// <param name="aleleSamicy"></param>
        /// <returns></returns>
        private double compareRoznorodnosc(string[] aleleSamca, string[] aleleSamicy, double[,] wyjscie)
        {
            // oba istnieją
            ArrayList uniqueStrings = new ArrayList();

            // Counts distinct non-empty allele strings over both parents, compared as text.
            // {a,a,b,c} with {a,d,e,f} gives 6.
            for (int i = 0; i < aleleSamca.Length; i++)
            {
                if (aleleSamca[i] != "" && aleleSamca[i] != null && !uniqueStrings.Contains(aleleSamca[i]))
                {
                    uniqueStrings.Add(aleleSamca[i]);
                    Console.Write("Add " + aleleSamca[i] + " ");
                }
            }

            for (int i = 0; i < aleleSamicy.Length; i++)
            {
                if (aleleSamicy[i] != "" && aleleSamicy[i] != null && !uniqueStrings.Contains(aleleSamicy[i]))
                {
                    uniqueStrings.Add(aleleSamicy[i]);
                    Console.Write("Add " + aleleSamicy[i] + " ");
                }
            }

            return uniqueStrings.Count;
        }
        #endregion

        #region getSymbol
        /// <summary>
        /// Funkcja pobiera symbol
        /// </summary>
        private string getSymbol(double num)
        {
            string alphaComplete = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            // Converts a 1-based column number to letters. 26 gives Z; 28 becomes num 27,
            // multiplier 1, so A plus letter 27 % 26 = 1, giving AB. At most two letters are
            // produced: above 702 (ZZ) the first index passes the alphabet and Substring throws.
            num--;
            double multiplier = Math.Floor((num) / 26);
            if (multiplier > 0)
            {
                return (alphaComplete.Substring((int)(multiplier - 1), 1) + alphaComplete.Substring((int)Math.Floor((num % 26)), 1));
            }
            else
            {
                return alphaComplete.Substring((int)num, 1);
            }
        }
        #endregion

        private void txtFileName_TextChanged(object sender, EventArgs e)
        {

        }

        private void raport1_Click(object sender, EventArgs e)
        {

        }

        #region getRaport1

        /// <summary>
        /// Pobierz raport1 - heterozygotyczność
        /// </summary>
        private void getRaport1()
        {
            // Fills sheet 1 of the output workbook: female labels (sheet column 4 of each female's
            // row) across row 4 from column C, male labels down column B from row 5, and
            // wyjscie[i, j] at row i + 5, column j + 3.
            progressBar1.Maximum = (this.fIndex) * (this.mIndex);
            bylo = 0;
            progressBar1.Value = Convert.ToInt16(bylo);

            worksheetWyjscie = (Microsoft.Office.Interop.Excel.Worksheet)sheetsWyjscie.get_Item(1);
            // Male labels are written only while the first female's column is filled.
            bool pierwszy = true;

            // female info
            for (int j = 0; j < fIndex; j++)
            {
                worksheetWyjscie.Cells[4, j + 3] = range[female[j], 4]; // Wpisuję statusy samic
                for (int i = 0; i < mIndex; i++)
                {
                    if (pierwszy)
                    {
                        worksheetWyjscie.Cells[i + 5, 2] = range[male[i], 4];
                    }

                    // Cell [#Row, #Col]
                    worksheetWyjscie.Cells[(i + 1) + 4, (j + 1) + 2] = this.wyjscie[i, j].ToString();

                    // Orange for colour value 2, yellow for 1; the fill is applied even when the
                    // cell value is NaN.
                    if (colors[i, j] == 2)
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Orange);
                    else if (colors[i, j] == 1)
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Yellow);

                    // Four decimals with the separator chosen at load, e.g. 0.0000, or 0,0000 when
                    // the culture uses a comma.
                    worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).NumberFormat = "0" + dotSeparator + "0000";

                    bylo++;
                    progressBar1.Value = Convert.ToInt32(bylo);
                }

                // The form repaints once per female column.
                Application.DoEvents();
                pierwszy = false;
            }

            // male info
            worksheetWyjscie.get_Range("A5:A" + (this.mIndex + 4), System.Type.Missing).Merge(System.Type.Missing);
            // The merged A column spans the male rows 5 to mIndex + 4; the FEMALE label is merged
            // from B3 to the last female column, and the title over the fixed range B2:L2.
            worksheetWyjscie.Cells[5, 1] = "MALE";

            System.Console.WriteLine("B3:" + getSymbol(this.fIndex + 2) + "3");

            worksheetWyjscie.get_Range("B3:" + getSymbol(this.fIndex + 2) + "3", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie.Cells[3, 2] = "FEMALE";

            worksheetWyjscie.get_Range("B2:L2", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie.Cells[2, 2] = "ESTIMATED HETEROZYGOSITY IN PROGENY OF GIVEN COMBINATION OF SPAWNERS";

            // Align info
            worksheetWyjscie.get_Range("A5", System.Reflection.Missing.Value).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            worksheetWyjscie.get_Range("B3", System.Reflection.Missing.Value).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

            // Named after filling; getRaport2 and getRaport3 take sheets 2 and 3 of the same
            // workbook.
            worksheetWyjscie.Name = "Heterozygosity";
        }
        #endregion


        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Each release has its own try: fields never assigned are null, ReleaseComObject
            // throws on null, and one failure must not stop the rest.
            try
            {
                Marshal.ReleaseComObject(sheetsWyjscie);
            }
            catch (Exception) { }
            try
            {
                Marshal.ReleaseComObject(worksheetWyjscie);
            }
            catch (Exception) { }

            try
            {
                Marshal.ReleaseComObject(sheets);
            }
            catch (Exception) { }
            try
            {
                Marshal.ReleaseComObject(worksheet);
            }
            catch (Exception) { }


            try
            {
                // Closes and releases the output workbook field, which holds the last workbook a
                // report created.
                theWorkbookWyjscie.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                Marshal.ReleaseComObject(theWorkbookWyjscie);
            }
            catch (Exception) { }

            try
            {
                Marshal.ReleaseComObject(worksheetWyjscie2);
            }
            catch (Exception) { }
            try
            {
                Marshal.ReleaseComObject(worksheetWyjscie3);
            }
            catch (Exception) { }

            try
            {
                // Ends the hidden Excel instance; if no load ever ran, ExcelObj is null and the
                // catch absorbs the call.
                ExcelObj.Quit();
                ExcelObj.Application.Quit();
                Marshal.ReleaseComObject(ExcelObj);
            }
            catch (Exception) { }

            // The first collect and wait runs finalizers of COM wrappers no longer referenced; the
            // second pass collects what those finalizers freed, so no wrapper keeps Excel alive.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Necessary for proper exit of programme
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void button3_Click(object sender, EventArgs e)
        {

        }

        #region getRaport3
        /// <summary>
        /// Pobierz raport trzeci v2 = allelic diversity
        /// </summary>
        private void getRaport3()
        {
            // Same layout as getRaport1 on sheet 3, showing the allele-count sums from
            // wyjscieRozno without a number format, as they are whole numbers.
            progressBar1.Maximum = (this.fIndex) * (this.mIndex);
            bylo = 0;
            progressBar1.Value = Convert.ToInt16(bylo);

            worksheetWyjscie = (Microsoft.Office.Interop.Excel.Worksheet)sheetsWyjscie.get_Item(3);
            bool pierwszy = true;

            // female info
            for (int j = 0; j < fIndex; j++)
            {
                worksheetWyjscie.Cells[4, j + 3] = range[female[j], 4]; // Wpisuję statusy samic
                for (int i = 0; i < mIndex; i++)
                {
                    if (pierwszy)
                    {
                        worksheetWyjscie.Cells[i + 5, 2] = range[male[i], 4];
                    }

                    // Cell [#Row, #Col]
                    worksheetWyjscie.Cells[(i + 1) + 4, (j + 1) + 2] = this.wyjscieRozno[i, j].ToString();

                    if (colors[i, j] == 2)
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Orange);
                    else if (colors[i, j] == 1)
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Yellow);

                    bylo++;
                    progressBar1.Value = Convert.ToInt32(bylo);
                }

                Application.DoEvents();
                pierwszy = false;
            }

            // male info
            worksheetWyjscie.get_Range("A5:A" + (this.mIndex + 4), System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie.Cells[5, 1] = "MALE";

            worksheetWyjscie.get_Range("B3:" + getSymbol(this.fIndex + 2) + "3", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie.Cells[3, 2] = "FEMALE";

            worksheetWyjscie.get_Range("B2:L2", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie.Cells[2, 2] = "The number of alleles inherited by progeny of given spawners combination";

            // Align info
            worksheetWyjscie.get_Range("A5", System.Reflection.Missing.Value).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            worksheetWyjscie.get_Range("B3", System.Reflection.Missing.Value).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

            // Sheet name for the allele-count report.
            worksheetWyjscie.Name = "Alleles inherited";
        }
        #endregion

        private void button2_Click(object sender, EventArgs e)
        {

        }

        #region getRaport2
        /// <summary>
        /// Pobierz raport drugi - rzadkie heterozygoty
        /// </summary>
        private void getRaport2()
        {
            // Same layout as getRaport1 on sheet 2, showing the weak-heterozygote shares from
            // wyjscieSlabe.
            progressBar1.Maximum = (this.fIndex) * (this.mIndex);
            bylo = 0;
            progressBar1.Value = Convert.ToInt16(bylo);

            worksheetWyjscie = (Microsoft.Office.Interop.Excel.Worksheet)sheetsWyjscie.get_Item(2);
            bool pierwszy = true;

            // female info
            for (int j = 0; j < fIndex; j++)
            {
                worksheetWyjscie.Cells[4, j + 3] = range[female[j], 4]; // Wpisuję statusy samic

                for (int i = 0; i < mIndex; i++)
                {
                    if (pierwszy)
                    {
                        worksheetWyjscie.Cells[i + 5, 2] = range[male[i], 4];
                    }

                    // Cell [#Row, #Col]
                    if (wyjscieSlabe[i, j] != -1)
                    {
                        // Pairs marked -1 stay empty but are still coloured below.
                        worksheetWyjscie.Cells[(i + 1) + 4, (j + 1) + 2] = this.wyjscieSlabe[i, j].ToString();
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).NumberFormat = "0" + dotSeparator + "0000";
                    }

                    if (colors[i, j] == 2)
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Orange);
                    else if (colors[i, j] == 1)
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Yellow);

                    bylo++;
                    progressBar1.Value = Convert.ToInt32(bylo);
                }

                Application.DoEvents();
                pierwszy = false;
            }



            // male info
            worksheetWyjscie.get_Range("A5:A" + (this.mIndex + 4), System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie.Cells[5, 1] = "MALE";

            worksheetWyjscie.get_Range("B3:" + getSymbol(this.fIndex + 2) + "3", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie.Cells[3, 2] = "FEMALE";

            worksheetWyjscie.get_Range("B2:L2", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie.Cells[2, 2] = "The share of  \"weak heterozygotes\" genetypes within progemy of geven spawners combination (all = 1)";

            // Align info
            worksheetWyjscie.get_Range("A5", System.Reflection.Missing.Value).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            worksheetWyjscie.get_Range("B3", System.Reflection.Missing.Value).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

            // Sheet name for the weak-heterozygote report.
            worksheetWyjscie.Name = "Weak heterozygotes";
        }
        #endregion

        private void button5_Click(object sender, EventArgs e)
        {
            // The reports read the matrices and lists filled by the load.
            if (wczytanoDane == false)
            {
                MessageBox.Show("Please load data first.");
                return;
            }

            try
            {
                // The top lists were filled during the load, so a count typed after loading
                // updates this field but not the lists getRaport4 reads.
                iloscNajlepszych = short.Parse(textBox1.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Number of best values is not an integer.");
                return;
            }

            // Reports 1–3 share one new workbook saved to one chosen file; report 4 asks for a
            // file of its own further down.
            if (checkBox1.Checked || checkBox2.Checked || checkBox3.Checked)
            {
                saveFileDialog1.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
                // Cancelling returns from the whole handler, report 4 included.
                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                    return;

                // Added to the Excel instance created by the load; the reports look up sheets 1 to
                // 3, so the new workbook must contain at least three.
                theWorkbookWyjscie = ExcelObj.Workbooks.Add(System.Reflection.Missing.Value);
                sheetsWyjscie = theWorkbookWyjscie.Worksheets;

                if (checkBox1.Checked)
                    getRaport1();

                if (checkBox2.Checked)
                    getRaport2();

                if (checkBox3.Checked)
                    getRaport3();

                try
                {
                    ExcelObj.UserControl = false;
                    // With FileFormat left missing Excel chooses the format. If SaveAs throws,
                    // Close is skipped and only the message is shown.
                    theWorkbookWyjscie.SaveAs(
                        saveFileDialog1.FileName,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value);

                    theWorkbookWyjscie.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                }
                catch (Exception x)
                {
                    MessageBox.Show("Error occurred - this file is already used by another application. Please close that application and try again. Error code:\n" + x.Message);
                }
            }

            // Reached when no report 1–3 was ticked or after their workbook was saved or its save
            // failed.
            if (checkBox4.Checked)
                getRaport4();

            // Progress bar cleared for the next operation.
            progressBar1.Value = 0;

            try
            {
                // Drops the form's references to the output objects; the Excel instance itself
                // stays open for further reports.
                Marshal.ReleaseComObject(sheetsWyjscie);
            }
            catch (Exception) { }
            try
            {
                Marshal.ReleaseComObject(worksheetWyjscie);
            }
            catch (Exception) { }

            try
            {
                Marshal.ReleaseComObject(theWorkbookWyjscie);
            }
            catch (Exception) { }

            try
            {
                Marshal.ReleaseComObject(worksheetWyjscie2);
            }
            catch (Exception) { }
            try
            {
                Marshal.ReleaseComObject(worksheetWyjscie3);
            }
            catch (Exception) { }

        }


        private void button4_Click(object sender, EventArgs e)
        {
            string body = "";
            string datfile = "";
            string group = "";
            string group2 = "";
            string group3 = "";

            try
            {
                openFileDialog1.FileName = "*.dat";
                if (openFileDialog1.ShowDialog() != DialogResult.OK)
                {
                    // Cancelling the dialog ends the conversion with a message.
                    MessageBox.Show("No file was choosen.");
                    return;
                }

                datfile = File.ReadAllText(openFileDialog1.FileName);

                // Splits on both Windows and Unix line endings and keeps empty lines.
                string[] linie = datfile.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

                char[] datatab = { '\t' };
                string[] naglowek = linie[0].Split(datatab);

                int zliczony = 0;
                SortedList sortList = new SortedList();
                // Non-empty header cells from the second one on become divisors keyed 0, 1, 2 … in
                // order; a non-numeric one throws and the outer catch reports it.
                for (int i = 1; i < naglowek.Length; i += 1)
                {
                    if (naglowek[i] != "")
                    {
                        sortList.Add(zliczony++, short.Parse(naglowek[i]));
                        Console.WriteLine(naglowek[i]);
                    }
                }

                // These lists hide the load's, so NbGroups and NbSamples count this file alone.
                ArrayList grupyArr = new ArrayList();
                ArrayList populacjeArr = new ArrayList();

                // In lines ###
                string populacja = "";
                string population = "";
                string grupaNowa = "";

                // ileSamic counts individuals of the sample being built; zapisPosition numbers
                // them inside their population.
                int ileSamic = 0;
                string temp = "";

                int zapisPosition = 0;

                // Progress follows the line index.
                progressBar1.Maximum = linie.Length;
                for (int i = 3; i < linie.Length; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    progressBar1.Value = i;

                    string linia = linie[i];
                    naglowek = linia.Split(datatab);

                    // Dla brakujących gupa
                    if (naglowek.Length < 5)
                    {
                        // The first line with fewer than five fields, such as an empty one after a
                        // final newline, ends the data; later lines are not read.
                        break;
                    }

                    // Distinct groups and populations, counted for NbGroups and NbSamples.
                    temp = naglowek[2].Trim();
                    if (!grupyArr.Contains(temp))
                    {
                        grupyArr.Add(temp);
                    }

                    temp = naglowek[0].Trim();
                    if (!populacjeArr.Contains(temp))
                    {
                        populacjeArr.Add(temp);
                    }

                    // Create new population
                    if (naglowek[0] != population)
                    {
                        // IDs restart at 0 for every new population. A Group block is opened only
                        // when the group also changes, and the previous block is closed first, so
                        // consecutive populations of one group share a block.
                        zapisPosition = 0;
                        if (naglowek[2] != grupaNowa)
                        {
                            if (population != "")
                            {
                                group3 += "\t\t}" + Environment.NewLine;
                            }

                            group3 += Environment.NewLine + "\t\tGroup={" + Environment.NewLine;
                        }

                        // Each population name is listed, quoted, under its group's block.
                        group3 += "\t\t\t\"" + naglowek[0] + "\"" + Environment.NewLine;
                        // grupaNowa and population track the structure section; populacja
                        // separately tracks sample blocks.
                        grupaNowa = naglowek[2];
                        population = naglowek[0];
                    }

                    // Dodaj nowy sampel
                    if (naglowek[0] != populacja)
                    {
                        // Populations are treated as contiguous. A population that reappears after
                        // another starts a second sample block with the same name.
                        // The previous sample is closed here, before the current line is added to
                        // group2, so each individual lands in its own population's block.
                        if (populacja != "")
                        {
                            // SampleSize is the number of lines added since the last flush.
                            group += "\t\tSampleName=\"" + populacja + "\"" + Environment.NewLine +
                                "\t\tSampleSize=" + ileSamic + Environment.NewLine +
                                "\t\tSampleData={" + Environment.NewLine +
                                group2 + "\n\n}" + Environment.NewLine +
                                 Environment.NewLine;

                            // Zero for nowy zestaw
                            group2 = "";
                            ileSamic = 0;
                        }
                    }

                    // Dodaj hetero
                    group2 += naglowek[0] + "_" + (zapisPosition++) + " 1 ";

                    // Populacja nowa
                    populacja = naglowek[0];

                    // Create new lines ###
                    double cnt = 0;
                    // cnt counts allele cells, missing ones included, so cnt / 2 stays the locus
                    // index and even cells go to the first line, odd cells to the second.
                    int curWsk = 0;
                    int firstCount = 0;
                    short allele;

                    // Append new heterosigote
                    string haplo1 = "";
                    // The second line starts with padding spaces so it lines up under the first.
                    string haplo2 = "            ";

                    for (int j = 3; j < naglowek.Length; j++)
                    {
                        // For missing else 2 values as questionmark
                        if ((naglowek[j] == "?") || (naglowek[j] == "") || !short.TryParse(naglowek[j], out allele))
                        {
                            // Missing or unreadable alleles become "?" to match MissingData, still
                            // alternating between the two lines.
                            if (cnt % 2 == 0)
                            {
                                // Missing cells still advance cnt, keeping later alleles on the
                                // right line and locus.
                                haplo1 += " ?";
                            }
                            else
                            {
                                haplo2 += " ?";
                            }
                            cnt++;
                        }
                        else
                        {
                            try
                            {
                                firstCount = short.Parse(naglowek[j]);
                            }
                            catch (Exception)
                            {
                                Console.WriteLine("-" + naglowek[j] + "-");
                            }
                            Console.WriteLine(naglowek[j]);


                            // Cells 3 and 4 (cnt 0 and 1) use divisor 0, the next two use divisor
                            // 1. The division is integer, e.g. 241 with divisor 2 gives 120. A
                            // divisor of 0 throws, and a locus past the header's count finds no
                            // key, so ToString on the null entry throws; the outer catch reports
                            // either.
                            curWsk = Convert.ToInt32(Math.Floor(cnt / 2));
                            Console.WriteLine(cnt + ": " + sortList[curWsk].ToString());

                            // Decode according index
                            firstCount = firstCount / short.Parse(sortList[curWsk].ToString());

                            // append left or right
                            if (cnt % 2 == 0)
                            {
                                haplo1 += " " + firstCount;
                            }
                            else
                            {
                                haplo2 += " " + firstCount;
                            }
                            cnt++;
                        }

                    }
                    // An individual is written as its ID line with the first alleles, then a
                    // second line with the other alleles.
                    group2 += haplo1 + Environment.NewLine + haplo2 + Environment.NewLine;

                    // Counted for the SampleSize of the current sample.
                    ileSamic++;
                }

                // Append last lines
                group += "\t\tSampleName=\"" + populacja + "\"" + Environment.NewLine +
                    "\t\tSampleSize=" + ileSamic + Environment.NewLine +
                    "\t\tSampleData={" + Environment.NewLine +
                    group2 + "\n\n}" + Environment.NewLine +
                    Environment.NewLine +
                    "\t\t[[Structure]]" + Environment.NewLine +
                    Environment.NewLine +
                    "\t\tStructureName=\"New Edited Structure\"" + Environment.NewLine +
                    "\t\tNbGroups=" + grupyArr.Count + Environment.NewLine + group3 + "\t\t}" + Environment.NewLine;

                // This is a STANDARD arlequin 4 DAT converter!
                body = "# Project definition generated by MSAnalyzer" + Environment.NewLine +
                    "   # MSAnalyzer version 4.05" + Environment.NewLine +
                    Environment.NewLine +
                    "   # Data comes from file: " + openFileDialog1.SafeFileName + Environment.NewLine +

                    Environment.NewLine +
                    "[Profile]" + Environment.NewLine +
                    "   Title=\"Microsatellite data from file " + openFileDialog1.SafeFileName + ", converted by MSA 4.05\"" + Environment.NewLine +
                    "   NbSamples=" + populacjeArr.Count + Environment.NewLine +
                    "   GenotypicData=1" + Environment.NewLine +
                    "   GameticPhase=0" + Environment.NewLine +
                    "   IndividualLevel=0" + Environment.NewLine +
                    "   MissingData=\"?\"" + Environment.NewLine +
                    "   CompDistMatrix=1" + Environment.NewLine +
                    Environment.NewLine +
                    "DataType=MICROSAT" + Environment.NewLine +
                    "Frequency=ABS" + Environment.NewLine +
                    "LocusSeparator=WHITESPACE" + Environment.NewLine +
                    Environment.NewLine +
                    "[Data]" + Environment.NewLine +
                    Environment.NewLine +
                    "   [[Samples]]" + Environment.NewLine +
                    group;

                // Progress bar cleared before the file is written.
                progressBar1.Value = 0;

                // Written beside the input under its full name plus .arp, e.g. data.dat.arp,
                // replacing any existing file.
                File.WriteAllText(openFileDialog1.FileName + ".arp", body);

                MessageBox.Show("File was saved as: " + openFileDialog1.FileName + ".arp");
            }
            catch (Exception x)
            {
                // Any failure in reading, parsing or writing ends here; since the write is the
                // last step, an earlier failure leaves no output file.
                MessageBox.Show("Unknown error occurred while converting file. Error code:\n" + x.Message);
            }
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {

        }

        #region getRaport4
        /// <summary>
        /// Pobierz raport czwarty
        /// </summary>
        private void getRaport4()
        {
            // Writes all three measures into a new workbook of its own, filling only cells whose
            // value is in the matching top list.
            if (wczytanoDane == false)
            {
                MessageBox.Show("Please load data first");
                return;
            }

            // PRZED Dodawaniem raportu koniecznie zrób nowy plik
            saveFileDialog1.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            // Cancelling skips report 4 only; reports 1–3, if ticked, were already saved.
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            progressBar1.Maximum = (this.fIndex) * (this.mIndex);
            bylo = 0;
            progressBar1.Value = Convert.ToInt16(bylo);

            // Needs at least three sheets; sheet 2 takes the weak-heterozygote values and sheet 3
            // the allele counts, the same order as reports 2 and 3.
            theWorkbookWyjscie = ExcelObj.Workbooks.Add(System.Reflection.Missing.Value);
            sheetsWyjscie = theWorkbookWyjscie.Worksheets;

            // 1 arkusz
            worksheetWyjscie = (Microsoft.Office.Interop.Excel.Worksheet)sheetsWyjscie.get_Item(1);

            // 2 arkusz
            worksheetWyjscie3 = (Microsoft.Office.Interop.Excel.Worksheet)sheetsWyjscie.get_Item(2);

            // 3 arkusz
            worksheetWyjscie2 = (Microsoft.Office.Interop.Excel.Worksheet)sheetsWyjscie.get_Item(3);

            bool pierwszy = true;

            // NAZWANIE
            worksheetWyjscie.Name = "Heterozygosity";
            // Names set before filling, unlike reports 1–3.
            worksheetWyjscie3.Name = "Weak heterozygotes";
            worksheetWyjscie2.Name = "Alleles inherited";

            // female info
            for (int j = 0; j < fIndex; j++)
            {
                // Ustaw kolumny
                worksheetWyjscie.Cells[4, j + 3] = range[female[j], 4]; // Wpisuję statusy samic
                // The same female labels head all three sheets.
                worksheetWyjscie2.Cells[4, j + 3] = range[female[j], 4];
                worksheetWyjscie3.Cells[4, j + 3] = range[female[j], 4];

                // Cells are matched by exact value against the lists, so every pair equal to a
                // kept value is filled, which can be more cells than iloscNajlepszych.
                for (int i = 0; i < mIndex; i++)
                {
                    // pierwszy zestaw (do pominięcia dla kolejnych arkuszy)
                    if (pierwszy)
                    {
                        // Ustaw rzędy (wysweitl tylko raz)
                        worksheetWyjscie.Cells[i + 5, 2] = range[male[i], 4];
                        worksheetWyjscie2.Cells[i + 5, 2] = range[male[i], 4];
                        worksheetWyjscie3.Cells[i + 5, 2] = range[male[i], 4];
                    }

                    // only values among the best results are written
                    if (wsk1.Contains(this.wyjscie[i, j]))
                    {
                        // Cell [#Row, #Col]
                        worksheetWyjscie.Cells[(i + 1) + 4, (j + 1) + 2] = this.wyjscie[i, j].ToString();
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).NumberFormat = "0" + dotSeparator + "0000";
                    }

                    if (wsk2.Contains(this.wyjscieRozno[i, j]))
                    {

                        worksheetWyjscie2.Cells[(i + 1) + 4, (j + 1) + 2] = this.wyjscieRozno[i,j].ToString();
                    }

                    if (wsk3.Contains(this.wyjscieSlabe[i, j]))
                    {
                        // wsk3 never holds -1, so pairs without a weak-heterozygote share stay
                        // empty.
                        worksheetWyjscie3.Cells[(i + 1) + 4, (j + 1) + 2] = this.wyjscieSlabe[i,j].ToString();
                        worksheetWyjscie3.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).NumberFormat = "0" + dotSeparator + "0000";
                    }

                    
                    // Colouring covers every pair on all three sheets, including cells left empty.
                    if (colors[i, j] == 2)
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Orange);
                    else if (colors[i, j] == 1)
                        worksheetWyjscie.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Yellow);

                    if (colors[i, j] == 2)
                        worksheetWyjscie2.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Orange);
                    else if (colors[i, j] == 1)
                        worksheetWyjscie2.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Yellow);


                    if (colors[i, j] == 2)
                        worksheetWyjscie3.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Orange);
                    else if (colors[i, j] == 1)
                        worksheetWyjscie3.get_Range(getSymbol((j + 1) + 2) + ((i + 1) + 4), System.Reflection.Missing.Value).Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.Yellow);

                    bylo++;
                    progressBar1.Value = Convert.ToInt32(bylo);
                }

                Application.DoEvents();
                // Row labels are written only during the first female column.
                pierwszy = false; // rzędy tylko na pierwszym
            }

            // Ustaw pozostałe parametry ###

            // MALE info (kazdy arkusz)
            worksheetWyjscie.get_Range("A5:A" + (this.mIndex + 4), System.Type.Missing).Merge(System.Type.Missing);
            // Same merge and label layout as reports 1–3, repeated on each sheet.
            worksheetWyjscie2.get_Range("A5:A" + (this.mIndex + 4), System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie3.get_Range("A5:A" + (this.mIndex + 4), System.Type.Missing).Merge(System.Type.Missing);

            worksheetWyjscie.Cells[5, 1] = "MALE";
            worksheetWyjscie2.Cells[5, 1] = "MALE";
            worksheetWyjscie3.Cells[5, 1] = "MALE";

            // female
            worksheetWyjscie.get_Range("B3:" + getSymbol(this.fIndex + 2) + "3", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie2.get_Range("B3:" + getSymbol(this.fIndex + 2) + "3", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie3.get_Range("B3:" + getSymbol(this.fIndex + 2) + "3", System.Type.Missing).Merge(System.Type.Missing);

            worksheetWyjscie.Cells[3, 2] = "FEMALE";
            worksheetWyjscie2.Cells[3, 2] = "FEMALE";
            worksheetWyjscie3.Cells[3, 2] = "FEMALE";

            // title
            worksheetWyjscie.get_Range("B2:L2", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie2.get_Range("B2:L2", System.Type.Missing).Merge(System.Type.Missing);
            worksheetWyjscie3.get_Range("B2:L2", System.Type.Missing).Merge(System.Type.Missing);

            // Align info
            worksheetWyjscie.get_Range("A5", System.Reflection.Missing.Value).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            worksheetWyjscie2.get_Range("A5", System.Reflection.Missing.Value).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
            worksheetWyjscie3.get_Range("A5", System.Reflection.Missing.Value).VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;

            worksheetWyjscie.get_Range("B3", System.Reflection.Missing.Value).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
            worksheetWyjscie2.get_Range("B3", System.Reflection.Missing.Value).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
            worksheetWyjscie3.get_Range("B3", System.Reflection.Missing.Value).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

            try
            {
                ExcelObj.UserControl = false;
                // Saved in the xlExcel7 format; if SaveAs throws, Close is skipped and only the
                // message is shown.
                theWorkbookWyjscie.SaveAs(
                    saveFileDialog1.FileName,
                    Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel7,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value);

                theWorkbookWyjscie.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }
            catch (Exception x)
            {
                MessageBox.Show("Error occurred - this file is already used by another application. Please close that application and try again. Error code:\n"+x.Message);
            }
        }
        #endregion

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds an .arp file from the loaded sheet. Column 2 is the sample, column 1 the group,
        /// column 4 the individual's label, and alleles from column 5 follow the same locus-header
        /// rules as the load. The workbook is reopened and read into a local copy, so the range the
        /// reports read stays as loaded.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            // Export needs the group and population lists and the Excel instance from the load.
            if (wczytanoDane == false)
            {
                MessageBox.Show("Please load data first.");
                return;
            }

            // Reopened read-only in the load's Excel instance; this replaces the sheets and
            // worksheet fields, which the close handler later releases.
            Microsoft.Office.Interop.Excel.Workbook theWorkbook = ExcelObj.Workbooks.Open(
                txtFileName.Text,
                0,
                true,
                5,
                "",
                "",
                true,
                Microsoft.Office.Interop.Excel.XlPlatform.xlWindows,
                "\t",
                false,
                false,
                0,
                true,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value);

            sheets = theWorkbook.Worksheets;
            worksheet = (Microsoft.Office.Interop.Excel.Worksheet)sheets.get_Item(1);


            int colsNum = worksheet.UsedRange.Columns.Count;
            int rowsNum = worksheet.UsedRange.Rows.Count;

            object[,] range = (object[,])worksheet.get_Range("A1", getSymbol(colsNum) + rowsNum).get_Value(System.Reflection.Missing.Value);

            // Progress counter reused, one step per row.
            bylo = 0;

            string populacja = "";
            int liczbaLoci = 0;
            string[] alleleTablica = new string[20];
            int punktyDanych = 0;
            int i = 0;
            int j = 0;

            // Carried across rows; the end column always clears it, so each row starts its locus
            // scan fresh.
            bool ignoruj = false;

            progressBar1.Maximum = rowsNum;
            progressBar1.Value = 0;




            // grupaPop and populacjaPop hold the last group and population seen; linia2 builds the
            // structure section, twoLines the individuals of the pending sample, plik the sample
            // blocks.
            string grupaPop = "";
            string populacjaPop = "";
            string linia2 = "";
            string group = "";
            string twoLines = "";

            int liczbaWierszy = 0;

            string plik = "";

            string pierwszaLinia = "";
            string drugaLinia = "";

            // Largest locus count of any row, written in the title and the loci comment.
            int maksDlugosc = 0;

            // Kazda osoba
            for (i = 2; i <= rowsNum; i++)
            {
                // wyłącz punkty i grupę
                punktyDanych = -1;

                // pobierz plec i gupę
                try
                {
                    // Unlike the load, a row with an empty column 1 or 2 is skipped and the scan
                    // continues.
                    populacja = range[i, 2].ToString();
                    group = range[i, 1].ToString();
                }
                catch (Exception)
                {
                    continue;
                }

                // Dopisz poprzedniego osobnika do danych populacji
                if (populacjaPop != "")
                {
                    // The previous individual's lines join the pending sample before any flush
                    // below, so it stays with its own population; the first row has nothing
                    // pending.
                    twoLines += pierwszaLinia + Environment.NewLine + drugaLinia + Environment.NewLine;
                    System.Console.WriteLine(twoLines);
                }

                // jezeli druga osoba ustaw nową grupę
                if (group != grupaPop)
                {
                    if (grupaPop != "")
                    {
                        // A new group closes the previous Group block before opening its own.
                        linia2 += "}" + Environment.NewLine;
                    }

                    linia2 += "\t\tGroup={" + Environment.NewLine;

                    grupaPop = group;
                }

                // Tworzenie się osobników
                if (populacja != populacjaPop)
                {
                    // Each population is listed under the current Group block when a new run of
                    // its rows starts.
                    linia2 += "\t\t\"" + populacja + "\"" + Environment.NewLine;

                    // Jezeli nie pierwsza wklej ciąg cyfr mających
                    if (populacjaPop != "")
                    {
                        // Flushes the finished sample with the rows counted for it; the current
                        // row is counted only after this.
                        plik += "\tSampleName=\"" + populacjaPop + "\"" + Environment.NewLine +
                            "\tSampleSize=" + liczbaWierszy + Environment.NewLine +
                            "\tSampleData={" + Environment.NewLine +
                            twoLines + "}" + Environment.NewLine;

                        // Wyzeruj wartości populacji i liczbę wierszy
                        liczbaWierszy = 0;
                        twoLines = "";
                    }

                    // wpisaj hasło do wyszukiwania nowej populacji
                    populacjaPop = populacja;
                }

                // Kolejna populacja uznaje się wierszem
                liczbaWierszy++;

                // Both lines of the current individual
                pierwszaLinia = range[i, 4].ToString() + " 1";
                // The first line starts with the column 4 label and a fixed 1; the second is
                // indented with tabs.
                drugaLinia = "\t\t";

                // Locus count for this row only.
                liczbaLoci = 0;

                // Obsługa wszystkich obiektów w danym rzędzie
                for (j = 5; j <= colsNum + 1; j++)
                {
                    string mixedString = ""; // brudny strin z kolumny
                    bool wyjsc = false;

                    // Dla wszystkich następnych kolumn
                    try
                    {
                        // Same locus detection as the load: a header starts a locus, empty headers
                        // extend it, and the column past the end closes the last one.
                        mixedString = range[1, j].ToString();
                    }
                    catch (Exception)
                    {
                        if (ignoruj == false)
                            ignoruj = true;
                        wyjsc = true;
                    }

                    if (mixedString == null)
                    {
                        if (ignoruj == false)
                            ignoruj = true;

                        wyjsc = true;
                    }

                    // Starts at -1 for each row, so the first allele column brings it to 0.
                    punktyDanych++;

                    // Wyłącz obiekty jezeli ignoruj aktywny
                    if ((ignoruj == true && wyjsc == false) || j == colsNum + 1)
                    {
                        ignoruj = false;

                        // wyczyść zmienne dla kolejnego wpisu
                        alleleTablica = null;


                        System.Console.WriteLine("AT: " + i + " " + j);
                        // allele
                        if (punktyDanych == 2)
                        {
                            try
                            {
                                alleleTablica = new string[2];
                                // Empty cells become ?, matching MissingData in the profile.
                                alleleTablica[0] = (range[i, j - 2] == null) ? "?" : range[i, j - 2].ToString();
                                alleleTablica[1] = (range[i, j - 1] == null) ? "?" : range[i, j - 1].ToString();

                                pierwszaLinia += " " + alleleTablica[0];
                                drugaLinia += " " + alleleTablica[1];

                                // A two-column locus puts one allele on each line.
                                liczbaLoci++;
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (punktyDanych == 4)
                        {
                            try
                            {
                                alleleTablica = new string[4];
                                // A four-column locus is written as two loci: cells 1 and 3 go on
                                // the first line, 2 and 4 on the second, so liczbaLoci grows by 2.
                                alleleTablica[0] = (range[i, j - 4] == null) ? "?" : range[i, j - 4].ToString();
                                alleleTablica[1] = (range[i, j - 3] == null) ? "?" : range[i, j - 3].ToString();
                                alleleTablica[2] = (range[i, j - 2] == null) ? "?" : range[i, j - 2].ToString();
                                alleleTablica[3] = (range[i, j - 1] == null) ? "?" : range[i, j - 1].ToString();

                                pierwszaLinia += " " + alleleTablica[0];
                                drugaLinia += " " + alleleTablica[1];
                                pierwszaLinia += " " + alleleTablica[2];
                                drugaLinia += " " + alleleTablica[3];

                                liczbaLoci += 2;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // The header column at j starts the next locus and counts as 0.
                        punktyDanych = 0;
                    }

                    // Running maximum, so rows with gaps in their loci do not lower the count.
                    maksDlugosc = Math.Max(maksDlugosc, liczbaLoci);
                }


                // One progress step per row.
                bylo++;
                System.Windows.Forms.Application.DoEvents();
                progressBar1.Value = Convert.ToInt32(bylo);
            }

            // Try to enter last case name
            plik += "\tSampleName=\"" + populacjaPop + "\"" + Environment.NewLine +
                "\tSampleSize=" + (liczbaWierszy) + Environment.NewLine +
                "\tSampleData={" + Environment.NewLine +
                twoLines + pierwszaLinia + Environment.NewLine + drugaLinia + Environment.NewLine + "}" + Environment.NewLine;

            // Poprawne konczenie operacji ###
            progressBar1.Value = 0;

            // The last sample flushed just above already includes the final individual, whose
            // lines the loop only appends when another row follows. NbSamples and NbGroups come
            // from the lists collected during the load, not from this scan.
            plik = "[Profile]" + Environment.NewLine +
                Environment.NewLine +
                "Title=\"Microsatellite polimorpfism of " + maksDlugosc + " loci\"" + Environment.NewLine +
                "\tNbSamples= " + populacjeArr.Count + Environment.NewLine +
                "\tDataType= MICROSAT" + Environment.NewLine +
                "\tGenotypicData= 1" + Environment.NewLine +
                "\tGameticPhase= 0" + Environment.NewLine +
                "\tMissingData= \"?\"" + Environment.NewLine +
                "\tLocusSeparator= WHITESPACE" + Environment.NewLine +
                "[Data]" + Environment.NewLine +
                Environment.NewLine +
                "[[Samples]]" + Environment.NewLine +
                "#There are " + maksDlugosc + " loci" + Environment.NewLine + // dodaj loci
                "#The microsatellite alleles are expressed as the PCR fragment size" + Environment.NewLine + Environment.NewLine +
                plik + Environment.NewLine +
                "[[Structure]]" + Environment.NewLine +
                Environment.NewLine +
                "StructureName=\"New Edited Structure\"" + Environment.NewLine +
                "NbGroups=" + grupyArr.Count + Environment.NewLine +
                Environment.NewLine +
                linia2 + "}" + Environment.NewLine;

            // Close input workbook
            theWorkbook.Close(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);


            // The suggested name is the file last chosen in the open dialog plus .arp. Cancelling
            // discards the built text; the input workbook is already closed.
            saveFileDialog1.Filter = "ARP files (*.arp)|*.arp|All files (*.*)|*.*";
            saveFileDialog1.FileName = openFileDialog1.FileName + ".arp";
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            progressBar1.Value = 0;

            // Replaces any existing file at the chosen path.
            File.WriteAllText(saveFileDialog1.FileName, plik);
        }
    }
}
