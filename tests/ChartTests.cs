/*
 * Checks AstroLib's text and drawn output against fixed moments: body and angle longitudes read
 * back from the chart data column, labelled clock times, summary passages, house cusps for each
 * house system, eclipse notes, progressed dates and glyphs on rendered wheels. Chart builds every
 * test moment, and Longitudes, Hours and Near turn the text into degrees or hours and compare
 * angles around the circle. Reds, Glyph and Differences count red or mismatched pixels in chosen
 * regions of bitmaps. Parallel test runs are turned off for the whole assembly, so these tests and
 * the window tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Text.RegularExpressions;
using Astro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// AstroLib's charts and summaries, through its public methods, for known moments.
/// </summary>
public class ChartTests
{
    public const string Signs = "\u2648\u2649\u264A\u264B\u264C\u264D\u264E\u264F\u2650\u2651\u2652\u2653";
    readonly AstroLib lib = new AstroLib();
    /// <summary>
    /// Body indices 0 to 19, the full list the summaries are asked for.
    /// </summary>
    static readonly List<int> All = Enumerable.Range(0, 20).ToList();
    static readonly List<int> Major = new List<int> { 1, 6, 8, 10, 15 };

    public static TInfo Chart(string name, int y, int m, int d, int hr, int min, double lat, double lng, int tz, int dst)
    {
        // The date's year, month and day go into the Hr, Min and Sec fields of an HMS, and tz and
        // dst are whole hours stored as given; the place names are fixed short strings.
        return new TInfo { Name = name, Date = new HMS { Hr = y, Min = m, Sec = d }, Time = new HMS { Hr = hr, Min = min }, DST = dst,
            Place = new TLocData { City = "C", State = "S", Country = "K", Lat = lat, Lng = lng, TZ = tz } };
    }

    /// <summary>
    /// Noon on 1 January 2000 at Greenwich, zone 0 without daylight saving: the moment the
    /// published longitudes and angles in the tests are given for.
    /// </summary>
    public static TInfo Greenwich2000() { return Chart("J2000", 2000, 1, 1, 12, 0, 51.4769, 0.0, 0, 0); }

    /// <summary>
    /// The longitude of each body line of the data column ("X: 10♑23..."), by line order.
    /// </summary>
    static List<double> Longitudes(string column)
    {
        // Matches lines of one character, a colon and a space, an optional "[Rx] ", then degrees,
        // a sign glyph and two-digit minutes; "10♑23" gives 9 * 30 + 10 + 23 / 60 = 280.383.
        return Regex.Matches(column, @"^.: (?:\[Rx\] )?(\d+)(.)(\d\d)", RegexOptions.Multiline).Cast<Match>()
            .Select(m => Signs.IndexOf(m.Groups[2].Value) * 30 + int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[3].Value) / 60.0).ToList();
    }

    static double Hours(string text, string label)
    {
        // The label is part of the pattern, so "Rise" and "Set" each find only their own field; a
        // missing label fails the test and shows the whole text.
        Match m = Regex.Match(text, label + @": (\d+):(\d\d):(\d\d)");
        Assert.True(m.Success, label + " not in " + text);
        // Turns H:MM:SS into decimal hours; "8:06:00" gives 8 + 6 / 60 = 8.1.
        return int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[2].Value) / 60.0 + int.Parse(m.Groups[3].Value) / 3600.0;
    }

    static void Near(double expected, double actual, double tolerance)
    {
        // C#'s % keeps the sign of its left side, so adding 540 before the second % keeps the
        // value positive and the result falls in [-180, 180); expected 359 and actual 1 give (-358
        // + 540) % 360 - 180 = 2.
        double diff = Math.Abs(((actual - expected) % 360 + 540) % 360 - 180);
        Assert.True(diff <= tolerance, "expected " + expected + " got " + actual);
    }

    [Fact]
    public void NatalChartPutsTheBodiesWhereTheyWere()
    {
        // Published geocentric longitudes for 2000 January 1, 12:00 UT.
        double[] published = { 280.37, 223.32, 271.89, 241.57, 327.96, 25.25, 40.40, 314.81, 303.19, 251.45,
            252.46, 183.79, 123.54, 278.66, 246.00 };
        // Bodies 0 to 9 and 15 to 19, fifteen in all, in the order of the published list, so the
        // column's lines must come out in this order too.
        List<int> bodies = Enumerable.Range(0, 10).Concat(Enumerable.Range(15, 5)).ToList();
        List<double> found = Longitudes(lib.MkChtStr(Greenwich2000(), bodies, Major, 0, 0));
        Assert.Equal(published.Length, found.Count);
        for (int k = 0; k < published.Length; k++) { Near(published[k], found[k], 1.0); }
    }

    [Fact]
    public void NatalChartGivesTimeAnglesAndDaylight()
    {
        string s = lib.MkChtStr(Greenwich2000(), new List<int> { 10, 11, 12 }, Major, 0, 0);
        Assert.Contains("Sat, 1Jan2000", s);
        // The trailing space keeps a fractional Julian day from matching: the J2000 noon moment
        // must be exactly 2451545.
        Assert.Contains("JD: 2451545 ", s);
        // Hours times 15 are degrees, so Near also handles a wrap at 24 hours; 0.01 degree is 2.4
        // seconds of time, and 18.697 h is 280.455 degrees.
        Near(18.697 * 15, Hours(s, "LST") * 15, 0.01);
        // Bodies 10, 11 and 12 were asked for, and their lines come back in that order.
        List<double> angles = Longitudes(s);
        Near(24.28, angles[0], 0.1);   // Ascendant
        Near(279.60, angles[1], 0.1);  // Midheaven
        Near(188.47, angles[2], 0.1);  // Vertex, where the prime vertical meets the ecliptic in the west
        // 8.08 to 8.13 hours is about 8:04:48 to 8:07:48 UT.
        Assert.InRange(Hours(s, "Rise"), 8.08, 8.13);
        Assert.InRange(Hours(s, "Set"), 15.98, 16.04);

        // West of Greenwich with daylight saving, late in the evening: the local date's weekday,
        // and sunrise and sunset in local clock time.
        string ny = lib.MkChtStr(Chart("NY", 1990, 7, 4, 23, 30, 40.7128, -74.006, -5, 1), new List<int> { 0 }, Major, 0, 0);
        Assert.Contains("Wed, 4Jul1990", ny);
        // 23:30 in zone -5 with an hour of daylight saving is 03:30 UT on 5 July, so the Julian
        // day is 2448077.5 + 3.5 / 24 = 2448077.6458, while the weekday above follows the local
        // date.
        Assert.Contains("JD: 2448077.6458 ", ny);
        Assert.InRange(Hours(ny, "LST"), 17.42, 17.43);
        Assert.InRange(Hours(ny, "Rise"), 5.48, 5.53);
        Assert.InRange(Hours(ny, "Set"), 20.48, 20.53);
    }

    [Fact]
    public void SummaryNamesDignitiesAndTheChineseYear()
    {
        // The last argument is the house system index, the same index that HType is read with in
        // the house test.
        string s = lib.Interpret(Chart("H", 1990, 3, 10, 12, 0, 0.0, 0.0, 0, 0), All, Major, 0);
        Assert.Contains("Saturday, 10 March 1990", s);
        Assert.Contains("Chinese Year of the Horse began 26 January", s);
        Assert.Contains("DST= 0   Begins: 1 April and Ends: 28 October", s);
        Assert.Contains("Pisces{Compassionate}(Negative Mutable Water)", s);
        // Saturn in Capricorn rules its own sign; the Sun in Pisces is in no dignity.
        Assert.Matches(@"Saturn: \[Primary Ruler\] Capricorn", s);
        Assert.Matches(@"Sun: Pisces", s);
    }

    [Fact]
    public void EveryHouseSystemGivesTwelveCuspsAndABodyInEachHouseItCrosses()
    {
        // House system indices 1 to 16; each one must yield exactly twelve cusp lines in "House N
        // [Sgn D:MM:SS]" form and no NaN, and a failure names the system through HType.
        for (int hs = 1; hs <= 16; hs++)
        {
            string s = lib.Interpret(Greenwich2000(), All, Major, hs);
            MatchCollection cusps = Regex.Matches(s, @"    House (\d+) \[(\w{3}) (\d+):(\d\d):(\d\d)\]");
            Assert.True(cusps.Count == 12 && !s.Contains("NaN"), lib.HType[hs]);
        }
        // Equal houses run on from the Ascendant in 30 degree steps; whole signs start each sign.
        string equal = lib.Interpret(Greenwich2000(), All, Major, 1);
        // The Ascendant of 24.28 degrees is Aries 24:16, and each equal cusp adds 30 degrees, so
        // house 12 comes back to Pisces 24:16.
        Assert.Contains("House 1 [Ari 24:16", equal);
        Assert.Contains("House 2 [Tau 24:16", equal);
        Assert.Contains("House 12 [Pis 24:16", equal);
        string whole = lib.Interpret(Greenwich2000(), All, Major, 14);
        // With the Ascendant in Aries, whole signs put house 1 at 0 Aries and house 7, six signs
        // on, at 0 Libra.
        Assert.Contains("House 1 [Ari 0:00:00]", whole);
        Assert.Contains("House 7 [Lib 0:00:00]", whole);
        // Placidus: Mars at 28 Aquarius lies in the twelfth house, which runs from 27 Aquarius
        // past 0 Aries to 24 Aries.
        string placidus = lib.Interpret(Greenwich2000(), All, Major, 4);
        Assert.Contains("House 12 [Aqu 27:", placidus);
        Assert.Matches(@"Mars: Aquarius 28:\d\d:\d\d / 12th House", placidus);
        Assert.Matches(@"\u2642: 28\u2652\d\d/Hs12", lib.MkChtStr(Greenwich2000(), All, Major, 4, 0));
        TInfo g = Greenwich2000();
        Assert.Matches(@"\u2642: 28\u2652\d\d/Hs12", lib.MkCht2Str(g, g, All, Major, 4, 1));
        // One chart passed as every chart, so the Mars line must read the same in all four summary
        // kinds.
        foreach (string two in new[] { lib.Interpret1(g, g, All, Major, 4), lib.Interpret2(g, g, All, Major, 4), lib.Interpret3(g, g, g, All, Major, 4, 3), lib.DInterpret(g, All, Major, 4) })
        {
            Assert.Matches(@"Mars: Aquarius 28:\d\d:\d\d / 12th House", two);
        }
    }

    [Fact]
    public void EclipsesAtTheDescendingNodeAreReported()
    {
        // The lunar eclipse of 16 July 2000 and the solar eclipse of 25 December 2000 both fell
        // at the descending node, half a circle from the mean node.
        TInfo lunar = Chart("L", 2000, 7, 16, 13, 56, 0.0, 0.0, 0, 0), solar = Chart("S", 2000, 12, 25, 17, 35, 0.0, 0.0, 0, 0);
        Assert.Contains("Lunar Eclipse", lib.Interpret(lunar, All, Major, 0));
        Assert.Contains("Solar Eclipse", lib.DInterpret(solar, All, Major, 0));
        string[] two = { lib.Interpret1(lunar, solar, All, Major, 0), lib.Interpret2(solar, lunar, All, Major, 0), lib.Interpret3(lunar, solar, solar, All, Major, 0, 3) };
        // Comparing two arrays of flags shows every missing note at once instead of stopping at
        // the first; the expected labels are Natal1 and Natal2, Natal and Transit, and Natal and
        // Transit.
        Assert.Equal(new[] { true, true, true, true, true, true }, new[] { two[0].Contains("Natal1 Lunar Eclipse"), two[0].Contains("Natal2 Solar Eclipse"),
            two[1].Contains("Natal Solar Eclipse"), two[1].Contains("Transit Lunar Eclipse"), two[2].Contains("Natal Lunar Eclipse"), two[2].Contains("Transit Solar Eclipse") });
        // The wheels write the note in red below the wheel: the single wheel and chart 1 at the
        // left, chart 2 at the right.
        using (var pfc = new PrivateFontCollection())
        {
            // The glyph font file is read from the working directory.
            pfc.AddFontFile("Astrobet.ttf");
            var one = new Bitmap(600, 400);
            var pair = new Bitmap(600, 400);
            using (Graphics g = Graphics.FromImage(one)) { g.Clear(Color.White); lib.MkCht(pfc.Families[0], g, All, Major, 0, lunar, 600, 400); }
            using (Graphics g = Graphics.FromImage(pair)) { g.Clear(Color.White); lib.MkCht2(pfc.Families[0], g, All, Major, 0, lunar, solar, 600, 400); }
            // The left band covers x 0 to 89 and the right band x 410 to 599, both in the bottom
            // 30 rows, and each needs more than 20 red pixels.
            Assert.Equal(new[] { true, true, true }, new[] { Reds(one, 0, 90) > 20, Reds(pair, 0, 90) > 20, Reds(pair, 410, 600) > 20 });
        }
    }

    /// <summary>
    /// Red pixels in the bottom 30 rows of a 400 high picture, between x and right.
    /// </summary>
    static int Reds(Bitmap bmp, int x, int right)
    {
        int n = 0;
        // The x parameter itself is the loop variable; right must not pass the bitmap's width, and
        // the bitmap must be at least 400 high.
        for (; x < right; x++)
            for (int y = 370; y < 400; y++)
                if (bmp.GetPixel(x, y).R > 150 && bmp.GetPixel(x, y).G < 100) { n++; }
        return n;
    }

    [Fact]
    public void DatabaseSummaryReadsPassagesFromAstroDb()
    {
        string s = lib.DInterpret(Greenwich2000(), All, Major, 4);
        // 1 January 2000 falls before the Chinese new year of 2000, so the year is still the
        // Rabbit's.
        Assert.Contains("The Rabbit year", s);
        Assert.Contains("Sun in Capricorn.", s);
        // The Sun at 280.37 stands just past the Midheaven at 279.60, inside the tenth house.
        Assert.Contains("Sun in the tenth house.", s);
        // Sun at 280.37 and Saturn at 40.40 are 239.97 apart, that is 120.03 the short way round,
        // a trine.
        Assert.Contains("Sun trine Saturn.", s);
        // Body 19, the one the bodies dialog adds for Vesta, has a published longitude of 246.00,
        // inside Sagittarius (240 to 270).
        Assert.Contains("Vesta in Sagittarius.", s);
    }

    [Fact]
    public void ProgressionsMoveTheBirthByTheirKey()
    {
        TInfo natal = Chart("N", 1970, 1, 1, 14, 0, 48.85, 2.35, 2, 0);
        TInfo date = Chart("D", 2000, 1, 1, 14, 0, 0.0, 0.0, 2, 0);
        // 10957 days: a day for each year gives 30 days, a day for each lunar month 401, and a
        // lunar month for each year 819.6, counted from the birth in the natal zone.
        TInfo secondary = lib.CalcProgDt(natal, date, 3);
        // Keys 3, 4 and 5 choose secondary, tertiary and minor progressions; the date fields hold
        // year, month and day, and the place stays the natal one.
        Assert.Equal(new[] { 1970, 1, 31 }, new[] { secondary.Date.Hr, secondary.Date.Min, (int)secondary.Date.Sec });
        Assert.Equal(13, secondary.Time.Hr);
        Assert.Equal(48.85, secondary.Place.Lat);
        TInfo tertiary = lib.CalcProgDt(natal, date, 4);
        // 401 days from 1 January 1970 are 365 to 1 January 1971 plus 36 more, which is 6 February
        // 1971.
        Assert.Equal(new[] { 1971, 2, 6 }, new[] { tertiary.Date.Hr, tertiary.Date.Min, (int)tertiary.Date.Sec });
        TInfo minor = lib.CalcProgDt(natal, date, 5);
        Assert.Equal(new[] { 1972, 3, 31 }, new[] { minor.Date.Hr, minor.Date.Min, (int)minor.Date.Sec });

        // Key 3 again, so the summary heads itself as secondary and shows the progressed date as
        // CDt.
        string s = lib.Interpret3(natal, secondary, date, All, Major, 4, 3);
        Assert.StartsWith("Secondary Progressed", s);
        Assert.Contains("Days Since Birth: 10957", s);
        Assert.Contains("CDt: Saturday, 31 January 1970", s);
    }

    [Fact]
    public void TwoChartWheelDrawsEachBodysOwnGlyph()
    {
        // Only Mars chosen: its glyph, not the Sun's, stands on both rings at its longitude.
        TInfo inf = Greenwich2000();
        int size = 400;
        var drawn = new Bitmap(size, size);
        using (var pfc = new PrivateFontCollection())
        {
            pfc.AddFontFile("Astrobet.ttf");
            FontFamily ff = pfc.Families[0];
            using (Graphics g = Graphics.FromImage(drawn))
            {
                g.Clear(Color.White);
                lib.MkCht2(ff, g, new List<int> { 4 }, new List<int>(), 0, inf, inf, size, size);
            }
            double lon = Longitudes(lib.MkChtStr(inf, new List<int> { 4 }, Major, 0, 0))[0] * Math.PI / 180;
            // The test assumes the wheel's layout: with k = 399 and h = 319 the font is 80 / 3 -
            // 2, about 24.7 pixels, and the glyph centre lies 0.29 * k, about 115.7 pixels, from
            // the middle.
            int k = size - 1, h = (int)(k * 0.8);
            var font = new Font(ff, (float)((k - h) / 3.0 - 2.0), FontStyle.Bold, GraphicsUnit.Pixel);
            // Screen y grows downward, so the sine is negated to put longitudes counterclockwise;
            // only the ring at radius 0.29 * k is checked.
            float x = k * 0.29f * (float)Math.Cos(lon) + size / 2f, y = -k * 0.29f * (float)Math.Sin(lon) + size / 2f;
            var box = new Rectangle((int)(x - font.Size / 2), (int)(y - font.Size / 2), (int)font.Size, (int)font.Size);
            int mars = Differences(drawn, Glyph(size, "\u2642", font, x, y), box);
            int sun = Differences(drawn, Glyph(size, "\u2609", font, x, y), box);
            // The drawn wheel must match a lone Mars glyph at that spot in fewer than half as many
            // pixels as it matches a Sun glyph.
            Assert.True(mars < sun / 2, "Mars " + mars + " Sun " + sun);
        }
    }

    static Bitmap Glyph(int size, string glyph, Font font, float x, float y)
    {
        var bmp = new Bitmap(size, size);
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.White);
            // Centred on both axes at (x, y), as the box in the wheel test expects.
            g.DrawString(glyph, font, Brushes.Black, x, y, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }
        return bmp;
    }

    static int Differences(Bitmap a, Bitmap b, Rectangle box)
    {
        int n = 0;
        for (int x = box.Left; x < box.Right; x++)
            for (int y = box.Top; y < box.Bottom; y++)
                if ((a.GetPixel(x, y).GetBrightness() < 0.5) != (b.GetPixel(x, y).GetBrightness() < 0.5)) { n++; }
        return n;
    }
}
