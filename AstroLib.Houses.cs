/*
 * Computes twelve angles in degrees, kept as cusps, for the chart held in a TInfo, using one of
 * sixteen numbered methods chosen by HsType. SetHouseLines first gathers inputs that every method
 * may share: Ang from AscMcVx, a time angle lst from LT2LST, and an angle se from the date via
 * JulDate. The one if-block whose number matches then fills either the returned list directly or a
 * scratch cusps array that is copied into the list in order 1 to 12. Angles stay in degrees and
 * are multiplied by one of the constant pair each time they enter or leave System.Math
 * trigonometry, which works in radians.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

namespace Astro
{
    public partial class AstroLib
    {
        /// <summary>
        /// The blocks are separate ifs with no else, and HsType never changes, so each value from 1
        /// to 16 runs exactly one block, which adds exactly twelve entries; any other value returns
        /// an empty list. The shared inputs above the blocks are computed for every HsType,
        /// including the blocks that never read them.
        /// </summary>
        private List<double> SetHouseLines(TInfo info, int HsType)
        {
            List<double> HouseLines = new List<double>();
            // Sized 20, but only indexes 1 to 12 are read, and index n holds cusp n. Every block
            // that uses the array writes all twelve of those indexes before its copy loop, so no
            // zero from the fresh array reaches the list.
            double[] cusps = new double[20];
            // Ang.Y and Ang.B are taken as they are for cusps[1] and cusps[10] by several blocks,
            // and as the starting point of blocks 1, 3 and 14.
            Posn Ang = AscMcVx(info);
            // Block 15 handles LT2LST with bounds 0 and 24, so it is in hours, and multiplying by
            // 15 maps 24 hours onto 360 degrees.
            double lst = LT2LST(info) * 15.0;
            // Julian centuries of 36525 days counted from Julian day 2415020.
            double T = (JulDate(info.Date, info.Time, info.Place.TZ, info.DST) - 2415020.0) / 36525.0;
            // The cubic in T is in arcseconds, and dividing by 3600 gives degrees. For T = 1:
            // 46.845 + 0.0059 - 0.00181 = 46.84909, so d is about 0.013014.
            double d = (46.845 * T + 0.0059 * System.Math.Pow(T, 2.0) - 0.00181 * System.Math.Pow(T, 3.0)) / 3600.0;
            // Every trigonometric block below uses se together with lst or latitude. With T = 1,
            // se comes to 23.452294 - 0.013014, about 23.439280.
            double se = 23.452294 - d;
            // Twelve equal 30-degree steps starting at Ang.Y, with each value passed through
            // RangeX. Ang.Y = 350 gives 350 first, then 380 before RangeX, and so on.
            if (HsType == 1)
            {
                for (int i = 0; i < 12; i++)
                {
                    HouseLines.Add(RangeX(Ang.Y + i * 30, 0.0, 360.0, 360.0));
                }
            }
            // Splits the arc from cusps[10] forward to cusps[1], and the arc from cusps[1] forward
            // to cusps[4], into thirds. Every remaining cusp is the point 180 degrees from its
            // partner.
            if (HsType == 2)
            {
                cusps[1] = Ang.Y;
                cusps[7] = RangeX(cusps[1] + 180.0, 0.0, 360.0, 360.0);
                cusps[10] = Ang.B;
                cusps[4] = RangeX(cusps[10] + 180.0, 0.0, 360.0, 360.0);
                // Example: Ang.Y = 100 and Ang.B = 10 give a span of 90, so dd = 30, cusps[11] =
                // 40 and cusps[12] = 70.
                double dd = RangeX(cusps[1] - cusps[10], 0.0, 360.0, 360.0) / 3.0;
                cusps[11] = RangeX(cusps[10] + dd, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(cusps[11] + 180.0, 0.0, 360.0, 360.0);
                cusps[12] = RangeX(cusps[10] + 2.0 * dd, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(cusps[12] + 180.0, 0.0, 360.0, 360.0);
                // dd is reused for the second span. In the example cusps[4] = 190, so the span is
                // 90, giving cusps[2] = 130 and cusps[3] = 160.
                dd = RangeX(cusps[4] - cusps[1], 0.0, 360.0, 360.0) / 3.0;
                cusps[2] = RangeX(cusps[1] + dd, 0.0, 360.0, 360.0);
                cusps[8] = RangeX(cusps[2] + 180.0, 0.0, 360.0, 360.0);
                cusps[3] = RangeX(cusps[1] + 2.0 * dd, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(cusps[3] + 180.0, 0.0, 360.0, 360.0);
                // Copies cusps 1 to 12 in order, so list index 0 holds cusp 1.
                for (int j = 1; j < 13; j++)
                {
                    HouseLines.Add(cusps[j]);
                }
            }
            if (HsType == 3)
            {
                for (int k = 0; k < 12; k++)
                {
                    HouseLines.Add(RangeX(Ang.B + k * 30 + 90.0, 0.0, 360.0, 360.0));
                }
            }
            // Uses four offsets from lst (30, 60, 120 and 150 degrees) for cusps 11, 12, 2 and 3,
            // refined over repeated passes. Cusps 1 and 10 and their opposites come straight from
            // Ang.
            if (HsType == 4)
            {
                double dd = lst + 30.0;
                double d2 = lst + 60.0;
                double d3 = lst + 120.0;
                double d4 = lst + 150.0;
                // Starting values for the loop are Atan of sin(offset) times tan(se), one per
                // offset, converted to degrees.
                double arctan = System.Math.Atan(System.Math.Sin(dd * 0.017453292519944444) * System.Math.Tan(se * 0.017453292519944444)) * 57.29577951307855;
                double arctan2 = System.Math.Atan(System.Math.Sin(d2 * 0.017453292519944444) * System.Math.Tan(se * 0.017453292519944444)) * 57.29577951307855;
                double arctan3 = System.Math.Atan(System.Math.Sin(d3 * 0.017453292519944444) * System.Math.Tan(se * 0.017453292519944444)) * 57.29577951307855;
                double arctan4 = System.Math.Atan(System.Math.Sin(d4 * 0.017453292519944444) * System.Math.Tan(se * 0.017453292519944444)) * 57.29577951307855;
                // Runs five passes with no convergence test. Each pass turns the four values into
                // cusp longitudes and then recomputes the values from those longitudes, so every
                // pass starts from the previous pass's cusps.
                for (int l = 0; l < 5; l++)
                {
                    // The fractions 1/3, 2/3, 2/3 and 1/3 pair with offsets 30, 60, 120 and 150.
                    // Math.Asin returns NaN when the tangent product leaves -1 to 1, which a large
                    // tangent of latitude can cause, and that NaN then carries into the cusps.
                    double arctan5 = 1.0 / 3.0 * System.Math.Asin(System.Math.Tan(arctan * 0.017453292519944444) * System.Math.Tan(info.Place.Lat * 0.017453292519944444)) * 57.29577951307855;
                    double arctan6 = 2.0 / 3.0 * System.Math.Asin(System.Math.Tan(arctan2 * 0.017453292519944444) * System.Math.Tan(info.Place.Lat * 0.017453292519944444)) * 57.29577951307855;
                    double arctan7 = 2.0 / 3.0 * System.Math.Asin(System.Math.Tan(arctan3 * 0.017453292519944444) * System.Math.Tan(info.Place.Lat * 0.017453292519944444)) * 57.29577951307855;
                    double arctan8 = 1.0 / 3.0 * System.Math.Asin(System.Math.Tan(arctan4 * 0.017453292519944444) * System.Math.Tan(info.Place.Lat * 0.017453292519944444)) * 57.29577951307855;
                    double arctan9 = System.Math.Atan2(System.Math.Sin(arctan5 * 0.017453292519944444), System.Math.Tan(arctan * 0.017453292519944444) * System.Math.Cos(dd * 0.017453292519944444)) * 57.29577951307855;
                    double arctan10 = System.Math.Atan2(System.Math.Sin(arctan6 * 0.017453292519944444), System.Math.Tan(arctan2 * 0.017453292519944444) * System.Math.Cos(d2 * 0.017453292519944444)) * 57.29577951307855;
                    double arctan11 = System.Math.Atan2(System.Math.Sin(arctan7 * 0.017453292519944444), System.Math.Tan(arctan3 * 0.017453292519944444) * System.Math.Cos(d3 * 0.017453292519944444)) * 57.29577951307855;
                    double arctan12 = System.Math.Atan2(System.Math.Sin(arctan8 * 0.017453292519944444), System.Math.Tan(arctan4 * 0.017453292519944444) * System.Math.Cos(d4 * 0.017453292519944444)) * 57.29577951307855;
                    // Math.Atan2 returns a direction anywhere on the circle, but the result can
                    // still be the point opposite the one wanted. The checks after the loop settle
                    // that.
                    cusps[11] = RangeX(System.Math.Atan2(System.Math.Cos(arctan9 * 0.017453292519944444) * System.Math.Tan(dd * 0.017453292519944444), System.Math.Cos((arctan9 + se) * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                    cusps[12] = RangeX(System.Math.Atan2(System.Math.Cos(arctan10 * 0.017453292519944444) * System.Math.Tan(d2 * 0.017453292519944444), System.Math.Cos((arctan10 + se) * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                    cusps[2] = RangeX(System.Math.Atan2(System.Math.Cos(arctan11 * 0.017453292519944444) * System.Math.Tan(d3 * 0.017453292519944444), System.Math.Cos((arctan11 + se) * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                    cusps[3] = RangeX(System.Math.Atan2(System.Math.Cos(arctan12 * 0.017453292519944444) * System.Math.Tan(d4 * 0.017453292519944444), System.Math.Cos((arctan12 + se) * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                    // Recomputed as Asin of sin(cusp) times sin(se) from the longitudes just
                    // found, and fed into the next pass.
                    arctan = System.Math.Asin(System.Math.Sin(cusps[11] * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444)) * 57.29577951307855;
                    arctan2 = System.Math.Asin(System.Math.Sin(cusps[12] * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444)) * 57.29577951307855;
                    arctan3 = System.Math.Asin(System.Math.Sin(cusps[2] * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444)) * 57.29577951307855;
                    arctan4 = System.Math.Asin(System.Math.Sin(cusps[3] * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444)) * 57.29577951307855;
                }
                cusps[1] = Ang.Y;
                cusps[7] = RangeX(cusps[1] + 180.0, 0.0, 360.0, 360.0);
                cusps[10] = Ang.B;
                cusps[4] = RangeX(cusps[10] + 180.0, 0.0, 360.0, 360.0);
                // Cusp 11 must lie within 90 degrees ahead of cusp 10, cusp 12 within 90 behind
                // cusp 1, cusp 2 within 90 ahead of cusp 1, and cusp 3 within 90 ahead of cusp 2.
                // A larger forward distance after RangeX swaps the cusp for its opposite. The test
                // for cusp 3 uses cusps[2] after its own correction, so these checks must keep
                // this order.
                if (RangeX(cusps[11] - cusps[10], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[11] = RangeX(cusps[11] - 180.0, 0.0, 360.0, 360.0);
                }
                if (RangeX(cusps[1] - cusps[12], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[12] = RangeX(cusps[12] - 180.0, 0.0, 360.0, 360.0);
                }
                if (RangeX(cusps[2] - cusps[1], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[2] = RangeX(cusps[2] - 180.0, 0.0, 360.0, 360.0);
                }
                if (RangeX(cusps[3] - cusps[2], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[3] = RangeX(cusps[3] - 180.0, 0.0, 360.0, 360.0);
                }
                // The opposite points are set only after the corrections, so they follow the
                // corrected values.
                cusps[8] = RangeX(cusps[2] + 180.0, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(cusps[3] + 180.0, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(cusps[11] + 180.0, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(cusps[12] + 180.0, 0.0, 360.0, 360.0);
                for (int m = 1; m < 13; m++)
                {
                    HouseLines.Add(cusps[m]);
                }
            }
            // Latitude is not used here. Six points, lst, lst + 30 and so on up to lst + 150, are
            // each converted with Atan2(sin x, cos x cos se) to give cusps 10, 11, 12, 1, 2 and 3,
            // and the other six are their opposites.
            if (HsType == 5)
            {
                double lst2 = lst;
                double lst3 = RangeX(lst + 30.0, 0.0, 360.0, 360.0);
                double lst4 = RangeX(lst + 60.0, 0.0, 360.0, 360.0);
                double lst5 = RangeX(lst + 90.0, 0.0, 360.0, 360.0);
                double lst6 = RangeX(lst + 120.0, 0.0, 360.0, 360.0);
                double lst7 = RangeX(lst + 150.0, 0.0, 360.0, 360.0);
                cusps[10] = RangeX(System.Math.Atan2(System.Math.Sin(lst2 * 0.017453292519944444), System.Math.Cos(lst2 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                // Example with se = 23.44: x = 30 gives a tangent of 0.57735 / 0.91748 = 0.6293,
                // about 32.18 degrees. x = 0 gives 0 and x = 90 gives 90, so input and output
                // agree at the quarter points.
                cusps[11] = RangeX(System.Math.Atan2(System.Math.Sin(lst3 * 0.017453292519944444), System.Math.Cos(lst3 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[12] = RangeX(System.Math.Atan2(System.Math.Sin(lst4 * 0.017453292519944444), System.Math.Cos(lst4 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[1] = RangeX(System.Math.Atan2(System.Math.Sin(lst5 * 0.017453292519944444), System.Math.Cos(lst5 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[2] = RangeX(System.Math.Atan2(System.Math.Sin(lst6 * 0.017453292519944444), System.Math.Cos(lst6 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[3] = RangeX(System.Math.Atan2(System.Math.Sin(lst7 * 0.017453292519944444), System.Math.Cos(lst7 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[4] = RangeX(cusps[10] + 180.0, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(cusps[11] + 180.0, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(cusps[12] + 180.0, 0.0, 360.0, 360.0);
                cusps[7] = RangeX(cusps[1] + 180.0, 0.0, 360.0, 360.0);
                cusps[8] = RangeX(cusps[2] + 180.0, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(cusps[3] + 180.0, 0.0, 360.0, 360.0);
                for (int n = 1; n < 13; n++)
                {
                    HouseLines.Add(cusps[n]);
                }
            }
            // Uses the same six offsets as block 5, but the cos(se) factor moves to the sine term,
            // Atan2(sin x cos se, cos x), so results bend the other way. x = 30 gives a tangent of
            // 0.57735 × 0.91748 = 0.5297, about 27.91 degrees.
            if (HsType == 6)
            {
                double lst2 = lst;
                double lst3 = RangeX(lst + 30.0, 0.0, 360.0, 360.0);
                double lst4 = RangeX(lst + 60.0, 0.0, 360.0, 360.0);
                double lst5 = RangeX(lst + 90.0, 0.0, 360.0, 360.0);
                double lst6 = RangeX(lst + 120.0, 0.0, 360.0, 360.0);
                double lst7 = RangeX(lst + 150.0, 0.0, 360.0, 360.0);
                cusps[10] = RangeX(System.Math.Atan2(System.Math.Sin(lst2 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444), System.Math.Cos(lst2 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[11] = RangeX(System.Math.Atan2(System.Math.Sin(lst3 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444), System.Math.Cos(lst3 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[12] = RangeX(System.Math.Atan2(System.Math.Sin(lst4 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444), System.Math.Cos(lst4 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[1] = RangeX(System.Math.Atan2(System.Math.Sin(lst5 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444), System.Math.Cos(lst5 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[2] = RangeX(System.Math.Atan2(System.Math.Sin(lst6 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444), System.Math.Cos(lst6 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[3] = RangeX(System.Math.Atan2(System.Math.Sin(lst7 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444), System.Math.Cos(lst7 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[4] = RangeX(cusps[10] + 180.0, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(cusps[11] + 180.0, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(cusps[12] + 180.0, 0.0, 360.0, 360.0);
                cusps[7] = RangeX(cusps[1] + 180.0, 0.0, 360.0, 360.0);
                cusps[8] = RangeX(cusps[2] + 180.0, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(cusps[3] + 180.0, 0.0, 360.0, 360.0);
                for (int h = 1; h < 13; h++)
                {
                    HouseLines.Add(cusps[h]);
                }
            }
            // Derives a step dd3 from Ang.B, se and latitude and spaces five points by that step.
            // Each point is converted with a formula that includes latitude, giving cusps 11, 12,
            // 1, 2 and 3, while cusps[10] is Ang.B.
            if (HsType == 7)
            {
                // The inner Asin produces degrees that are converted straight back to radians for
                // Math.Tan. The outer Asin of that tangent times tan(latitude) returns NaN when
                // the product leaves -1 to 1.
                double dd = System.Math.Asin(System.Math.Tan(System.Math.Asin(System.Math.Sin(Ang.B * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444)) * 57.29577951307855 * 0.017453292519944444) * System.Math.Tan(info.Place.Lat * 0.017453292519944444)) * 57.29577951307855;
                double dd2 = lst - dd;
                // Since dd2 = lst - dd, the argument reduces to (90 + dd) / 3 before RangeX, so dd
                // = 0 gives a step of 30.
                double dd3 = RangeX((lst + 90.0 - dd2) / 3.0, 0.0, 360.0, 360.0);
                // With dd = 0 the five points are lst - 60, lst - 30, lst, lst + 30 and lst + 60,
                // used for cusps 11, 12, 1, 2 and 3.
                double dd4 = dd2 + dd3 - 90.0;
                double dd5 = dd4 + dd3;
                double dd6 = dd5 + dd3;
                double dd7 = dd6 + dd3;
                double dd8 = dd7 + dd3;
                // Atan2 of cos x against the negated sum picks the quadrant. The points need no
                // reduction beforehand, because sine and cosine repeat every 360 degrees.
                cusps[11] = RangeX(System.Math.Atan2(System.Math.Cos(dd4 * 0.017453292519944444), -(System.Math.Tan(info.Place.Lat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444) + System.Math.Sin(dd4 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444))) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[12] = RangeX(System.Math.Atan2(System.Math.Cos(dd5 * 0.017453292519944444), -(System.Math.Tan(info.Place.Lat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444) + System.Math.Sin(dd5 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444))) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[1] = RangeX(System.Math.Atan2(System.Math.Cos(dd6 * 0.017453292519944444), -(System.Math.Tan(info.Place.Lat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444) + System.Math.Sin(dd6 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444))) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[2] = RangeX(System.Math.Atan2(System.Math.Cos(dd7 * 0.017453292519944444), -(System.Math.Tan(info.Place.Lat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444) + System.Math.Sin(dd7 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444))) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[3] = RangeX(System.Math.Atan2(System.Math.Cos(dd8 * 0.017453292519944444), -(System.Math.Tan(info.Place.Lat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444) + System.Math.Sin(dd8 * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444))) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[10] = Ang.B;
                cusps[4] = RangeX(cusps[10] + 180.0, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(cusps[11] + 180.0, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(cusps[12] + 180.0, 0.0, 360.0, 360.0);
                cusps[7] = RangeX(cusps[1] + 180.0, 0.0, 360.0, 360.0);
                cusps[8] = RangeX(cusps[2] + 180.0, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(cusps[3] + 180.0, 0.0, 360.0, 360.0);
                for (int h = 1; h < 13; h++)
                {
                    HouseLines.Add(cusps[h]);
                }
            }
            // Takes the forward arc from Ang.B to Ang.Y, converts it with se, and splits both it
            // and its complement to 180 into thirds, then converts the thirds back. Cusps 11 and
            // 12 are measured forward from Ang.B, and cusps 2 and 3 backward from the point
            // opposite Ang.B.
            if (HsType == 8)
            {
                double dd = RangeX(Ang.Y - Ang.B, 0.0, 360.0, 360.0);
                // Example: an arc of 90 gives Atan2(cos se, 0) = 90, so dd2 = 90 and arctan = 90,
                // with thirds of 30 and two-thirds of 60.
                double dd2 = RangeX(System.Math.Atan2(System.Math.Sin(dd * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444), System.Math.Cos(dd * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double arctan = RangeX(180.0 - dd2, 0.0, 360.0, 360.0);
                double arctan2 = dd2 / 3.0;
                double arctan3 = arctan / 3.0;
                double arctan4 = arctan2 * 2.0;
                double arctan5 = arctan3 * 2.0;
                // With se = 23.44, a third of 30 converts to about 32.18 and two-thirds of 60 to
                // about 62.09.
                double arctan6 = RangeX(System.Math.Atan2(System.Math.Sin(arctan2 * 0.017453292519944444), System.Math.Cos(se * 0.017453292519944444) * System.Math.Cos(arctan2 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double arctan7 = RangeX(System.Math.Atan2(System.Math.Sin(arctan4 * 0.017453292519944444), System.Math.Cos(se * 0.017453292519944444) * System.Math.Cos(arctan4 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double arctan8 = RangeX(System.Math.Atan2(System.Math.Sin(arctan5 * 0.017453292519944444), System.Math.Cos(se * 0.017453292519944444) * System.Math.Cos(arctan5 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double arctan9 = RangeX(System.Math.Atan2(System.Math.Sin(arctan3 * 0.017453292519944444), System.Math.Cos(se * 0.017453292519944444) * System.Math.Cos(arctan3 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[1] = Ang.Y;
                cusps[7] = RangeX(cusps[1] + 180.0, 0.0, 360.0, 360.0);
                cusps[10] = Ang.B;
                cusps[4] = RangeX(cusps[10] + 180.0, 0.0, 360.0, 360.0);
                // A value above 180 after RangeX is pulled back by 180, so each offset stays
                // within the half circle measured from its reference cusp.
                if (RangeX(arctan6, 0.0, 360.0, 360.0) > 180.0)
                {
                    arctan6 -= 180.0;
                }
                if (RangeX(arctan7, 0.0, 360.0, 360.0) > 180.0)
                {
                    arctan7 -= 180.0;
                }
                if (RangeX(arctan8, 0.0, 360.0, 360.0) > 180.0)
                {
                    arctan8 -= 180.0;
                }
                if (RangeX(arctan9, 0.0, 360.0, 360.0) > 180.0)
                {
                    arctan9 -= 180.0;
                }
                // Continuing the example: cusps[11] = B + 32.18, cusps[12] = B + 62.09, cusps[2] =
                // B + 117.91 and cusps[3] = B + 147.82. These rise steadily between cusps[10] and
                // cusps[4], with cusps[1] at B + 90.
                cusps[11] = RangeX(cusps[10] + arctan6, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(cusps[11] + 180.0, 0.0, 360.0, 360.0);
                cusps[12] = RangeX(cusps[10] + arctan7, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(cusps[12] + 180.0, 0.0, 360.0, 360.0);
                cusps[2] = RangeX(cusps[10] - arctan8 + 180.0, 0.0, 360.0, 360.0);
                cusps[8] = RangeX(cusps[2] + 180.0, 0.0, 360.0, 360.0);
                cusps[3] = RangeX(cusps[10] - arctan9 + 180.0, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(cusps[3] + 180.0, 0.0, 360.0, 360.0);
                for (int h = 1; h < 13; h++)
                {
                    HouseLines.Add(cusps[h]);
                }
            }
            // Each entry is computed directly from h, lst, se and latitude, without the cusps
            // array and without RangeX.
            if (HsType == 9)
            {
                for (int h = 1; h < 13; h++)
                {
                    // For h = 1 to 12 the angle runs 90, 120, and so on up to 420 degrees. The
                    // extra 0.000001 keeps h = 1 and h = 7 off exactly 90 and 270, where the
                    // tangent has no finite value.
                    double arctan11 = (60.000001 + 30.0 * h) * 0.017453292519944444;
                    double arctan12 = System.Math.Atan(System.Math.Tan(arctan11) * System.Math.Cos(info.Place.Lat * 0.017453292519944444));
                    // Math.Atan covers only half a turn. The two checks add pi once for a negative
                    // result and again when the sine of the source angle is negative, so the final
                    // angle follows the signs of sine and cosine.
                    if (arctan12 < 0.0)
                    {
                        arctan12 += pi;
                    }
                    if (System.Math.Sin(arctan11) < 0.0)
                    {
                        arctan12 += pi;
                    }
                    // sinPart and cosPart are the numerator and denominator passed to Math.Atan as
                    // a ratio. The same two-step adjustment follows, this time keyed on sinPart.
                    double sinPart = System.Math.Sin(lst * 0.017453292519944444 + arctan12);
                    double cosPart = System.Math.Cos(lst * 0.017453292519944444 + arctan12) * System.Math.Cos(se * 0.017453292519944444) - System.Math.Sin(arctan12) * System.Math.Tan(info.Place.Lat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444);
                    // A cosPart of zero with a nonzero sinPart gives an infinite ratio, which
                    // Math.Atan turns into a quarter turn of matching sign.
                    double cusp = System.Math.Atan(sinPart / cosPart);
                    if (cusp < 0.0)
                    {
                        cusp += pi;
                    }
                    if (sinPart < 0.0)
                    {
                        cusp += pi;
                    }
                    // Only converted to degrees. The entry is added without RangeX, so its range
                    // is whatever the two pi additions leave.
                    cusp *= 57.29577951307855;
                    HouseLines.Add(cusp);
                }
            }
            // Uses the same cusp formula as block 9, but with the angle 60 + 30h, no small offset,
            // and no intermediate Atan step, so the raw angle goes into the sine and cosine terms.
            if (HsType == 10)
            {
                for (int h = 1; h < 13; h++)
                {
                    double arctan = (60.0 + 30.0 * h) * 0.017453292519944444;
                    double sinPart = System.Math.Sin(lst * 0.017453292519944444 + arctan);
                    // At h = 1 the angle is exactly 90 degrees, but only its sine and cosine are
                    // taken, and both stay finite.
                    double arctan13 = System.Math.Atan(sinPart / (System.Math.Cos(lst * 0.017453292519944444 + arctan) * System.Math.Cos(se * 0.017453292519944444) - System.Math.Sin(arctan) * System.Math.Tan(info.Place.Lat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444)));
                    if (arctan13 < 0.0)
                    {
                        arctan13 += pi;
                    }
                    if (sinPart < 0.0)
                    {
                        arctan13 += pi;
                    }
                    arctan13 *= 57.29577951307855;
                    HouseLines.Add(arctan13);
                }
            }
            // Builds latitude ratios, one third and two thirds of tan(latitude), for the offsets
            // 30, 60, 120 and 150 from lst. Each is converted in two Math.Atan steps, then turned
            // into place against cusps[10] or cusps[1].
            if (HsType == 11)
            {
                double dd = lst + 30.0;
                double dd2 = lst + 60.0;
                double dd3 = lst + 120.0;
                double dd4 = lst + 150.0;
                // dd5 and dd8 use one third of tan(latitude), pairing with offsets dd and dd4. dd6
                // and dd7 use two thirds, pairing with dd2 and dd3. At latitude 45 the tangent is
                // 1, so dd5 ≈ 18.43 and dd6 ≈ 33.69 degrees.
                double dd5 = System.Math.Atan(System.Math.Tan(info.Place.Lat * 0.017453292519944444) / 3.0) * 57.29577951307855;
                double dd6 = System.Math.Atan(2.0 * System.Math.Tan(info.Place.Lat * 0.017453292519944444) / 3.0) * 57.29577951307855;
                double dd7 = System.Math.Atan(2.0 * System.Math.Tan(info.Place.Lat * 0.017453292519944444) / 3.0) * 57.29577951307855;
                double dd8 = System.Math.Atan(System.Math.Tan(info.Place.Lat * 0.017453292519944444) / 3.0) * 57.29577951307855;
                double dd9 = System.Math.Atan(System.Math.Tan(dd5 * 0.017453292519944444) / System.Math.Cos(dd * 0.017453292519944444)) * 57.29577951307855;
                double dd10 = System.Math.Atan(System.Math.Tan(dd6 * 0.017453292519944444) / System.Math.Cos(dd2 * 0.017453292519944444)) * 57.29577951307855;
                double dd11 = System.Math.Atan(System.Math.Tan(dd7 * 0.017453292519944444) / System.Math.Cos(dd3 * 0.017453292519944444)) * 57.29577951307855;
                double dd12 = System.Math.Atan(System.Math.Tan(dd8 * 0.017453292519944444) / System.Math.Cos(dd4 * 0.017453292519944444)) * 57.29577951307855;
                // Math.Atan stays within ±90 degrees, so any of dd13 to dd16 may come out as the
                // point opposite the one wanted.
                double dd13 = System.Math.Atan(System.Math.Tan(dd * 0.017453292519944444) * System.Math.Cos(dd9 * 0.017453292519944444) / System.Math.Cos((dd9 + se) * 0.017453292519944444)) * 57.29577951307855;
                double dd14 = System.Math.Atan(System.Math.Tan(dd2 * 0.017453292519944444) * System.Math.Cos(dd10 * 0.017453292519944444) / System.Math.Cos((dd10 + se) * 0.017453292519944444)) * 57.29577951307855;
                double dd15 = System.Math.Atan(System.Math.Tan(dd3 * 0.017453292519944444) * System.Math.Cos(dd11 * 0.017453292519944444) / System.Math.Cos((dd11 + se) * 0.017453292519944444)) * 57.29577951307855;
                double dd16 = System.Math.Atan(System.Math.Tan(dd4 * 0.017453292519944444) * System.Math.Cos(dd12 * 0.017453292519944444) / System.Math.Cos((dd12 + se) * 0.017453292519944444)) * 57.29577951307855;
                cusps[10] = Ang.B;
                cusps[4] = RangeX(cusps[10] + 180.0, 0.0, 360.0, 360.0);
                cusps[1] = Ang.Y;
                cusps[7] = RangeX(cusps[1] + 180.0, 0.0, 360.0, 360.0);
                // dd13 and dd14 are tested against cusps[10], and dd15 and dd16 against cusps[1].
                // When the forward distance after RangeX exceeds 180, 180 is subtracted, and each
                // value then goes through RangeX before it is stored.
                if (RangeX(dd13 - cusps[10], 0.0, 360.0, 360.0) > 180.0)
                {
                    dd13 -= 180.0;
                }
                if (RangeX(dd14 - cusps[10], 0.0, 360.0, 360.0) > 180.0)
                {
                    dd14 -= 180.0;
                }
                if (RangeX(dd15 - cusps[1], 0.0, 360.0, 360.0) > 180.0)
                {
                    dd15 -= 180.0;
                }
                if (RangeX(dd16 - cusps[1], 0.0, 360.0, 360.0) > 180.0)
                {
                    dd16 -= 180.0;
                }
                cusps[11] = RangeX(dd13, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(cusps[11] + 180.0, 0.0, 360.0, 360.0);
                cusps[12] = RangeX(dd14, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(cusps[12] + 180.0, 0.0, 360.0, 360.0);
                cusps[2] = RangeX(dd15, 0.0, 360.0, 360.0);
                cusps[8] = RangeX(cusps[2] + 180.0, 0.0, 360.0, 360.0);
                cusps[3] = RangeX(dd16, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(cusps[3] + 180.0, 0.0, 360.0, 360.0);
                for (int h = 1; h < 13; h++)
                {
                    HouseLines.Add(cusps[h]);
                }
            }
            // Uses neither se nor lst. It divides the arc between the two times in sunTimes into
            // six equal steps going backward from Ang.Y to cusps[7], and the rest of the circle
            // into six steps going forward.
            if (HsType == 12)
            {
                HMSPr sunTimes = default(HMSPr);
                sunTimes = SunriseSunset(info);
                // The difference of the two HMS2DEC values is taken as hours and scaled so that 24
                // maps to 360 degrees. Example: a gap of 14 gives dd = 210 and arctan = 150, with
                // backward steps of 35 and forward steps of 25.
                double dd = (HMS2DEC(sunTimes.B) - HMS2DEC(sunTimes.L)) / 24.0 * 360.0;
                double arctan = 360.0 - dd;
                double arctan14 = dd / 6.0;
                double arctan15 = arctan / 6.0;
                cusps[1] = Ang.Y;
                // Each cusp from 12 down to 7 is one step before the last, so cusps[7] ends up dd
                // behind cusps[1]. Every line depends on the one above it, so their order matters.
                cusps[12] = RangeX(cusps[1] - arctan14, 0.0, 360.0, 360.0);
                cusps[11] = RangeX(cusps[12] - arctan14, 0.0, 360.0, 360.0);
                cusps[10] = RangeX(cusps[11] - arctan14, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(cusps[10] - arctan14, 0.0, 360.0, 360.0);
                cusps[8] = RangeX(cusps[9] - arctan14, 0.0, 360.0, 360.0);
                cusps[7] = RangeX(cusps[8] - arctan14, 0.0, 360.0, 360.0);
                // Forward chain for cusps 2 to 6. One more step of arctan15 past cusps[6] would
                // reach cusps[1] + 360 - dd, the same point as cusps[7].
                cusps[2] = RangeX(cusps[1] + arctan15, 0.0, 360.0, 360.0);
                cusps[3] = RangeX(cusps[2] + arctan15, 0.0, 360.0, 360.0);
                cusps[4] = RangeX(cusps[3] + arctan15, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(cusps[4] + arctan15, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(cusps[5] + arctan15, 0.0, 360.0, 360.0);
                for (int h = 1; h < 13; h++)
                {
                    HouseLines.Add(cusps[h]);
                }
            }
            // Derives an angle arctan16 from Ang.Y, se and latitude and takes six offsets from it
            // in 30-degree steps. Each offset is scaled by cos(dd3) through Math.Atan and
            // subtracted from Ang.Y, and cusps[10] is computed here rather than taken from Ang.B.
            if (HsType == 13)
            {
                double dd = Ang.Y;
                double arctan = System.Math.Asin(System.Math.Sin(dd * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444)) * 57.29577951307855;
                double dd2 = RangeX(lst + 90.0, 0.0, 360.0, 360.0);
                // Math.Acos returns 0 to 180 degrees, so cos(dd3), the only way dd3 is used below,
                // ranges over -1 to 1.
                double dd3 = System.Math.Acos(System.Math.Sin(info.Place.Lat * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444) + System.Math.Cos(info.Place.Lat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444) * System.Math.Cos(dd2 * 0.017453292519944444)) * 57.29577951307855;
                // Math.Asin returns NaN when the ratio leaves -1 to 1.
                double arctan16 = System.Math.Asin(System.Math.Sin(arctan * 0.017453292519944444) / System.Math.Cos(info.Place.Lat * 0.017453292519944444)) * 57.29577951307855;
                // The subtractions below pair offsets with cusps as follows: dd5 (+0) gives cusp
                // 1, dd8 (+30) cusp 12, dd6 (+60) cusp 11, dd4 (+90) cusp 10, dd7 (-30) cusp 2 and
                // dd9 (-60) cusp 3.
                double dd4 = arctan16 + 90.0;
                double dd5 = arctan16;
                double dd6 = arctan16 + 60.0;
                double dd7 = arctan16 - 30.0;
                double dd8 = arctan16 + 30.0;
                double dd9 = arctan16 - 60.0;
                // When cos(dd3) is 1, each Math.Atan returns its offset folded into ±90, so an
                // offset of 100 comes back as -80.
                double dd13 = RangeX(System.Math.Atan(System.Math.Cos(dd3 * 0.017453292519944444) * System.Math.Tan(dd4 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double dd14 = RangeX(System.Math.Atan(System.Math.Cos(dd3 * 0.017453292519944444) * System.Math.Tan(dd6 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double dd15 = RangeX(System.Math.Atan(System.Math.Cos(dd3 * 0.017453292519944444) * System.Math.Tan(dd8 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double dd10 = RangeX(System.Math.Atan(System.Math.Cos(dd3 * 0.017453292519944444) * System.Math.Tan(dd5 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double dd11 = RangeX(System.Math.Atan(System.Math.Cos(dd3 * 0.017453292519944444) * System.Math.Tan(dd7 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                double dd12 = RangeX(System.Math.Atan(System.Math.Cos(dd3 * 0.017453292519944444) * System.Math.Tan(dd9 * 0.017453292519944444)) * 57.29577951307855, 0.0, 360.0, 360.0);
                cusps[1] = RangeX(dd - dd10, 0.0, 360.0, 360.0);
                cusps[1] = RangeX(cusps[1], 0.0, 360.0, 360.0);
                cusps[7] = RangeX(180.0 + cusps[1], 0.0, 360.0, 360.0);
                cusps[12] = RangeX(dd - dd15, 0.0, 360.0, 360.0);
                // Each check uses the neighbour set just before it: cusp 1 for 12, 12 for 11, 11
                // for 10, 1 for 2 and 2 for 3. A distance over 90 swaps the cusp for its opposite
                // point, so these lines must run in this order.
                if (RangeX(cusps[1] - cusps[12], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[12] = RangeX(cusps[12] - 180.0, 0.0, 360.0, 360.0);
                }
                cusps[6] = RangeX(180.0 + cusps[12], 0.0, 360.0, 360.0);
                cusps[11] = RangeX(dd - dd14, 0.0, 360.0, 360.0);
                if (RangeX(cusps[12] - cusps[11], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[11] = RangeX(cusps[11] - 180.0, 0.0, 360.0, 360.0);
                }
                cusps[5] = RangeX(180.0 + cusps[11], 0.0, 360.0, 360.0);
                cusps[10] = RangeX(dd - dd13, 0.0, 360.0, 360.0);
                if (RangeX(cusps[11] - cusps[10], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[10] = RangeX(cusps[10] - 180.0, 0.0, 360.0, 360.0);
                }
                cusps[4] = RangeX(180.0 + cusps[10], 0.0, 360.0, 360.0);
                cusps[2] = RangeX(dd - dd11, 0.0, 360.0, 360.0);
                if (RangeX(cusps[2] - cusps[1], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[2] = RangeX(cusps[2] - 180.0, 0.0, 360.0, 360.0);
                }
                cusps[8] = RangeX(180.0 + cusps[2], 0.0, 360.0, 360.0);
                cusps[3] = RangeX(dd - dd12, 0.0, 360.0, 360.0);
                if (RangeX(cusps[3] - cusps[2], 0.0, 360.0, 360.0) > 90.0)
                {
                    cusps[3] = RangeX(cusps[3] - 180.0, 0.0, 360.0, 360.0);
                }
                cusps[9] = RangeX(180.0 + cusps[3], 0.0, 360.0, 360.0);
                for (int h = 1; h < 13; h++)
                {
                    HouseLines.Add(cusps[h]);
                }
            }
            // Starts at the multiple of 30 at or below Ang.Y and steps by 30. Ang.Y = 47.5 gives
            // n2 = 1, so the entries are 30, 60, 90 and so on, with the twelfth at 360 before
            // RangeX.
            if (HsType == 14)
            {
                int n2 = (int)System.Math.Floor(Ang.Y / 30.0);
                for (int h = 0; h < 12; h++)
                {
                    HouseLines.Add(RangeX((n2 + h) * 30, 0.0, 360.0, 360.0));
                }
            }
            // Follows block 9's loop with three changes: the time angle is shifted by 12 hours
            // before scaling, colat replaces latitude, and each result gets 180 added and passes
            // through RangeX.
            if (HsType == 15)
            {
                // RangeX works on hours here, with bounds 0 and 24, before the 15-degree scaling.
                // 18 hours gives 6, and then 90 degrees.
                double lst2 = RangeX(LT2LST(info) - 12.0, 0.0, 24.0, 24.0) * 15.0;
                // colat is 90 minus latitude north of the equator and -90 minus latitude south of
                // it, so latitude 40 gives 50 and latitude -30 gives -60. Its sign follows the
                // latitude's.
                double colat = 90.0 - info.Place.Lat;
                if (info.Place.Lat < 0.0)
                {
                    colat = -90.0 - info.Place.Lat;
                }
                for (int h = 1; h < 13; h++)
                {
                    double arctan11 = (60.000001 + 30.0 * h) * 0.017453292519944444;
                    double arctan12 = System.Math.Atan(System.Math.Tan(arctan11) * System.Math.Cos(colat * 0.017453292519944444));
                    if (arctan12 < 0.0)
                    {
                        arctan12 += pi;
                    }
                    if (System.Math.Sin(arctan11) < 0.0)
                    {
                        arctan12 += pi;
                    }
                    double sinPart = System.Math.Sin(lst2 * 0.017453292519944444 + arctan12);
                    double cosPart = System.Math.Cos(lst2 * 0.017453292519944444 + arctan12) * System.Math.Cos(se * 0.017453292519944444) - System.Math.Sin(arctan12) * System.Math.Tan(colat * 0.017453292519944444) * System.Math.Sin(se * 0.017453292519944444);
                    double cusp = System.Math.Atan(sinPart / cosPart);
                    if (cusp < 0.0)
                    {
                        cusp += pi;
                    }
                    if (sinPart < 0.0)
                    {
                        cusp += pi;
                    }
                    // The 180-degree turn is applied after the same two pi additions as in block
                    // 9.
                    cusp = RangeX(cusp * 57.29577951307855 + 180.0, 0.0, 360.0, 360.0);
                    HouseLines.Add(cusp);
                }
            }
            // Converts Ang.Y with se into dd and splits the arc from lst to dd, and its complement
            // to 180, into thirds. Two points go in each part, and those four are converted back
            // to give cusps 11, 12, 2 and 3.
            if (HsType == 16)
            {
                // The two checks after Math.Atan follow block 9's pattern, keyed on sin(Ang.Y).
                double dd = System.Math.Atan(System.Math.Tan(Ang.Y * 0.017453292519944444) * System.Math.Cos(se * 0.017453292519944444));
                if (dd < 0.0)
                {
                    dd += pi;
                }
                if (System.Math.Sin(Ang.Y * 0.017453292519944444) < 0.0)
                {
                    dd += pi;
                }
                dd *= 57.29577951307855;
                // dd2 is the forward arc from lst to dd. arctan is a third of it, and arctan2 a
                // third of what remains up to 180.
                double dd2 = RangeX(dd - lst, 0.0, 360.0, 360.0);
                double arctan = dd2 / 3.0;
                double arctan2 = (180.0 - dd2) / 3.0;
                // dd3 and dd3b lie one and two thirds of the way from lst towards dd. dd4 and dd4b
                // lie one and two thirds beyond dd.
                double dd3 = RangeX(lst + arctan, 0.0, 360.0, 360.0);
                double dd3b = RangeX(dd3 + arctan, 0.0, 360.0, 360.0);
                double dd4 = RangeX(dd + arctan2, 0.0, 360.0, 360.0);
                double dd4b = RangeX(dd4 + arctan2, 0.0, 360.0, 360.0);
                // Math.Atan gives at most ±90 degrees, so 180 is added for a negative result and
                // again when sin(x) is negative, which puts the result in the quadrant of x. With
                // cos(se) = 0.91748: x = 120 gives -62.09, then 117.91; x = 240 gives 62.09, then
                // 242.09; x = 300 gives -62.09, then 117.91, then 297.91.
                double dd5 = System.Math.Atan(System.Math.Tan(dd3 * 0.017453292519944444) / System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855;
                if (dd5 < 0.0)
                {
                    dd5 += 180.0;
                }
                if (System.Math.Sin(dd3 * 0.017453292519944444) < 0.0)
                {
                    dd5 += 180.0;
                }
                double dd6 = System.Math.Atan(System.Math.Tan(dd3b * 0.017453292519944444) / System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855;
                if (dd6 < 0.0)
                {
                    dd6 += 180.0;
                }
                if (System.Math.Sin(dd3b * 0.017453292519944444) < 0.0)
                {
                    dd6 += 180.0;
                }
                double dd7 = System.Math.Atan(System.Math.Tan(dd4 * 0.017453292519944444) / System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855;
                if (dd7 < 0.0)
                {
                    dd7 += 180.0;
                }
                if (System.Math.Sin(dd4 * 0.017453292519944444) < 0.0)
                {
                    dd7 += 180.0;
                }
                double dd8 = System.Math.Atan(System.Math.Tan(dd4b * 0.017453292519944444) / System.Math.Cos(se * 0.017453292519944444)) * 57.29577951307855;
                if (dd8 < 0.0)
                {
                    dd8 += 180.0;
                }
                if (System.Math.Sin(dd4b * 0.017453292519944444) < 0.0)
                {
                    dd8 += 180.0;
                }
                // Cusps 1 and 10 come straight from Ang, the converted points fill cusps 11, 12, 2
                // and 3, and every other cusp lies 180 degrees from its partner.
                cusps[1] = Ang.Y;
                cusps[7] = RangeX(180.0 + cusps[1], 0.0, 360.0, 360.0);
                cusps[10] = Ang.B;
                cusps[4] = RangeX(180.0 + cusps[10], 0.0, 360.0, 360.0);
                cusps[11] = RangeX(dd5, 0.0, 360.0, 360.0);
                cusps[5] = RangeX(180.0 + cusps[11], 0.0, 360.0, 360.0);
                cusps[12] = RangeX(dd6, 0.0, 360.0, 360.0);
                cusps[6] = RangeX(180.0 + cusps[12], 0.0, 360.0, 360.0);
                cusps[2] = RangeX(dd7, 0.0, 360.0, 360.0);
                cusps[8] = RangeX(180.0 + cusps[2], 0.0, 360.0, 360.0);
                cusps[3] = RangeX(dd8, 0.0, 360.0, 360.0);
                cusps[9] = RangeX(180.0 + cusps[3], 0.0, 360.0, 360.0);
                for (int h = 1; h < 13; h++)
                {
                    HouseLines.Add(cusps[h]);
                }
            }
            // For blocks that fill the cusps array, list entries 0 to 11 hold cusps 1 to 12. The
            // other blocks add their twelve values in loop order.
            return HouseLines;
        }
    }
}
