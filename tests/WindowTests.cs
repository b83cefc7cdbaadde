/*
 * Drives the main window the way a user would: it clicks buttons, picks list entries and answers
 * the modal dialogs those clicks open, then checks the chart window, the kept selections, the
 * saved files and the printed output. Each test gets a fresh window built after the settings file
 * is deleted, with two known charts in its panels, and Dispose closes the windows and deletes the
 * file again. Answer schedules its reply on a timer before the click that opens a modal window, so
 * the reply runs inside that window's message loop. Paint reads the chart window's private picture
 * boxes by field name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Astro;
using Xunit;

/// <summary>
/// The program as its users run it: the main window's own controls, the windows and dialogs they
/// open, the files they write and the printer.
/// </summary>
public class WindowTests : IDisposable
{
    readonly MainWin win;

    public WindowTests()
    {
        // Deleting the settings file makes the window start from its default body and aspect
        // lists.
        File.Delete(MainWin.CfgFile);
        win = new MainWin();
        win.Show();
        // Lets the freshly shown window handle its waiting messages before the panels are filled.
        Application.DoEvents();
        win.First.SetInfo(ChartTests.Greenwich2000());
        win.Second.SetInfo(ChartTests.Chart("Second", 1990, 3, 10, 8, 30, 40.7128, -74.006, -5, 0));
    }

    public void Dispose()
    {
        win.LastWin?.Close();
        win.Close();
        File.Delete(MainWin.CfgFile);
    }

    /// <summary>
    /// Answers the next modal window (dialog or message box) once it is up.
    /// </summary>
    static void Answer(Action<Form> act)
    {
        // A Windows Forms timer ticks on the UI thread, so it fires while the modal window's loop
        // runs; it stops itself and acts once, on the newest open form.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) => { timer.Stop(); act(Application.OpenForms.Cast<Form>().Last()); };
        timer.Start();
    }

    static void Accept(Form dialog) { ((IButtonControl)dialog.AcceptButton).PerformClick(); }

    /// <summary>
    /// Saves through the first panel's button and opens the file through the second's.
    /// </summary>
    TInfo SaveAndOpen(string extension, Button save, Button open)
    {
        // A GUID name gives each round trip its own temporary file.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        win.First.SaveDlg.FileName = file;
        Answer(Accept);
        save.PerformClick();
        win.Second.OpenDlg.FileName = file;
        Answer(Accept);
        open.PerformClick();
        File.Delete(file);
        // The chart read back is taken from the second panel, so the round trip carries data from
        // the first panel to the second.
        return win.Second.GetInfo();
    }

    /// <summary>
    /// Paints one of the chart window's pictures and counts its dark and coloured pixels.
    /// </summary>
    static int[] Paint(ChartWin cw, string picture)
    {
        // The picture boxes are private fields, reached by reflection through their names.
        var pic = (PictureBox)typeof(ChartWin).GetField(picture, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cw);
        var bmp = new Bitmap(780, 430);
        pic.DrawToBitmap(bmp, new Rectangle(0, 0, 780, 430));
        int dark = 0, colour = 0;
        // Only every other pixel in each direction is read, about 390 by 215 samples, which the
        // thresholds in the tests count against.
        for (int x = 0; x < bmp.Width; x += 2)
            for (int y = 0; y < bmp.Height; y += 2)
            {
                Color c = bmp.GetPixel(x, y);
                if (c.GetBrightness() < 0.5) { dark++; }
                // Colour means strongly saturated and not near white.
                if (c.GetSaturation() > 0.5 && c.GetBrightness() < 0.9) { colour++; }
            }
        return new[] { dark, colour };
    }

    [Fact]
    public void StartOpensTheMainWindow()
    {
        Form shown = null;
        // The fixture's own window is already open, so Last picks the newer window that Main
        // shows.
        Answer(f => { shown = f; f.Close(); });
        Program.Main();
        Assert.IsType<MainWin>(shown);
        Assert.Equal("Astro", shown.Text);
        // Seventeen entries cover house system indices 0 to 16, as used by the chart tests.
        Assert.Equal(17, ((MainWin)shown).HouseBox.Items.Count);
    }

    [Fact]
    public void NatalChartOpensWithWheelGridAndSummary()
    {
        // Index 4 is the house system the chart tests call Placidus.
        win.HouseBox.SelectedIndex = 4;
        win.ChartBtn.PerformClick();
        Assert.Equal("Natal Chart: J2000", win.LastWin.Text);
        Assert.Equal(0, win.LastWin.ctype);
        int[] wheel = Paint(win.LastWin, "ChtPic");
        Assert.True(wheel[0] > 2000 && wheel[1] > 200, "wheel " + wheel[0] + " " + wheel[1]);
        Assert.True(Paint(win.LastWin, "AspPic")[0] > 1000);
        Assert.True(Paint(win.LastWin, "SummPic")[0] > 1000);
    }

    [Fact]
    public void DatabaseSummaryOpensWhenChosen()
    {
        win.UseDbBox.Checked = true;
        win.ChartBtn.PerformClick();
        Assert.Equal(1, win.LastWin.usedb);
        Assert.True(Paint(win.LastWin, "SummPic")[0] > 1000);
    }

    [Fact]
    public void FieldThatIsNotANumberIsReportedAndNoChartOpens()
    {
        win.First.LatBox.Text = "north";
        Form message = null;
        Answer(f => { message = f; f.Close(); });
        win.ChartBtn.PerformClick();
        Assert.Equal("Not a number", message.Text);
        Assert.Null(win.LastWin);
    }

    [Theory]
    [InlineData(1, "Synastry Chart: J2000")]
    [InlineData(2, "Transit Chart: J2000")]
    [InlineData(3, "Secondary Progressed Chart: J2000")]
    public void TwoChartTypesOpenWithWheelGridAndSummary(int type, string title)
    {
        win.TypeBox.SelectedIndex = type;
        win.ChartBtn.PerformClick();
        Assert.Equal(title, win.LastWin.Text);
        TInfo second = win.LastWin.inf2;
        Assert.Equal("Second", second.Name);
        Assert.True(Paint(win.LastWin, "ChtPic")[1] > 200);
        Assert.True(Paint(win.LastWin, "AspPic")[0] > 1000);
        Assert.True(Paint(win.LastWin, "SummPic")[0] > 1000);
    }

    [Fact]
    public void BodiesDialogChangesTheList()
    {
        Answer(f => { ((CheckBox)f.Controls["Moon"]).Checked = false; ((CheckBox)f.Controls["Vesta"]).Checked = true; Accept(f); });
        win.ObjectsBtn.PerformClick();
        // The default list is 0 to 11: unchecking the Moon drops 1 and checking Vesta adds 19, and
        // the list stays in ascending order.
        Assert.Equal(new[] { 0, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 19 }, win.olist);
        // Cancel keeps the list as it is.
        Answer(f => { ((CheckBox)f.Controls["Sun"]).Checked = false; ((IButtonControl)f.CancelButton).PerformClick(); });
        win.ObjectsBtn.PerformClick();
        Assert.Contains(0, win.olist);
    }

    [Fact]
    public void AspectsDialogChangesTheList()
    {
        Answer(f => { ((CheckBox)f.Controls["Opposition"]).Checked = false; ((CheckBox)f.Controls["Quintile"]).Checked = true; f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(); });
        win.AspectsBtn.PerformClick();
        // The default aspect list is {1, 6, 8, 10, 15}; Opposition is 15 and Quintile adds 7.
        Assert.Equal(new[] { 1, 6, 7, 8, 10 }, win.alist);
    }

    [Fact]
    public void SelectionsAreKeptBetweenRuns()
    {
        Answer(f => { ((CheckBox)f.Controls["Chiron"]).Checked = true; Accept(f); });
        win.ObjectsBtn.PerformClick();
        win.alist.Remove(15);
        win.Close();
        var again = new MainWin();
        // The new window must read back what the closed one kept, so both lists have to be stored
        // by the time Close returns.
        Assert.Equal(win.olist, again.olist);
        Assert.Equal(new[] { 1, 6, 8, 10 }, again.alist);
        again.Dispose();
    }

    [Fact]
    public void ChartFileIsSavedAndOpenedAgain()
    {
        win.First.SexBox.SelectedIndex = 1;
        win.First.DstBox.Text = "1";
        TInfo read = SaveAndOpen(".cht", win.First.SaveChartBtn, win.Second.OpenChartBtn);
        Assert.Equal("J2000", read.Name);
        Assert.Equal(1, read.MF);
        Assert.Equal(1, read.DST);
        // The date's year, month and day sit in Hr, Min and Sec, and Sec is a double, so every
        // value is compared as a double.
        Assert.Equal(new double[] { 2000, 1, 1, 12, 51.4769 }, new double[] { read.Date.Hr, read.Date.Min, read.Date.Sec, read.Time.Hr, read.Place.Lat });
    }

    [Fact]
    public void LocationFileIsSavedAndOpenedAgain()
    {
        win.First.SetLoc(new TLocData { City = "Sydney", State = "NSW", Country = "Australia", Lat = -33.87, Lng = 151.21, TZ = 10 });
        TInfo read = SaveAndOpen(".loc", win.First.SaveLocBtn, win.Second.OpenLocBtn);
        // A location file replaces only the place, so the second panel keeps its own name.
        Assert.Equal("Second", read.Name);
        Assert.Equal(new object[] { "Sydney", "NSW", "Australia", -33.87, 151.21, 10 },
            new object[] { read.Place.City, read.Place.State, read.Place.Country, read.Place.Lat, read.Place.Lng, read.Place.TZ });
    }

    [Fact]
    public void PrintSendsTheChartToThePrinter()
    {
        string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
        Directory.CreateDirectory(pdfs);
        int before = Directory.GetFiles(pdfs, "*.pdf").Length;
        // Printing is disabled until a chart has been made.
        Assert.False(win.PrintBtn.Enabled);
        win.ChartBtn.PerformClick();
        Answer(Accept);
        win.PrintBtn.PerformClick();
        // Waits up to 120 times 500 ms, one minute, for a new PDF to appear in the folder.
        for (int i = 0; i < 120 && Directory.GetFiles(pdfs, "*.pdf").Length == before; i++) { System.Threading.Thread.Sleep(500); }
        FileInfo page = new DirectoryInfo(pdfs).GetFiles("*.pdf").OrderBy(f => f.LastWriteTime).Last();
        Assert.Equal(before + 1, Directory.GetFiles(pdfs, "*.pdf").Length);
        // The newest PDF must hold more than 5000 bytes.
        Assert.True(page.Length > 5000);
    }
}
