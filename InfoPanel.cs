using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

namespace Astro {
    /// <summary>
    /// One set of chart data in the main window: the person or moment and its place, read into a
    /// TInfo, with its own buttons to open and save chart and location files.
    /// </summary>
    public class InfoPanel : GroupBox {
        /// <summary>
        /// Each panel has its own AstroLib for reading and writing its chart and location files.
        /// </summary>
        public AstroLib alib = new AstroLib();
        public TextBox NameBox, DateBox, TimeBox, DstBox, CityBox, StateBox, CountryBox, LatBox, LngBox, TzBox;
        public ComboBox SexBox;
        public Button OpenChartBtn, SaveChartBtn, OpenLocBtn, SaveLocBtn;
        public OpenFileDialog OpenDlg;
        public SaveFileDialog SaveDlg;
        private Label NameLbl, SexLbl, DateLbl, TimeLbl, DstLbl, CityLbl, StateLbl, CountryLbl, LatLbl, LngLbl, TzLbl;

        public InfoPanel() {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the fields; a field that does not read as a number or date throws a
        /// FormatException that names it.
        /// </summary>
        public TInfo GetInfo() {
            TInfo info = new TInfo();
            info.Name = NameBox.Text;
            info.MF = SexBox.SelectedIndex;
            DateTime d;
            // The pattern needs a four-digit year but allows one or two digits for month and day,
            // so "2000-1-1" and "2000-01-01" both parse.
            if (!DateTime.TryParseExact(DateBox.Text, "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) { throw new FormatException(DateLbl.Text + ": " + DateBox.Text); }
            // HMS carries year, month and day here. SetInfo writes them back in the same order as
            // "y-m-d".
            info.Date = new HMS { Hr = d.Year, Min = d.Month, Sec = d.Day };
            TimeSpan t;
            // Seconds may be left out: "9:05" reads as 9:05:00.
            if (!TimeSpan.TryParseExact(TimeBox.Text, new[] { "h\\:m\\:s", "h\\:m" }, CultureInfo.InvariantCulture, out t)) { throw new FormatException(TimeLbl.Text + ": " + TimeBox.Text); }
            info.Time = new HMS { Hr = t.Hours, Min = t.Minutes, Sec = t.Seconds };
            // The value is cut toward zero, so "1.5" becomes 1 and "-0.5" becomes 0. The time zone
            // below is cut the same way.
            info.DST = (int)Number(DstBox, DstLbl);
            info.Place = GetLoc();
            return info;
        }

        public TLocData GetLoc() {
            return new TLocData { City = CityBox.Text, State = StateBox.Text, Country = CountryBox.Text, Lat = Number(LatBox, LatLbl), Lng = Number(LngBox, LngLbl), TZ = (int)Number(TzBox, TzLbl) };
        }

        public void SetInfo(TInfo info) {
            NameBox.Text = info.Name;
            // Only indices the combo box holds, or -1, can be set. A saved value outside that
            // range throws here.
            SexBox.SelectedIndex = info.MF;
            DateBox.Text = info.Date.Hr + "-" + info.Date.Min + "-" + info.Date.Sec;
            TimeBox.Text = info.Time.Hr + ":" + info.Time.Min + ":" + info.Time.Sec;
            DstBox.Text = info.DST.ToString();
            SetLoc(info.Place);
        }

        public void SetLoc(TLocData loc) {
            CityBox.Text = loc.City;
            StateBox.Text = loc.State;
            CountryBox.Text = loc.Country;
            // Latitude and longitude are written in the invariant culture so that Number reads
            // them back with a dot separator under any user locale.
            LatBox.Text = loc.Lat.ToString(CultureInfo.InvariantCulture);
            LngBox.Text = loc.Lng.ToString(CultureInfo.InvariantCulture);
            TzBox.Text = loc.TZ.ToString();
        }

        /// <summary>
        /// The exception message pairs the label with the text, e.g. "Latitude (N +): abc", so the
        /// user sees which field failed.
        /// </summary>
        private double Number(TextBox box, Label lbl) {
            double v;
            if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) { throw new FormatException(lbl.Text + ": " + box.Text); }
            return v;
        }

        void OpenChart(object sender, EventArgs e) {
            // The chart and location buttons share this dialog, so it starts in whichever folder
            // was used last.
            if (OpenDlg.ShowDialog(this) == DialogResult.OK) { SetInfo(alib.RdTInfo(OpenDlg.FileName)); }
        }

        void SaveChart(object sender, EventArgs e) {
            TInfo info;
            // The fields are read before the dialog opens, so an unreadable field never leads to
            // choosing a file.
            try { info = GetInfo(); } catch (FormatException ex) { MessageBox.Show(this, ex.Message, "Not a number"); return; }
            if (SaveDlg.ShowDialog(this) == DialogResult.OK) { alib.WrTInfo(SaveDlg.FileName, info); }
        }

        void OpenLoc(object sender, EventArgs e) {
            if (OpenDlg.ShowDialog(this) == DialogResult.OK) { SetLoc(alib.RdTLoc(OpenDlg.FileName)); }
        }

        void SaveLoc(object sender, EventArgs e) {
            TLocData loc;
            try { loc = GetLoc(); } catch (FormatException ex) { MessageBox.Show(this, ex.Message, "Not a number"); return; }
            if (SaveDlg.ShowDialog(this) == DialogResult.OK) { alib.WrTLoc(SaveDlg.FileName, loc); }
        }

        void InitializeComponent() {
            NameLbl = new Label();
            SexLbl = new Label();
            DateLbl = new Label();
            TimeLbl = new Label();
            DstLbl = new Label();
            CityLbl = new Label();
            StateLbl = new Label();
            CountryLbl = new Label();
            LatLbl = new Label();
            LngLbl = new Label();
            TzLbl = new Label();
            NameBox = new TextBox();
            SexBox = new ComboBox();
            DateBox = new TextBox();
            TimeBox = new TextBox();
            DstBox = new TextBox();
            CityBox = new TextBox();
            StateBox = new TextBox();
            CountryBox = new TextBox();
            LatBox = new TextBox();
            LngBox = new TextBox();
            TzBox = new TextBox();
            OpenChartBtn = new Button();
            SaveChartBtn = new Button();
            OpenLocBtn = new Button();
            SaveLocBtn = new Button();
            OpenDlg = new OpenFileDialog();
            SaveDlg = new SaveFileDialog();
            SuspendLayout();
            NameLbl.AutoSize = true;
            NameLbl.Location = new Point(8, 23);
            NameLbl.Text = "Name";
            SexLbl.AutoSize = true;
            SexLbl.Location = new Point(8, 49);
            SexLbl.Text = "Sex";
            DateLbl.AutoSize = true;
            DateLbl.Location = new Point(8, 75);
            DateLbl.Text = "Date (y-m-d)";
            TimeLbl.AutoSize = true;
            TimeLbl.Location = new Point(8, 101);
            TimeLbl.Text = "Time (h:m:s)";
            DstLbl.AutoSize = true;
            DstLbl.Location = new Point(8, 127);
            DstLbl.Text = "DST (hours)";
            CityLbl.AutoSize = true;
            CityLbl.Location = new Point(8, 153);
            CityLbl.Text = "City";
            StateLbl.AutoSize = true;
            StateLbl.Location = new Point(8, 179);
            StateLbl.Text = "State";
            CountryLbl.AutoSize = true;
            CountryLbl.Location = new Point(8, 205);
            CountryLbl.Text = "Country";
            LatLbl.AutoSize = true;
            LatLbl.Location = new Point(8, 231);
            LatLbl.Text = "Latitude (N +)";
            LngLbl.AutoSize = true;
            LngLbl.Location = new Point(8, 257);
            LngLbl.Text = "Longitude (E +)";
            TzLbl.AutoSize = true;
            TzLbl.Location = new Point(8, 283);
            TzLbl.Text = "Time zone (E +)";
            NameBox.Location = new Point(110, 20);
            NameBox.Size = new Size(176, 20);
            NameBox.TabIndex = 0;
            SexBox.DropDownStyle = ComboBoxStyle.DropDownList;
            SexBox.Items.AddRange(new object[] { "M", "F", "O" });
            SexBox.Location = new Point(110, 46);
            SexBox.Size = new Size(60, 21);
            SexBox.TabIndex = 1;
            SexBox.SelectedIndex = 0;
            DateBox.Location = new Point(110, 72);
            DateBox.Size = new Size(176, 20);
            DateBox.TabIndex = 2;
            DateBox.Text = "2000-1-1";
            TimeBox.Location = new Point(110, 98);
            TimeBox.Size = new Size(176, 20);
            TimeBox.TabIndex = 3;
            TimeBox.Text = "12:00:00";
            DstBox.Location = new Point(110, 124);
            DstBox.Size = new Size(176, 20);
            DstBox.TabIndex = 4;
            DstBox.Text = "0";
            CityBox.Location = new Point(110, 150);
            CityBox.Size = new Size(176, 20);
            CityBox.TabIndex = 5;
            StateBox.Location = new Point(110, 176);
            StateBox.Size = new Size(176, 20);
            StateBox.TabIndex = 6;
            CountryBox.Location = new Point(110, 202);
            CountryBox.Size = new Size(176, 20);
            CountryBox.TabIndex = 7;
            LatBox.Location = new Point(110, 228);
            LatBox.Size = new Size(176, 20);
            LatBox.TabIndex = 8;
            LatBox.Text = "0";
            LngBox.Location = new Point(110, 254);
            LngBox.Size = new Size(176, 20);
            LngBox.TabIndex = 9;
            LngBox.Text = "0";
            TzBox.Location = new Point(110, 280);
            TzBox.Size = new Size(176, 20);
            TzBox.TabIndex = 10;
            TzBox.Text = "0";
            OpenChartBtn.Location = new Point(8, 310);
            OpenChartBtn.Size = new Size(136, 23);
            OpenChartBtn.TabIndex = 11;
            OpenChartBtn.Text = "Open chart...";
            OpenChartBtn.Click += new EventHandler(OpenChart);
            SaveChartBtn.Location = new Point(150, 310);
            SaveChartBtn.Size = new Size(136, 23);
            SaveChartBtn.TabIndex = 12;
            SaveChartBtn.Text = "Save chart...";
            SaveChartBtn.Click += new EventHandler(SaveChart);
            OpenLocBtn.Location = new Point(8, 338);
            OpenLocBtn.Size = new Size(136, 23);
            OpenLocBtn.TabIndex = 13;
            OpenLocBtn.Text = "Open location...";
            OpenLocBtn.Click += new EventHandler(OpenLoc);
            SaveLocBtn.Location = new Point(150, 338);
            SaveLocBtn.Size = new Size(136, 23);
            SaveLocBtn.TabIndex = 14;
            SaveLocBtn.Text = "Save location...";
            SaveLocBtn.Click += new EventHandler(SaveLoc);
            Controls.AddRange(new Control[] { NameLbl, SexLbl, DateLbl, TimeLbl, DstLbl, CityLbl, StateLbl, CountryLbl, LatLbl, LngLbl, TzLbl,
                NameBox, SexBox, DateBox, TimeBox, DstBox, CityBox, StateBox, CountryBox, LatBox, LngBox, TzBox, OpenChartBtn, SaveChartBtn, OpenLocBtn, SaveLocBtn });
            Size = new Size(296, 372);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
