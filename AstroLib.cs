/*
 * Computes sky positions for a given moment and place, and draws them as a chart wheel. Planet and
 * asteroid longitudes come from per-body orbital element tables (Tp, LE, W, e, a, N, i and the
 * epoch fields), indexed by body number. PlanPos solves the orbit, Prj2Ecl tilts it onto the
 * ecliptic, and PlanPos2 removes Earth's position, which PlanPos gives for index 2; the Moon has
 * its own series in MoonPos. LoadBC turns a list of object codes into an array of longitudes
 * parallel to that list, LoadAspct or LoadAsp2 classify the separations between those longitudes,
 * and MkCht runs both before drawing. AnimalYear and CalcDST reuse the same date and position
 * routines, and the RdT/WrT methods keep binary records whose field order must match between
 * reader and writer.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Linq;

namespace Astro
{
    public partial class AstroLib
    {
        #region Private Methods
        /// <summary>
        /// Heliocentric position of body Indx at Julian date JD: Y is the longitude in its orbital
        /// plane, B the distance (left at 0 for index 0), and Xtra the mean anomaly in degrees.
        /// Indices 11 to 15 count time from their own epochs, and every other index uses JDEpoch.
        /// </summary>
        private Posn PlanPos(double JD, int Indx)
        {
            Posn Planet = new Posn();
            double xTP = JDEpoch;

            if (Indx == 11) { xTP = ChironEpoch; }
            if (Indx == 12) { xTP = CeresEpoch; }
            if (Indx == 13) { xTP = PallasEpoch; }
            if (Indx == 14) { xTP = JunoEpoch; }
            if (Indx == 15) { xTP = VestaEpoch; }

            double Diff = JD - xTP;
            // Elapsed days are scaled by the constant and divided by the period Tp, so a larger Tp
            // gives a slower advance; after wrapping, LE is added and W subtracted to give the
            // mean anomaly.
            double Temp = 0.9856473320990837 * Diff / Tp[Indx];
            Temp = RangeX(Temp, 0, 360, 360);
            double M = Temp + LE[Indx] - W[Indx];
            M = RangeX(M, 0, 360, 360);
            // Xtra keeps the mean anomaly in degrees, before the radian conversion; MoonPos reads
            // it from index 0 as the Sun's mean anomaly.
            Planet.Xtra = M;
            M *= D2R;
            double E = M;
            // Newton's method on Kepler's equation E - e sin E = M starts from E = M and stops
            // once the residual is under 1e-10 radians. Each step divides the residual by the
            // derivative 1 - e cos E, which relies on e[Indx] being below 1.
            double E0 = 0.0000000001;
            double E1 = E - e[Indx] * Math.Sin(E) - M;
            double dE;
            while (Math.Abs(E1) > E0)
            {
                dE = E1 / (1 - e[Indx] * Math.Cos(E));
                E -= dE;
                E1 = E - e[Indx] * Math.Sin(E) - M;
            }
            // True anomaly from the eccentric anomaly: Atan gives -90..90, which doubles to
            // -180..180, so the sum with W is wrapped afterwards.
            double V = Math.Atan(Math.Sqrt((1 + e[Indx]) / (1 - e[Indx])) * Math.Tan((E / 2))) * 2 * R2D;
            Planet.Y = V + W[Indx];
            Planet.Y = RangeX(Planet.Y, 0, 360, 360);
            // Otherwise B is the radius a(1 - e^2)/(1 + e cos V); for example, e = 0 gives B = a
            // for every V. LoadBC and MoonPos read index 0's Y directly as the Sun's longitude,
            // with no Earth step.
            if (Indx == 0)
                Planet.B = 0;
            else
                Planet.B = a[Indx] * (1 - Math.Pow(e[Indx], 2)) / (1 + e[Indx] * Math.Cos(V * D2R));

            return Planet;
        }
        /// <summary>
        /// Projects an orbital-plane position onto the ecliptic using the node N and the
        /// inclination i of body Indx. Xtra becomes the latitude, Y the ecliptic longitude, and B
        /// the distance shortened by cos(latitude). With i = 0 the latitude is 0, and Y and B come
        /// back unchanged.
        /// </summary>
        private Posn Prj2Ecl(Posn Planet, int Indx)
        {
            Posn Projection = new Posn();
            Projection.Xtra = Math.Asin(Math.Sin((Planet.Y - N[Indx]) * D2R) * Math.Sin(i[Indx] * D2R)) * R2D;
            double T1 = Math.Sin((Planet.Y - N[Indx]) * D2R) * Math.Cos(i[Indx] * D2R);
            double T2 = Math.Cos((Planet.Y - N[Indx]) * D2R);
            // Atan2 keeps the quadrant of the angle measured from the node, so adding N back gives
            // the longitude on the full circle.
            double ArcTan = Math.Atan2(T1, T2) * R2D + N[Indx];
            Projection.Y = RangeX(ArcTan, 0, 360, 360);
            Projection.B = Planet.B * Math.Cos(Projection.Xtra * D2R);

            return Projection;
        }
        /// <summary>
        /// Converts a projected heliocentric position into one seen from Earth, where Earth is the
        /// PlanPos index 2 result for the same moment; Y is the longitude and B the latitude, in
        /// degrees. Planet.Xtra must hold the latitude that Prj2Ecl set.
        /// </summary>
        private Posn PlanPos2(Posn Planet, Posn Earth)
        {
            Posn Ecl = new Posn();
            double ArcTan, T1, T2;

            // The farther body picks the formula. When the planet lies beyond Earth, Planet.B -
            // Earth.B cos(...) stays positive, so plain Atan needs no quadrant test. The inner
            // case uses the mirrored form and adds 180 to Earth's longitude, and equal distances
            // take the inner branch.
            if (Planet.B > Earth.B)
            {
                T1 = Earth.B * Math.Sin((Planet.Y - Earth.Y) * D2R);
                T2 = Planet.B - Earth.B * Math.Cos((Planet.Y - Earth.Y) * D2R);
                ArcTan = Math.Atan(T1 / T2) * R2D + Planet.Y;
                Ecl.Y = RangeX(ArcTan, 0, 360, 360);
            }
            else
            {
                T1 = Planet.B * Math.Sin((Earth.Y - Planet.Y) * D2R);
                T2 = Earth.B - Planet.B * Math.Cos((Earth.Y - Planet.Y) * D2R);
                ArcTan = Math.Atan(T1 / T2) * R2D;
                Ecl.Y = 180 + Earth.Y + ArcTan;
                Ecl.Y = RangeX(Ecl.Y, 0, 360, 360);
            }
            // Latitude seen from Earth, from the planet's distance, its ecliptic latitude and the
            // two longitude differences.
            T1 = Planet.B * Math.Tan(Planet.Xtra * D2R) * Math.Sin((Ecl.Y - Planet.Y) * D2R);
            T2 = Earth.B * Math.Sin((Planet.Y - Earth.Y) * D2R);
            Ecl.B = Math.Atan(T1 / T2) * R2D;

            return Ecl;
        }
        /// <summary>
        /// Moon's position at JD, from mean motions plus periodic corrections, using the Sun from
        /// PlanPos(JD, 0): Sun.Y is the Sun's longitude and Sun.Xtra its mean anomaly. Y is the
        /// ecliptic longitude and B the latitude. Xtra is the corrected longitude along the Moon's
        /// own orbit before projection, which MoonPhase reads.
        /// </summary>
        private Posn MoonPos(double JD)
        {
            Posn Sun = PlanPos(JD, 0);
            Posn Moon = new Posn();
            double d = JD - JDEpoch;
            double V = Sun.Y;
            double E = Sun.Xtra;
            // Mean longitude, mean anomaly and node each advance linearly with days since JDEpoch;
            // the node's rate is subtracted, so it moves backwards.
            double L = 13.1763966 * d + LE[1];
            L = RangeX(L, 0, 360, 360);
            double M = L - 0.1114041 * d - W[1];
            M = RangeX(M, 0, 360, 360);
            double N3 = N[1] - 0.0529539 * d;
            N3 = RangeX(N3, 0, 360, 360);
            // P depends on the Moon-Sun difference and the anomaly; Ev and A3 on the Sun's mean
            // anomaly; Ec and A4 on the corrected anomaly MP; V2 on the corrected elongation. Each
            // step feeds the next, so the order matters.
            double P = 1.2739 * Math.Sin((2 * L - 2 * V - M) * D2R);
            double Ev = 0.1858 * Math.Sin(E * D2R);
            double A3 = 0.37 * Math.Sin(E * D2R);
            double MP = M + P - Ev - A3;
            double Ec = 6.2886 * Math.Sin(MP * D2R);
            double A4 = 0.214 * Math.Sin(2 * MP * D2R);
            double L2 = L + P + Ec - Ev + A4;
            double V2 = 0.6583 * Math.Sin((2 * L2 - 2 * V) * D2R);
            double L3 = L2 + V2;
            Moon.Xtra = L3;
            double N4 = N3 - 0.16 * Math.Sin(E * D2R);
            // Same projection as Prj2Ecl, against the corrected node N4 and the inclination i[1].
            double Y = Math.Sin((L3 - N4) * D2R) * Math.Cos(i[1] * D2R);
            double X = Math.Cos((L3 - N4) * D2R);
            double ArcTan = Math.Atan2(Y, X) * R2D;
            ArcTan = ArcTan + N4;
            ArcTan = RangeX(ArcTan, 0, 360, 360);
            double ArcSin = Math.Asin(Math.Sin((L3 - N4) * D2R) * Math.Sin(i[1] * D2R)) * R2D;
            ArcSin = RangeX(ArcSin, 0, 360, 360);
            Moon.Y = ArcTan;
            Moon.B = ArcSin;
            return Moon;
        }
        /// <summary>
        /// Signed illuminated fraction from the elongation between moon.Xtra and sun.Y: 0 at new
        /// and 1 at full, positive for elongations of 0 to 180 and negative beyond. For example, 90
        /// gives 0.5 and 270 gives -0.5. Both arguments must come from the same JD.
        /// </summary>
        private double MoonPhase(Posn sun, Posn moon)
        {
            double Phase = RangeX(moon.Xtra - sun.Y, 0, 360, 360);
            double Pct = (1 - Math.Cos(Phase * D2R)) / 2;
            if (Phase > 180) { Pct = -Pct; }
            return Pct;
        }
        /// <summary>
        /// Degrees from longitude lng to the nearer node of the Moon, 0 to 90: the ascending node
        /// at node or the descending node half a circle from it, across 0/360 as well.
        /// </summary>
        private double NodeDist(double lng, double node)
        {
            // IEEERemainder folds the difference into -90..90 around the nearest multiple of 180;
            // for example, lng 200 and node 15 give 185, whose remainder is 5.
            return Math.Abs(Math.IEEERemainder(lng - node, 180));
        }
        /// <summary>
        /// Date carries the year in Hr, the month in Min and the day in Sec, as CalcDST also builds
        /// it. Hr returns a position from 0 to 11 in a twelve-year cycle counted from 1864. It
        /// steps back one when Date falls before the first new phase after January 20. Min returns
        /// the whole days from January 1 to the day the search ends on.
        /// </summary>
        private HMS AnimalYear(HMS Date)
        {
            HMS Animal = new HMS();
            // Rounded fraction of (year - 1864)/12, times 12. For example, 1990 gives 10.5,
            // fraction 0.5, index 6; 1863 gives -1/12, whose floor of -1 leaves 11/12 and index
            // 11. Adding 0.5 before Floor absorbs error such as 5.9999.
            double R = (Date.Hr - 1864.0) / 12.0;
            Animal.Hr = (int)Math.Floor((R - Math.Floor(R)) * 12.0 + 0.5);
            Posn Sun = new Posn();
            Posn Moon = new Posn();
            double Nw;
            double Test = JulDate(Date, Time0, 0, 0);
            // Temp is reused: first as January 20 of Date's year to start the search, later as
            // January 1 to count days from.
            HMS Temp = new HMS { Hr = 0, Min = 1, Sec = 20 };
            Temp.Hr = Date.Hr;
            double Startup = JulDate(Temp, Time0, 0, 0);
            int Flg = 0;
            double Last = 1;
            // Steps one day at a time from January 21. MoonPhase is negative while waning, so Last
            // < 0.01 together with Nw > 0 marks the first day after the sign turns to waxing, and
            // Startup then steps back one day. Last starts at 1, so the first day cannot stop the
            // loop, and the loop ends only when such a day is found.
            while (Flg != 1)
            {
                Startup++;
                Sun = PlanPos(Startup, 0);
                Moon = MoonPos(Startup);
                Nw = MoonPhase(Sun, Moon) * 100;
                if (Last < 0.01 && Nw > 0)
                {
                    Startup--;
                    Flg = 1;
                }
                else
                {
                    Last = Nw;
                }
            }
            // Dates before the found day belong to the previous animal, and an index of -1 wraps
            // to 11.
            if (Test < Startup) { Animal.Hr--; }
            if (Animal.Hr < 0) { Animal.Hr += 12; }
            Temp.Min = 1;
            Temp.Sec = 1;
            Test = JulDate(Temp, Time0, 0, 0);
            // Whole days from January 1, truncated; for example, a search ending on February 10
            // gives 40.
            Animal.Min = (int)(Startup - Test);
            return Animal;
        }
        /// <summary>
        /// Returns, for year Yr, the April day of the first Sunday in Hr and the October day of the
        /// last Sunday in Min; Sec stays 0. The arithmetic treats a DayOfWk result of 0 as Sunday.
        /// </summary>
        private HMS CalcDST(int Yr)
        {
            HMS DST = new HMS { Hr = 1, Min = 25, Sec = 0 };
            HMS Tm;
            Tm = new HMS { Hr = Yr, Min = 4, Sec = 1 };   // Date for 1st Sunday in April 
            double J = JulDate(Tm, Time0, 0, 0);
            int d = DayOfWk(J);
            // The first Sunday on or after April 1 is day 8 - d; for example, a Wednesday (d = 3)
            // gives April 5. When April 1 is itself a Sunday, the preset 1 stands.
            if (d != 0) { DST.Hr = 7 - d + 1; }
            Tm.Min = 10;
            Tm.Sec = 25;                         // Date for Last Sunday in OCT
            J = JulDate(Tm, Time0, 0, 0);
            d = DayOfWk(J);
            // October 25 to 31 always holds the month's last Sunday, so it is the first Sunday on
            // or after the 25th; for example, a Friday (d = 5) gives the 27th.
            if (d != 0) { DST.Min = 25 + (7 - d); }
            return DST;
        }
        /// <summary>
        /// Fills BC[n] with the longitude of the object whose code is lst[n], so BC must hold at
        /// least lst.Count entries and stays parallel to lst. Code 0 is the Sun, 1 the Moon, and 2
        /// to 9 the planets at element index code + 1. Codes 10 to 12 are the angles from AscMcVx,
        /// 13 the mean node, 14 the Part of Fortune, and codes above 14 use element index code - 4.
        /// A code matching no branch leaves its slot untouched.
        /// </summary>
        private void LoadBC(TInfo info, System.Collections.Generic.List<int> lst, HMSPr[] BC)
        {
            Posn Proj;
            Posn Ecl;

            double J = JulDate(info.Date, info.Time, info.Place.TZ, info.DST);    // Calculate Julian Date
            Posn P = PlanPos(J, 2);    // Earth Posn for Ecliptic Project
            Posn Z = PlanPos(J - 0.041666666666666664, 2);  //1 HR Earlier
            Posn Ecl2;  //1 HR Earlier
            for (int n = 0; n < lst.Count; n++)
            {
                if (lst[n] == 0)       // Sun Position here
                {
                    BC[n] = Posn2HMSPr(PlanPos(J, 0));
                    BC[n].retro = 0;
                }
                if (lst[n] == 1)     // Moon Position here
                {
                    BC[n] = Posn2HMSPr(MoonPos(J));
                    BC[n].retro = 0;
                }
                // Planets skip element index 2 because that index is Earth, so code 2 reads index
                // 3. Each planet is computed now and one hour earlier, each time against Earth at
                // the matching moment.
                if (lst[n] > 1 & lst[n] < 10)       // Compute Planet Position
                {
                    Proj = PlanPos(J, lst[n] + 1);    // Get Planet Position
                    Proj = Prj2Ecl(Proj, lst[n] + 1);  //Project it
                    Ecl = PlanPos2(Proj, P);           //Remove Earth X Y Z
                    Ecl2 = PlanPos(J - 0.041666666666666664, lst[n] + 1);
                    Ecl2 = Prj2Ecl(Ecl2, lst[n] + 1);
                    Ecl2 = PlanPos2(Ecl2, Z);
                    BC[n] = Posn2HMSPr(Ecl);
                    BC[n].retro = 0;
                    // The < 180 test stops a wrap past 0 from counting as backward motion: now 0.1
                    // and an hour ago 359.9 differ by 359.8, so the body stays direct.
                    if (Ecl.Y < Ecl2.Y & Ecl2.Y - Ecl.Y < 180) { BC[n].retro = 1; }   //1 hour difference
                }
                if (lst[n] == 10)      // Ascendant
                {
                    // AscMcVx returns all three angles in one Posn (Y Ascendant, B Midheaven, Xtra
                    // Vertex) and is recomputed for each of these codes.
                    Posn Ang = AscMcVx(info);
                    BC[n] = new HMSPr { L = DEC2HMS(Ang.Y) };
                    BC[n].retro = 0;
                }
                if (lst[n] == 11)      // Midheaven
                {
                    Posn Mid = AscMcVx(info);
                    BC[n] = new HMSPr { L = DEC2HMS(Mid.B) };
                    BC[n].retro = 0;
                }
                if (lst[n] == 12)      // Vertex
                {
                    Posn Vx = AscMcVx(info);
                    BC[n] = new HMSPr { L = DEC2HMS(Vx.Xtra) };
                    BC[n].retro = 0;
                }
                if (lst[n] == 13)      // Mean Lunar Node
                {
                    Posn Sn = PlanPos(J, 0);
                    // Same node formula as N4 in MoonPos: a linear decrease from N[1], corrected
                    // by the Sun's mean anomaly. The decrease matches the fixed retro = 1.
                    double S = RangeX(N[1] - 0.0529539 * (J - JDEpoch), 0, 360, 360) - 0.16 * Math.Sin(Sn.Xtra * D2R);
                    BC[n] = new HMSPr { L = DEC2HMS(S) };
                    BC[n].retro = 1;
                }
                if (lst[n] == 14)      // Part of Fortune
                {
                    double Asc = AscMcVx(info).Y;    //Ascendant
                    double Moon = MoonPos(J).Y;   // Moon Posn at J
                    double Sun = PlanPos(J, 0).Y;// Sun Posn at J
                    // Ascendant plus Moon minus Sun; for example, 100 + 50 - 300 = -150, which
                    // wraps to 210.
                    double Fortune = RangeX(Asc + Moon - Sun, 0, 360, 360);   // Calc Fortune
                    BC[n] = new HMSPr { L = DEC2HMS(Fortune) };
                    BC[n].retro = 0;
                }
                if (lst[n] > 14)       // Compute Asteroid Position
                {
                    int X = lst[n];
                    // Codes 15 to 19 map to element indices 11 to 15, the bodies with their own
                    // epochs in PlanPos.
                    Proj = PlanPos(J, X - 4);    // Get Planet Position - 4 Dif
                    Proj = Prj2Ecl(Proj, X - 4);  //Project it
                    Ecl = PlanPos2(Proj, P);           //Remove Earth X Y Z
                    Ecl2 = PlanPos(J - 0.041666666666666664, X - 4);
                    Ecl2 = Prj2Ecl(Ecl2, X - 4);
                    Ecl2 = PlanPos2(Ecl2, Z);
                    BC[n] = Posn2HMSPr(Ecl);
                    BC[n].retro = 0;
                    if (Ecl.Y < Ecl2.Y & Ecl2.Y - Ecl.Y < 180) { BC[n].retro = 1; }   //1 hour difference
                }
            }
        }
        /// <summary>
        /// Classifies every pair of entries in one chart. BCAngle gets the shorter arc between
        /// their longitudes (0 to 180), and BCAspect gets the code of the band holding that arc, or
        /// 0. A code counts only when alst contains it, and both matrices are filled symmetrically.
        /// </summary>
        private void LoadAspct(HMSPr[] BC, System.Collections.Generic.List<int> lst, System.Collections.Generic.List<int> alst, double[,] BCAspect, double[,] BCAngle)
        {
            double A, B, C;
            double R;

            for (int i = 0; i < lst.Count - 1; i++)
            {
                A = HMS2DEC(BC[i].L);
                // j starts at i, so each pair is computed once and mirrored, and the diagonal gets
                // a separation of 0.
                for (int j = i; j < lst.Count; j++)
                {
                    B = HMS2DEC(BC[j].L);
                    C = Math.Abs(A - B);
                    // Shorter arc: 350 and 10 differ by 340, which gives 20.
                    if (C > 180) { C = 360 - C; }
                    R = 0;
                    // The bands don't overlap, so at most one test succeeds, and the order of
                    // these checks doesn't change R.
                    if (alst.Contains(1) && C <= 5) { R = 1; }
                    if (alst.Contains(2) && C >= 29.16660 && C <= 30.8333) { R = 2; }    //Semi-Sextile +/- 50 min
                    if (alst.Contains(3) && C >= 35.0 && C <= 37.0) { R = 3; }          //Decile     +/- 1 deg
                    if (alst.Contains(4) && C >= 43.75 && C <= 46.25) { R = 4; }          //Octile     +/- 1 deg 15 min
                    if (alst.Contains(5) && C >= 50.42857 && C <= 52.42857) { R = 5; }    //Septile +/- 1 deg
                    if (alst.Contains(6) && C >= 58.0 && C <= 62.0) { R = 6; }          //Sextile    +/- 2 deg
                    if (alst.Contains(7) && C >= 70.0 && C <= 74.0) { R = 7; }          //Quintile   +/- 2 deg
                    if (alst.Contains(8) && C >= 85.0 && C <= 95.0) { R = 8; }          //Quartile   +/- 5 deg
                    if (alst.Contains(9) && C >= 101.85714 && C <= 103.85714) { R = 9; } //Bi-Septile +/- 1 deg
                    if (alst.Contains(10) && C >= 115.0 && C <= 125.0) { R = 10; }      //Trine      +/- 5 deg
                    if (alst.Contains(11) && C >= 133.75 && C <= 136.25) { R = 11; }      //Tri-Octile +/- 1 deg 15 min
                    if (alst.Contains(12) && C >= 142.0 && C <= 146.0) { R = 12; }      //Bi-Quintile +/- 2 deg
                    if (alst.Contains(13) && C >= 148.5 && C <= 151.5) { R = 13; }      //Quincunx   +/- 1 deg 30 min
                    if (alst.Contains(14) && C >= 153.28571 && C <= 155.28571) { R = 14; } //Tri-Septile +/- 1 deg
                    if (alst.Contains(15) && C >= 173.0 && C <= 180.0) { R = 15; }      //Opposition within 7 deg
                    BCAspect[i, j] = R;
                    BCAspect[j, i] = R;
                    BCAngle[i, j] = C;
                    BCAngle[j, i] = C;
                }
            }
        }
        /// <summary>
        /// Same bands as LoadAspct, but between two charts: row i is BC1[i] and column j is BC2[j],
        /// both indexed through the same lst. The matrices are therefore full and not mirrored, and
        /// [i, j] and [j, i] compare different bodies.
        /// </summary>
        private void LoadAsp2(HMSPr[] BC1, HMSPr[] BC2, System.Collections.Generic.List<int> lst, System.Collections.Generic.List<int> alst, double[,] BCAspect, double[,] BCAngle)
        {
            double A, B, C;
            double R;

            for (int i = 0; i < lst.Count; i++)
            {
                A = HMS2DEC(BC1[i].L);
                for (int j = 0; j < lst.Count; j++)
                {
                    B = HMS2DEC(BC2[j].L);
                    C = Math.Abs(A - B);
                    if (C > 180) { C = 360 - C; }
                    R = 0;
                    if (alst.Contains(1) && C <= 5) { R = 1; }
                    if (alst.Contains(2) && C >= 29.16660 && C <= 30.8333) { R = 2; }    //Semi-Sextile +/- 50 min
                    if (alst.Contains(3) && C >= 35.0 && C <= 37.0) { R = 3; }          //Decile     +/- 1 deg
                    if (alst.Contains(4) && C >= 43.75 && C <= 46.25) { R = 4; }          //Octile     +/- 1 deg 15 min
                    if (alst.Contains(5) && C >= 50.42857 && C <= 52.42857) { R = 5; }    //Septile +/- 1 deg
                    if (alst.Contains(6) && C >= 58.0 && C <= 62.0) { R = 6; }          //Sextile    +/- 2 deg
                    if (alst.Contains(7) && C >= 70.0 && C <= 74.0) { R = 7; }          //Quintile   +/- 2 deg
                    if (alst.Contains(8) && C >= 85.0 && C <= 95.0) { R = 8; }          //Quartile   +/- 5 deg
                    if (alst.Contains(9) && C >= 101.85714 && C <= 103.85714) { R = 9; } //Bi-Septile +/- 1 deg
                    if (alst.Contains(10) && C >= 115.0 && C <= 125.0) { R = 10; }      //Trine      +/- 5 deg
                    if (alst.Contains(11) && C >= 133.75 && C <= 136.25) { R = 11; }      //Tri-Octile +/- 1 deg 15 min
                    if (alst.Contains(12) && C >= 142.0 && C <= 146.0) { R = 12; }      //Bi-Quintile +/- 2 deg
                    if (alst.Contains(13) && C >= 148.5 && C <= 151.5) { R = 13; }      //Quincunx   +/- 1 deg 30 min
                    if (alst.Contains(14) && C >= 153.28571 && C <= 155.28571) { R = 14; } //Tri-Septile +/- 1 deg
                    if (alst.Contains(15) && C >= 173.0 && C <= 180.0) { R = 15; }      //Opposition within 7 deg
                    BCAspect[i, j] = R;
                    BCAngle[i, j] = C;
                }
            }
        }
        private void MkDatabase()
        {

        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Reads a location in the order WrTLoc writes it: three length-prefixed strings, two
        /// doubles, then an Int32. FileMode.Open throws if the file is missing, and the using
        /// declaration closes the stream if a read throws.
        /// </summary>
        public TLocData RdTLoc(string file)
        {
            TLocData Loc = new TLocData();
            using FileStream FileStr = new FileStream(file, FileMode.Open);
            BinaryReader Rdr = new BinaryReader(FileStr);
            Loc.City = Rdr.ReadString();
            Loc.State = Rdr.ReadString();
            Loc.Country = Rdr.ReadString();
            Loc.Lat = Rdr.ReadDouble();
            Loc.Lng = Rdr.ReadDouble();
            Loc.TZ = Rdr.ReadInt32();
            FileStr.Close();
            return Loc;
        }
        /// <summary>
        /// Field order must match WrTInfo. Date and time are stored as Int32, Int32, Double. A
        /// short or mismatched file throws EndOfStreamException, and the file is closed.
        /// </summary>
        public TInfo RdTInfo(string file)
        {
            TInfo IRec = new TInfo();
            using FileStream FileStr = new FileStream(file, FileMode.Open);
            BinaryReader Rdr = new BinaryReader(FileStr);
            IRec.Name = Rdr.ReadString();
            IRec.MF = Rdr.ReadInt32();
            IRec.Date.Hr = Rdr.ReadInt32();
            IRec.Date.Min = Rdr.ReadInt32();
            IRec.Date.Sec = Rdr.ReadDouble();
            IRec.DST = Rdr.ReadInt32();
            IRec.Time.Hr = Rdr.ReadInt32();
            IRec.Time.Min = Rdr.ReadInt32();
            IRec.Time.Sec = Rdr.ReadDouble();
            IRec.Place.City = Rdr.ReadString();
            IRec.Place.State = Rdr.ReadString();
            IRec.Place.Country = Rdr.ReadString();
            IRec.Place.Lat = Rdr.ReadDouble();
            IRec.Place.Lng = Rdr.ReadDouble();
            IRec.Place.TZ = Rdr.ReadInt32();
            FileStr.Close();
            return IRec;
        }
        /// <summary>
        /// Writes a chart input in the field order RdTInfo expects. BinaryWriter prefixes each
        /// string with its length, and a null string throws ArgumentNullException.
        /// </summary>
        public void WrTInfo(string file, TInfo info)
        {
            FileStream FileStr = new FileStream(file, FileMode.OpenOrCreate);
            BinaryWriter Wtr = new BinaryWriter(FileStr);
            Wtr.Write(info.Name);
            Wtr.Write(info.MF);
            Wtr.Write(info.Date.Hr);
            Wtr.Write(info.Date.Min);
            Wtr.Write(info.Date.Sec);
            Wtr.Write(info.DST);
            Wtr.Write(info.Time.Hr);
            Wtr.Write(info.Time.Min);
            Wtr.Write(info.Time.Sec);
            Wtr.Write(info.Place.City);
            Wtr.Write(info.Place.State);
            Wtr.Write(info.Place.Country);
            Wtr.Write(info.Place.Lat);
            Wtr.Write(info.Place.Lng);
            Wtr.Write(info.Place.TZ);
            FileStr.Close();
        }
        /// <summary>
        /// Writes the six location fields in the order RdTLoc reads them, with the Int32 TZ last.
        /// </summary>
        public void WrTLoc(string file, TLocData loc)
        {
            FileStream FileStr = new FileStream(file, FileMode.OpenOrCreate);
            BinaryWriter Wtr = new BinaryWriter(FileStr);
            Wtr.Write(loc.City);
            Wtr.Write(loc.State);
            Wtr.Write(loc.Country);
            Wtr.Write(loc.Lat);
            Wtr.Write(loc.Lng);
            Wtr.Write(loc.TZ);
            FileStr.Close();
        }
        /// <summary>
        /// Draws a full chart for inf into g within an r by b pixel area: eclipse notice, rings,
        /// house cusps when HsType &gt; 0, angle lines, glyphs and aspect chords. olist holds at
        /// most 20 object codes, the size of BC and the matrices, and alist holds the enabled
        /// aspect codes. Longitudes use -sin for y, so they run counterclockwise from the right.
        /// </summary>
        public void MkCht(System.Drawing.FontFamily ff, System.Drawing.Graphics g, System.Collections.Generic.List<int> olist, 
            System.Collections.Generic.List<int> alist, int HsType, TInfo inf, int r, int b)
        {
            HMSPr[] BC = new HMSPr[20];
            double[,] BCAspect = new double[20, 20];
            double[,] BCAngle = new double[20, 20];
            double J;
            HMSPr bc0, bm;
            double Node;

            // LoadBC must run before LoadAspct, which reads BC.
            LoadBC(inf, olist, BC);
            LoadAspct(BC, olist, alist, BCAspect, BCAngle);
            Pen pen = new Pen(Color.Black);
            Font font = new System.Drawing.Font(ff, 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            SolidBrush sb = new SolidBrush(Color.Red);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            J = JulDate(inf.Date, inf.Time, inf.Place.TZ, inf.DST);
            // The Sun and Moon are recomputed here rather than read from BC, because olist may
            // lack codes 0 and 1.
            bc0 = Posn2HMSPr(PlanPos(J, 0));      //Save Sun
            bm = Posn2HMSPr(MoonPos(J));      //Save Moon
            // Node is the mean lunar node longitude; both eclipse tests measure distance from the
            // nearer node (NodeDist).
            Node = RangeX(N[1] - 0.0529539 * (J - JDEpoch), 0, 360, 360) - 0.16 * Math.Sin(PlanPos(J, 0).Xtra * D2R);
            // Lunar: Sun and Moon about 180 apart, within 5, and the Moon within 12.25 degrees of
            // either node. Solar: a separation under 5, or above 355 to cover the 0/360 wrap.
            if (Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) > 175 & Math.Abs(HMS2DEC(bc0.L) - HMS2DEC(bm.L)) < 185 & NodeDist(HMS2DEC(bm.L), Node) < 12.25)
            {
                g.DrawString("Lunar Eclipse", font, sb, 5, b - 16);
            }
            if (Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) > 355 | Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) < 5)
            {
                // A solar notice also needs both the Moon and the Sun within 18.5 degrees of a
                // node; for example, Moon 100, Sun 102 and node 285 give NodeDist values of 5 and
                // 3. Both notices are drawn at the same spot.
                if (NodeDist(HMS2DEC(bm.L), Node) < 18.5 & NodeDist(HMS2DEC(bc0.L), Node) < 18.5)
                {
                    g.DrawString("Solar Eclipse", font, sb, 5, b - 16);
                }
            }
            sb = new SolidBrush(Color.Black);
            // D is the smaller of r and b, minus one, so the outer circle fits, and X and Y center
            // it; for example, r 600 and b 500 give D 499, X 50 and Y 0. The inner rings are
            // fractions of D.
            int D = b;
            if (r < b) { D = r; }           // Diameter
            D--;                            // Adjust for bounds
            int X = (r - D) / 2;
            int Y = (b - D) / 2;
            g.DrawEllipse(Pens.Black, X, Y, D, D);	// Draw outside circle
            int D2 = (int)(D * 0.8);
            X = (r - D2) / 2;
            Y = (b - D2) / 2;
            g.DrawEllipse(Pens.Black, X, Y, D2, D2);	// Draw inside circle
            // Twelve spokes, 30 degrees apart, divide the ring between the 0.8 D and D circles;
            // their +sin y still gives the same evenly spaced set.
            for (int k = 0; k < 12; k++)				// Draw Houses
            {
                double cos30 = Math.Cos(30 * D2R * k);
                double sin30 = Math.Sin(30 * D2R * k);
                g.DrawLine(Pens.Black, (int)(D2 / 2 * cos30 + r / 2), (int)(D2 / 2 * sin30 + b / 2), (int)(D / 2 * cos30 + r / 2), (int)(D / 2 * sin30 + b / 2));
            }
            int D3 = (int)(D * 0.70);			// Draw Signs
            X = (r - D3) / 2;
            Y = (b - D3) / 2;
            g.DrawEllipse(Pens.Black, X, Y, D3, D3);

            int D4 = (int)(D * 0.65);			// Draw Degrees Lines
            X = (r - D4) / 2;
            Y = (b - D4) / 2;
            g.DrawEllipse(Pens.Black, X, Y, D4, D4);
            // 72 ticks, one every 5 degrees, cross the band between D4 and D3.
            for (int k = 0; k < 72; k++)
            {
                double cos5 = Math.Cos(5 * D2R * k);
                double sin5 = Math.Sin(5 * D2R * k);
                g.DrawLine(Pens.Black, (int)(D4 / 2f * cos5 + r / 2f), (int)(D4 / 2f * sin5 + b / 2f), (int)(D3 / 2f * cos5 + r / 2f), (int)(D3 / 2f * sin5 + b / 2f));
            }
            // SetHouseLines returns 12 cusp longitudes in degrees. Each cusp is drawn from D3 to
            // D2, and its number is colored by Element[k].
            if (HsType > 0)
            {
                System.Collections.Generic.List<double> ls = SetHouseLines(inf, HsType);
                // The label size is a third of the ring width minus 2; D = 500 gives D2 400, D3
                // 350 and size 14.
                int FntHsx = (int)((D2 - D3) / 3.0f - 2.0);           // Subtract 2 so won't overrun planets
                for (int k = 0; k < 12; k++)           //Draw House Lines
                {
                    double dl = ls.ElementAt(k);                // These are degrees
                    switch (Element[k])
                    {
                        case 1: sb = new SolidBrush(Color.Navy); break;     // Solid Element 
                        case 2: sb = new SolidBrush(Color.SkyBlue); break;   // Air Element
                        case 3: sb = new SolidBrush(Color.Green); break;     // Earth Element
                        case 4: sb = new SolidBrush(Color.OrangeRed); break;  // Fluid Element
                    }
                    double dl2;             // Calculate Center of House For Text Position
                    // Half the house width, wrapping past 360: cusp 12 at 330 and cusp 1 at 10
                    // give -320, then 40, then 20, so the label sits at 350.
                    if (k == 11) { dl2 = ls.ElementAt(0) - ls.ElementAt(11); }
                    else { dl2 = ls.ElementAt(k + 1) - ls.ElementAt(k); }
                    if (dl2 < 0) { dl2 += 360; }
                    dl2 /= 2;
                    g.DrawLine(Pens.Black, (int)(D3 / 2 * Math.Cos((float)D2R * dl) + r / 2), (int)(-D3 / 2 * Math.Sin((float)D2R * dl) + b / 2), (int)(D2 / 2 * Math.Cos((float)D2R * dl) + r / 2), (int)(-D2 / 2 * Math.Sin((float)D2R * dl) + b / 2));
                    font = new System.Drawing.Font(ff, FntHsx, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                    // The radius (D2 + D3)/4 is the middle of the ring between those two circles.
                    g.DrawString((k + 1).ToString(), font, sb, (float)((D2 + D3) / 4.0f * Math.Cos((dl + dl2) * (float)D2R) + r / 2.0f), (float)(-(D2 + D3) / 4.0f * Math.Sin((dl + dl2) * (float)D2R) + b / 2.0f), sf);
                    sb = new SolidBrush(Color.Black);
                }
            }
            // The Ascendant line, a full diameter of D4, needs code 10 in olist; the Midheaven
            // line, a radius from the center, also needs code 11.
            int n = olist.IndexOf(10);     // index of ascendant
            if (n > -1)
            {
                double Temp = (float)HMS2DEC(BC[n].L);            //Get X-Position Expand it
                pen = new Pen(Color.Black, 2);
                g.DrawLine(pen, (int)(D4 / 2 * Math.Cos(D2R * Temp) + r / 2),                       // Asc line
                                (int)(-D4 / 2 * Math.Sin(D2R * Temp) + b / 2),
                                (int)(D4 / 2 * Math.Cos(D2R * (Temp + 180)) + r / 2),
                                (int)(-D4 / 2 * Math.Sin(D2R * (Temp + 180)) + b / 2));
                int n1 = olist.IndexOf(11);  // index of midheaven
                if (n1 > -1)
                {
                    Temp = (float)HMS2DEC(BC[n1].L);
                    g.DrawLine(pen, r / 2, b / 2,              // Mh line
                                    (int)(D4 / 2 * Math.Cos(D2R * Temp) + r / 2),
                                    (int)(-D4 / 2 * Math.Sin(D2R * Temp) + b / 2));
                }
            }

            // Signs sit at the middle of the outer ring, radius D2/2 + (D - D2)/4 (225 for D =
            // 500), with glyph size (D - D2)/2.
            float Rad = D2 / 2.0f + (D - D2) / 4.0f;         // Draw Signs on Center line of Sign Circle
            int SgnSz = (int)((D - D2) / 2.0f);
            font = new System.Drawing.Font(ff, SgnSz, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            for (int k = 0; k < 12; k++)
            {
                switch (Element[k])
                {
                    case 1: sb = new SolidBrush(Color.Navy); break;     // Solid Element 
                    case 2: sb = new SolidBrush(Color.SkyBlue); break;   // Air Element
                    case 3: sb = new SolidBrush(Color.Green); break;     // Earth Element
                    case 4: sb = new SolidBrush(Color.OrangeRed); break;  // Fluid Element
                }
                // 0.5235988 and 0.2617994 are 30 and 15 degrees in radians, so sign k sits at 30k
                // + 15 degrees, the middle of its slice; SignChar is read one character per sign.
                float Val = 0.5235988f * k + 0.2617994f;           //Calc Center of sign in radians
                g.DrawString(SignChar.Substring(k, 1), font, sb, (float)(Rad * Math.Cos(Val) + r / 2f), (float)(-Rad * Math.Sin(Val) + b / 2f), sf);
                sb = new SolidBrush(Color.Black);
            }
            font = new System.Drawing.Font(ff, (float)((D - D2) / 3.0f - 2.0), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            // Each body's glyph, picked from PlanChar by its code, is drawn at radius 0.29 D, in
            // red when retro is set. An OrangeRed tick marks its longitude across the degree band,
            // and 0.017453292f converts degrees to radians.
            for (int k = 0; k < olist.Count; k++)
            {
                if (BC[k].retro == 1) { sb = new SolidBrush(Color.Red); } else { sb = new SolidBrush(Color.Black); }
                g.DrawString(PlanChar.Substring(olist.ElementAt(k), 1), font, sb, (float)(D * .29f * Math.Cos((float)HMS2DEC(BC[k].L) * 0.017453292f) + r / 2.0f),
                                       (float)(-(float)D * .29f * Math.Sin((float)HMS2DEC(BC[k].L) * 0.017453292f) + b / 2.0f), sf);
                sb = new SolidBrush(Color.Black);
                pen = new Pen(Color.OrangeRed, 2);
                g.DrawLine(pen, (int)(D4 / 2f * Math.Cos(D2R * HMS2DEC(BC[k].L)) + r / 2f), (int)(-D4 / 2f * Math.Sin(D2R * HMS2DEC(BC[k].L)) + b / 2f),
                    (int)(D3 / 2f * Math.Cos(D2R * HMS2DEC(BC[k].L)) + r / 2f), (int)(-D3 / 2f * Math.Sin(D2R * HMS2DEC(BC[k].L)) + b / 2f));
            }
            // Each pair is drawn once (k > j) as a chord on the 0.24 D circle: codes 1, 6, 8, 10
            // and 15 in red, the rest in blue. A conjunction also gets an "o" at the first body's
            // end, sized (D - D2)/5.
            for (int j = 0; j < olist.Count - 1; j++)
            {                         // Draw Aspect Lines
                for (int k = j + 1; k < olist.Count; k++)
                {
                    if ((int)BCAspect[j, k] > 0)
                    {
                        if ((int)BCAspect[j, k] == 1 || (int)BCAspect[j, k] == 6 || (int)BCAspect[j, k] == 8 || (int)BCAspect[j, k] == 10 || (int)BCAspect[j, k] == 15)
                        {
                            pen = new Pen(Color.Red);
                        }
                        else
                        {
                            pen = new Pen(Color.Blue);
                        }
                        float X1 = (float)HMS2DEC(BC[j].L);
                        float X2 = (float)HMS2DEC(BC[k].L);
                        g.DrawLine(pen, (int)(D * 0.24 * Math.Cos(D2R * X1) + r / 2),
                                        (int)(-D * 0.24 * Math.Sin(D2R * X1) + b / 2),
                                        (int)(D * 0.24 * Math.Cos(D2R * X2) + r / 2),
                                        (int)(-D * 0.24 * Math.Sin(D2R * X2) + b / 2));
                        if (BCAspect[j, k] == 1.0)				// Mark conjunction
                        {
                            sb = new SolidBrush(Color.Red);
                            font = new System.Drawing.Font(ff, ((D - D2) / 5.0f),
                                    System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                            g.DrawString("o", font, sb, (int)(D * 0.24 * Math.Cos(D2R * X1) + r / 2),
                                                (int)(-D * 0.24 * Math.Sin(D2R * X1) + b / 2), sf);
                        }
                        pen = new Pen(Color.Black);    // Restore Pen
                    }
                }
            }
        }
        #endregion
    }
}
