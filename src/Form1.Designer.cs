namespace Program
{
    partial class Form1
    {
        /// Required designer variable.
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button fileChooser;
        public bool wczytanoDane = false;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ProgressBar progressBar1;

        public int[] female;
        public int fIndex = 0;

        public int[] male;
        public int mIndex = 0;

        public double bylo = 0;

        public Microsoft.Office.Interop.Excel.Application ExcelObj = null;
        public Microsoft.Office.Interop.Excel.Sheets sheets;
        public Microsoft.Office.Interop.Excel.Worksheet worksheet;

        /// <summary>
        /// Excel Data Array
        /// </summary>
        public object[,] range;

        /// <summary>
        /// Output - heterozygosity
        /// </summary>
        public double[,] wyjscie;

        /// <summary>
        /// Color indicator
        /// </summary>
        public int[,] colors;

        /// <summary>
        /// Output - roznorodnosc
        /// </summary>
        public double[,] wyjscieRozno;

        /// <summary>
        /// Output - slabe heterozygoty
        /// </summary>
        public double[,] wyjscieSlabe;

        /// <summary>
        /// Workbook object
        /// </summary>
        public Microsoft.Office.Interop.Excel.Workbook theWorkbookWyjscie;

        /// <summary>
        /// Workbook object sheets
        /// </summary>
        public Microsoft.Office.Interop.Excel.Sheets sheetsWyjscie;

        /// <summary>
        /// Main worksheet
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet worksheetWyjscie;

        /// <summary>
        /// Worksheet dal zmiennosci
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet worksheetWyjscie2;

        /// <summary>
        /// Worksheet dal slabych heterozygot
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet worksheetWyjscie3;

        /// <summary>
        /// ArrayList for 'Best combinations of parents - table 1'
        /// </summary>
        private System.Collections.ArrayList wsk1 = new System.Collections.ArrayList();

        /// <summary>
        /// ArrayList for 'Best combinations of parents - table 2'
        /// </summary>
        private System.Collections.ArrayList wsk2 = new System.Collections.ArrayList();

        /// <summary>
        /// ArrayList for 'Best combinations of parents - table 3'
        /// </summary>
        private System.Collections.ArrayList wsk3 = new System.Collections.ArrayList();

        /// <summary>
        /// External file dot separator
        /// </summary>
        private string dotSeparator;

        /// <summary>
        /// How many best values we have?
        /// </summary>
        private int iloscNajlepszych = 5;

        /// <summary>
        /// An arraylist of groups used in Arlequin conversion.
        /// </summary>
        private System.Collections.ArrayList grupyArr = new System.Collections.ArrayList();

        /// <summary>
        /// An array of populations used in Arlequin conversion.
        /// </summary>
        private System.Collections.ArrayList populacjeArr = new System.Collections.ArrayList();
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fileChooser = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.button5 = new System.Windows.Forms.Button();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fileChooser
            // 
            this.fileChooser.Location = new System.Drawing.Point(37, 22);
            this.fileChooser.Name = "fileChooser";
            this.fileChooser.Size = new System.Drawing.Size(203, 29);
            this.fileChooser.TabIndex = 0;
            this.fileChooser.Text = "Input file";
            this.fileChooser.UseVisualStyleBackColor = true;
            this.fileChooser.Click += new System.EventHandler(this.fileChooser_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(256, 27);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(322, 20);
            this.txtFileName.TabIndex = 1;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(37, 57);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(203, 31);
            this.button1.TabIndex = 2;
            this.button1.Text = "Load data";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(378, 213);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(203, 31);
            this.button4.TabIndex = 5;
            this.button4.Text = "Convert file to *.arp format";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(37, 300);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(541, 19);
            this.progressBar1.TabIndex = 6;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Location = new System.Drawing.Point(52, 106);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(95, 17);
            this.checkBox1.TabIndex = 8;
            this.checkBox1.Text = "Heterozygosity";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Location = new System.Drawing.Point(52, 129);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(174, 17);
            this.checkBox2.TabIndex = 9;
            this.checkBox2.Text = "Share of \"weak heterozygotes\"";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Location = new System.Drawing.Point(52, 152);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(94, 17);
            this.checkBox3.TabIndex = 10;
            this.checkBox3.Text = "Allelic diversity";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(37, 213);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(203, 31);
            this.button5.TabIndex = 11;
            this.button5.Text = "Generate output data";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4.Location = new System.Drawing.Point(52, 175);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(255, 17);
            this.checkBox4.TabIndex = 12;
            this.checkBox4.Text = "Best combinations of parents, number of values: ";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(303, 172);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(63, 20);
            this.textBox1.TabIndex = 13;
            this.textBox1.Text = "5";
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(37, 250);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(203, 32);
            this.button2.TabIndex = 14;
            this.button2.Text = "Generate *.arp file";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(619, 350);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.fileChooser);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Genassemblage 1.0";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
       }
        #endregion

    }
}
