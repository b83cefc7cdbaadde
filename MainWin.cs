using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Astro {
    /// <summary>
    /// The main window: two sets of chart data, the house system and chart type, and the buttons
    /// that open the chart windows and the body and aspect dialogs. The body and aspect lists are
    /// kept between runs in Astro.cfg beside the program.
    /// </summary>
    public class MainWin : Form {
        public AstroLib alib = new AstroLib();
        public List<int> olist, alist;
        public ChartWin LastWin;
        public InfoPanel First, Second;
        public ComboBox HouseBox, TypeBox;
        public CheckBox UseDbBox;
        public Button ChartBtn, ObjectsBtn, AspectsBtn, PrintBtn;
        public PrintDialog PrintDlg;
        private Label HouseLbl, TypeLbl;
        /// <summary>
        /// The file is resolved beside the assembly, not in the current directory, so it is found
        /// however the program is started.
        /// </summary>
        public static readonly string CfgFile = Path.Combine(Path.GetDirectoryName(typeof(MainWin).Assembly.Location), "Astro.cfg");

        public MainWin() {
            InitializeComponent();
            // The file must have at least two lines, bodies then aspects. With a single line,
            // cfg[1] throws.
            string[] cfg = File.Exists(CfgFile) ? File.ReadAllLines(CfgFile) : new[] { "11111111111100000000", "100001010100001" };
            olist = alib.Ostr2Lst(cfg[0]);
            alist = alib.Astr2Lst(cfg[1]);
        }

        protected override void OnFormClosed(FormClosedEventArgs e) {
            // The lists handed to the dialogs are the same objects saved here, so whatever they
            // hold at closing is kept.
            File.WriteAllLines(CfgFile, new[] { alib.Olst2Str(olist), alib.Alst2Str(alist) });
            base.OnFormClosed(e);
        }

        void Chart(object sender, EventArgs e) {
            TInfo inf, inf2 = new TInfo();
            int ctype = TypeBox.SelectedIndex, usedb = UseDbBox.Checked ? 1 : 0;
            try {
                inf = First.GetInfo();
                // The second panel is read only for two-chart types, so its fields may hold
                // anything while a single chart is drawn.
                if (ctype > 0) { inf2 = Second.GetInfo(); }
            } catch (FormatException ex) { MessageBox.Show(this, ex.Message, "Not a number"); return; }
            if (ctype == 0) { LastWin = new ChartWin(inf, olist, alist, HouseBox.SelectedIndex, usedb, Font); }
            else { LastWin = new ChartWin(inf, inf2, olist, alist, HouseBox.SelectedIndex, ctype, usedb, Font); }
            // TypeBox items come from alib.CType, so its index also picks the title.
            LastWin.Text = alib.CType[ctype] + " Chart: " + inf.Name;
            LastWin.Show();
            // Print uses LastWin, so the button stays disabled until a chart window exists.
            PrintBtn.Enabled = true;
        }

        void Objects(object sender, EventArgs e) {
            using (ChartOpts dlg = new ChartOpts(olist)) { dlg.ShowDialog(this); }
        }

        void Aspects(object sender, EventArgs e) {
            using (AspectOpts dlg = new AspectOpts(alist)) { dlg.ShowDialog(this); }
        }

        void Print(object sender, EventArgs e) {
            PrintDlg.Document = LastWin.Printdoc;
            if (PrintDlg.ShowDialog(this) == DialogResult.OK) { LastWin.Printdoc.Print(); }
        }

        void InitializeComponent() {
            First = new InfoPanel();
            Second = new InfoPanel();
            HouseLbl = new Label();
            HouseBox = new ComboBox();
            TypeLbl = new Label();
            TypeBox = new ComboBox();
            UseDbBox = new CheckBox();
            ChartBtn = new Button();
            ObjectsBtn = new Button();
            AspectsBtn = new Button();
            PrintBtn = new Button();
            PrintDlg = new PrintDialog();
            SuspendLayout();
            First.Location = new Point(12, 12);
            First.TabIndex = 0;
            First.Text = "First chart (natal, first person)";
            Second.Location = new Point(320, 12);
            Second.TabIndex = 1;
            Second.Text = "Second chart (person, transit, progressed to)";
            HouseLbl.AutoSize = true;
            HouseLbl.Location = new Point(12, 397);
            HouseLbl.Text = "Houses";
            HouseBox.DropDownStyle = ComboBoxStyle.DropDownList;
            HouseBox.Items.AddRange(alib.HType);
            HouseBox.Location = new Point(70, 394);
            HouseBox.Size = new Size(130, 21);
            HouseBox.TabIndex = 2;
            HouseBox.SelectedIndex = 4;
            TypeLbl.AutoSize = true;
            TypeLbl.Location = new Point(212, 397);
            TypeLbl.Text = "Chart type";
            TypeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            TypeBox.Items.AddRange(alib.CType);
            TypeBox.Location = new Point(280, 394);
            TypeBox.Size = new Size(170, 21);
            TypeBox.TabIndex = 3;
            TypeBox.SelectedIndex = 0;
            UseDbBox.AutoSize = true;
            UseDbBox.Location = new Point(470, 396);
            UseDbBox.TabIndex = 4;
            UseDbBox.Text = "Use database";
            ChartBtn.Location = new Point(12, 428);
            ChartBtn.Size = new Size(140, 23);
            ChartBtn.TabIndex = 5;
            ChartBtn.Text = "Chart";
            ChartBtn.Click += new EventHandler(Chart);
            ObjectsBtn.Location = new Point(166, 428);
            ObjectsBtn.Size = new Size(140, 23);
            ObjectsBtn.TabIndex = 6;
            ObjectsBtn.Text = "Objects...";
            ObjectsBtn.Click += new EventHandler(Objects);
            AspectsBtn.Location = new Point(320, 428);
            AspectsBtn.Size = new Size(140, 23);
            AspectsBtn.TabIndex = 7;
            AspectsBtn.Text = "Aspects...";
            AspectsBtn.Click += new EventHandler(Aspects);
            PrintBtn.Enabled = false;
            PrintBtn.Location = new Point(474, 428);
            PrintBtn.Size = new Size(140, 23);
            PrintBtn.TabIndex = 8;
            PrintBtn.Text = "Print...";
            PrintBtn.Click += new EventHandler(Print);
            AcceptButton = ChartBtn;
            ClientSize = new Size(628, 463);
            Controls.AddRange(new Control[] { First, Second, HouseLbl, HouseBox, TypeLbl, TypeBox, UseDbBox, ChartBtn, ObjectsBtn, AspectsBtn, PrintBtn });
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "MainWin";
            Text = "Astro";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
