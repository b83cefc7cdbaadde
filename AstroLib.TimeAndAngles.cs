using System;

namespace Astro
{
    public partial class AstroLib
    {
        /// <summary>
        /// Brings x into [lo, hi) by whole spans: RangeX(370, 0, 360, 360) is 10.
        /// </summary>
        private double RangeX(double x, double lo, double hi, double span)
        {
            return x - span * Math.Floor((x - lo) / span);
        }
        /// <summary>
        /// Hours or degrees from their Hr, Min and Sec parts.
        /// </summary>
        private double HMS2DEC(HMS h)
        {
            return h.Hr + h.Min / 60.0 + h.Sec / 3600.0;
        }
        /// <summary>
        /// Splits hours or degrees into whole Hr and Min and the rest in Sec.
        /// </summary>
        private HMS DEC2HMS(double d)
        {
            HMS h = new HMS();
            h.Hr = (int)d;
            double m = (d - h.Hr) * 60.0;
            h.Min = (int)m;
            h.Sec = (m - h.Min) * 60.0;
            return h;
        }
        /// <summary>
        /// Julian day of a local date (year in Hr, month in Min, day in Sec) and clock time.
        /// Universal time is the clock time less tz and dst hours. Dates from 15 October 1582 on
        /// are Gregorian.
        /// </summary>
        private double JulDate(HMS date, HMS time, int tz, int dst)
        {
            int y = date.Hr;
            int m = date.Min;
            if (m < 3)
            {
                y--;
                m += 12;
            }
            int b = 0;
            if (date.Hr * 10000 + date.Min * 100 + date.Sec >= 15821015)
            {
                b = 2 - y / 100 + y / 400;
            }
            return Math.Floor(365.25 * (y + 4716)) + Math.Floor(30.6001 * (m + 1)) + date.Sec + b - 1524.5 + (HMS2DEC(time) - tz - dst) / 24.0;
        }
        /// <summary>
        /// Calendar date of a Julian day in L (year, month, whole day) and the time of day in B.
        /// </summary>
        private HMSPr JD2Date(double jd)
        {
            double z = Math.Floor(jd + 0.5);
            double f = jd + 0.5 - z;
            double A = z;
            if (z >= 2299161)
            {
                double alpha = Math.Floor((z - 1867216.25) / 36524.25);
                A = z + 1 + alpha - Math.Floor(alpha / 4);
            }
            double B = A + 1524;
            double C = Math.Floor((B - 122.1) / 365.25);
            double D = Math.Floor(365.25 * C);
            double E = Math.Floor((B - D) / 30.6001);
            HMSPr dt = new HMSPr();
            dt.L.Sec = B - D - Math.Floor(30.6001 * E);
            dt.L.Min = (int)(E < 14 ? E - 1 : E - 13);
            dt.L.Hr = (int)(dt.L.Min > 2 ? C - 4716 : C - 4715);
            dt.B = DEC2HMS(f * 24.0);
            return dt;
        }
        /// <summary>
        /// Weekday of the day that starts at jd, 0 for Sunday.
        /// </summary>
        private int DayOfWk(double jd)
        {
            return (int)(Math.Floor(jd + 1.5 + 1e-6) % 7);
        }
        /// <summary>
        /// L from the longitude Y, B from B.
        /// </summary>
        private HMSPr Posn2HMSPr(Posn p)
        {
            HMSPr h = new HMSPr();
            h.L = DEC2HMS(p.Y);
            h.B = DEC2HMS(p.B);
            return h;
        }
        /// <summary>
        /// Local sidereal time in hours for the chart's moment and longitude (east positive).
        /// </summary>
        private double LT2LST(TInfo info)
        {
            double d = JulDate(info.Date, info.Time, info.Place.TZ, info.DST) - 2451545.0;
            return RangeX(18.697374558 + 24.06570982441908 * d + info.Place.Lng / 15.0, 0.0, 24.0, 24.0);
        }
        /// <summary>
        /// Obliquity of the ecliptic in degrees, as SetHouseLines reckons it.
        /// </summary>
        private double Obliquity(TInfo info)
        {
            double T = (JulDate(info.Date, info.Time, info.Place.TZ, info.DST) - 2415020.0) / 36525.0;
            return 23.452294 - (46.845 * T + 0.0059 * T * T - 0.00181 * T * T * T) / 3600.0;
        }
        /// <summary>
        /// Ecliptic longitude of the eastern meeting point of the ecliptic with the horizon of a
        /// place at latitude lat whose meridian has right ascension ramc (degrees).
        /// </summary>
        private double Ascend(double ramc, double lat, double se)
        {
            return RangeX(Math.Atan2(Math.Cos(ramc * D2R), -(Math.Sin(ramc * D2R) * Math.Cos(se * D2R) + Math.Tan(lat * D2R) * Math.Sin(se * D2R))) * R2D, 0.0, 360.0, 360.0);
        }
        /// <summary>
        /// Ascendant in Y, Midheaven in B and Vertex in Xtra, as ecliptic longitudes in degrees.
        /// The Vertex is the Ascendant of the prime vertical, whose pole is the north point.
        /// </summary>
        private Posn AscMcVx(TInfo info)
        {
            double ramc = LT2LST(info) * 15.0;
            double se = Obliquity(info);
            Posn p = new Posn();
            p.Y = Ascend(ramc, info.Place.Lat, se);
            p.B = RangeX(Math.Atan2(Math.Sin(ramc * D2R), Math.Cos(ramc * D2R) * Math.Cos(se * D2R)) * R2D, 0.0, 360.0, 360.0);
            p.Xtra = Ascend(ramc + 180.0, 90.0 - info.Place.Lat, se);
            return p;
        }
        /// <summary>
        /// Sunrise in L and sunset in B, as clock times in the chart's zone, on the chart's date
        /// at its place, for the Sun's upper limb on the horizon with refraction (-0.833 degrees).
        /// The Sun is taken at local noon; where it neither rises nor sets both fall at noon or
        /// midnight.
        /// </summary>
        private HMSPr SunriseSunset(TInfo info)
        {
            TInfo noon = info;
            noon.Time = new HMS { Hr = 12 };
            double se = Obliquity(noon);
            double lng = PlanPos(JulDate(noon.Date, noon.Time, noon.Place.TZ, noon.DST), 0).Y * D2R;
            double ra = Math.Atan2(Math.Sin(lng) * Math.Cos(se * D2R), Math.Cos(lng)) * R2D;
            double dec = Math.Asin(Math.Sin(lng) * Math.Sin(se * D2R));
            double lat = info.Place.Lat * D2R;
            double cosH = (Math.Sin(-0.833 * D2R) - Math.Sin(lat) * Math.Sin(dec)) / (Math.Cos(lat) * Math.Cos(dec));
            double h = Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosH))) * R2D / 15.0 / 1.0027379;
            double transit = 12.0 + RangeX(ra / 15.0 - LT2LST(noon), -12.0, 12.0, 24.0) / 1.0027379;
            HMSPr rs = new HMSPr();
            rs.L = DEC2HMS(RangeX(transit - h, 0.0, 24.0, 24.0));
            rs.B = DEC2HMS(RangeX(transit + h, 0.0, 24.0, 24.0));
            return rs;
        }
        /// <summary>
        /// The progressed chart: the natal chart inf moved on by the time key of chart type
        /// ctype from the days between birth and inf2's moment, at the natal place, with its date
        /// and time in the natal zone. Type 3 takes a day for a year (secondary), 4 a day for a
        /// lunar month (tertiary), 5 a lunar month for a year (minor).
        /// </summary>
        public TInfo CalcProgDt(TInfo inf, TInfo inf2, int ctype)
        {
            const double Year = 365.242191;
            const double Month = 27.321582;
            double birth = JulDate(inf.Date, inf.Time, inf.Place.TZ, inf.DST);
            double days = JulDate(inf2.Date, inf2.Time, inf2.Place.TZ, inf2.DST) - birth;
            if (ctype == 3) { days /= Year; }
            if (ctype == 4) { days /= Month; }
            if (ctype == 5) { days *= Month / Year; }
            HMSPr dt = JD2Date(birth + days + (inf.Place.TZ + inf.DST) / 24.0);
            TInfo prog = inf;
            prog.Date = dt.L;
            prog.Time = dt.B;
            return prog;
        }
    }
}
