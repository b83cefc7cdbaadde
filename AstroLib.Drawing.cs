/*
 * Draws astrology chart graphics with GDI+ onto a caller-supplied Graphics of width r and height
 * b. MkAsp draws an aspect grid for one chart, MkCht2 a two-chart wheel, and MkAsp2 a cross-aspect
 * grid between two charts. Each method first fills fixed 20-slot position arrays with LoadBC and
 * then aspect and orb matrices with LoadAspct or LoadAsp2, so olist must have at most 20 entries.
 * Those matrices are indexed by position in olist, not by planet code. Glyphs come from PlanChar,
 * SignChar and AspChar, and the dignity tables (PrimRuler, RulesA, RulesB, Exalted, Detriment,
 * Fall) set the label colours.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Astro
{
    public partial class AstroLib
    {
        public void MkAsp(FontFamily ff, System.Drawing.Graphics g, List<int> olist, List<int> alist, int HsType, TInfo inf, int r, int b)
        {
            // BC gets one position per olist entry in list order, and BCAspect and BCAngle use the
            // same order for both indices.
            HMSPr[] BC = new HMSPr[20];
            double[,] BCAspect = new double[20, 20];
            double[,] BCAngle = new double[20, 20];
            // LoadBC must run before LoadAspct, which reads the positions from BC.
            LoadBC(inf, olist, BC);
            LoadAspct(BC, olist, alist, BCAspect, BCAngle);
            // The grid has c+1 columns of width d and c+2 rows of height e; integer division
            // leaves any remainder blank. For example, b=440 and c=9 give e=40, and r=500 gives
            // d=50.
            int c = olist.Count;
            int e = b / (c + 2);
            int d = r / (c + 1);
            // These two lines close the right and bottom edges one pixel outside the last cell.
            g.DrawLine(Pens.Black, d * (c + 1) + 1, 0, d * (c + 1) + 1, e * (c + 2) + 1);
            g.DrawLine(Pens.Black, 0, e * (c + 2) + 1, d * (c + 1) + 1, e * (c + 2) + 1);
            // This diagonal runs from the left edge one row down to the bottom-right corner,
            // across the triangle grid.
            g.DrawLine(Pens.Black, 0, e, d * (c + 1), e * (c + 2));
            // Together with the loop's lines at x=d and y=2e, these lines are drawn one pixel
            // before them, which doubles the width of the header column and header-row separators.
            g.DrawLine(Pens.Black, d - 1, 0, d - 1, e * (c + 2));
            g.DrawLine(Pens.Black, 0, 2 * e - 1, d * (c + 1), 2 * e - 1);
            int i;
            // Here i runs from 1 to c+2, so each row and column edge gets a line.
            for (i = 1; i < c + 3; i++)
            {
                g.DrawLine(Pens.Black, i * d, 0, i * d, e * (c + 2));
                g.DrawLine(Pens.Black, 0, i * e, d * (c + 1), i * e);
            }

            StringFormat drawFormat1 = new StringFormat(){Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center};
            int j;
            for (j = 1; j < c + 1; j++)
            {
                Font drawFont1;
                SolidBrush drawBrush1;
                float drawX1, drawX2, drawX3;
                float drawY1, drawY2, drawY3;
                HMS m;
                // Column j and row j+1 both stand for olist[j-1]. Row 1 holds the position labels,
                // so the row header sits at j*e + 1.5e.
                drawX1 = j * d + d / 2f;
                drawY1 = e / 2f;
                // A retro value of 1 shows the glyph in red in both headers.
                if (BC[j - 1].retro == 1)
                {
                    drawBrush1 = new SolidBrush(Color.Red);
                }
                else
                {
                    drawBrush1 = new SolidBrush(Color.Black);
                }

                drawFont1 = new Font(ff, e, FontStyle.Bold, GraphicsUnit.Pixel);
                g.DrawString(PlanChar.Substring(olist.ElementAt(j - 1), 1), drawFont1, drawBrush1, drawX1, drawY1, drawFormat1);
                drawX2 = d / 2f;
                drawY2 = j * e + e * 1.5f;
                g.DrawString(PlanChar.Substring(olist.ElementAt(j - 1), 1), drawFont1, drawBrush1, drawX2, drawY2, drawFormat1);
                // The label brush starts black and is replaced by the checks below in order
                // (green, blue, crimson), so a later match wins.
                drawBrush1 = new SolidBrush(Color.Black);
                drawX3 = j * d + d / 2f;
                drawY3 = e * 1.5f;
                m = BC[j - 1].L;
                // Hr holds whole degrees, so dividing by 30 gives a sign index from 0 to 11. For
                // example, Hr=95 gives sign=3, and the label shows 5 degrees into that sign.
                int sign = m.Hr / 30;
                int pidx = olist.ElementAt(j - 1);
                // PrimRuler values are one more than olist codes, hence the search for ruler-1. rs
                // is the ruler's own 1-based sign, from its decimal longitude over 30, plus 1.
                int ruler = PrimRuler[sign];
                int ri = olist.IndexOf(ruler - 1);
                if (ri > -1)
                {
                    int rs = (int)(HMS2DEC(BC[ri].L) / 30d + 1d);
                    // Because && binds tighter than ||, the pidx 2-or-3 limit applies only to the
                    // RulesB comparison. Green is kept only when the ruler is not in this planet's
                    // own sign.
                    if (rs == RulesA[pidx] || rs == RulesB[pidx] && (pidx == 2 || pidx == 3))
                    {
                        if (sign + 1 != rs)
                        {
                            drawBrush1 = new SolidBrush(Color.Green);
                        }
                    }
                }

                if (sign + 1 == Exalted[pidx] || sign + 1 == RulesA[pidx] || sign + 1 == RulesB[pidx])
                {
                    drawBrush1 = new SolidBrush(Color.Blue);
                }

                if (sign + 1 == Detriment[pidx] || sign + 1 == Fall[pidx])
                {
                    drawBrush1 = new SolidBrush(Color.Crimson);
                }

                drawFont1 = new Font(ff, e / 2.75f, FontStyle.Regular, GraphicsUnit.Pixel);
                // The label is degrees within the sign, the sign glyph, then minutes padded to two
                // digits. For example, Min=7 shows as "07".
                g.DrawString((m.Hr - sign * 30) + SignChar.Substring(sign, 1) + m.Min.ToString("##00"), drawFont1, drawBrush1, drawX3, drawY3, drawFormat1);
            }

            // Only pairs with y < x1 are visited. Each pair's glyph goes in column x1+1, row y+2,
            // above the diagonal, and its orb goes in the mirrored cell below it.
            for (int y = 0; y < c - 1; y++)
            {
                int x1 = y + 1;
                for (; x1 < c; x1++)
                {
                    Font drawFont1;
                    string drawString1;
                    SolidBrush drawBrush1;
                    float drawX1 = (x1 + 1f) * d + d / 2f;
                    float drawY1 = (y + 1f) * e + e * 1.5f;
                    drawBrush1 = new SolidBrush(Color.Black);
                    // BCAspect holds a 1-based aspect code into AspChar. Zero means no aspect and draws a
                    // blank.
                    if (BCAspect[y, x1] > 0d)
                    {
                        drawString1 = AspChar.Substring((int)BCAspect[y, x1] - 1, 1);
                    }
                    else
                    {
                        drawString1 = " ";
                    }

                    if ((int)BCAspect[y, x1] > 0)
                    {
                        // Codes 1, 6, 8, 10 and 15 draw in red and any other nonzero code in blue.
                        // Zero keeps black, but the string is then blank.
                        if ((int)BCAspect[y, x1] == 1 || (int)BCAspect[y, x1] == 6 || (int)BCAspect[y, x1] == 8 || (int)BCAspect[y, x1] == 10
                            || (int)BCAspect[y, x1] == 15)
                        {
                            drawBrush1 = new SolidBrush(Color.Red);
                        }
                        else
                        {
                            drawBrush1 = new SolidBrush(Color.Blue);
                        }
                    }

                    drawFont1 = new Font(ff, e, FontStyle.Bold, GraphicsUnit.Pixel);
                    g.DrawString(drawString1, drawFont1, drawBrush1, drawX1, drawY1, drawFormat1);
                    drawBrush1 = new SolidBrush(Color.Black);
                    // BCAngle holds the orb in decimal degrees, shown here as degrees:minutes.
                    HMS m = DEC2HMS(BCAngle[y, x1]);
                    drawBrush1 = new SolidBrush(Color.Black);
                    if ((int)BCAspect[y, x1] > 0)
                    {
                        if ((int)BCAspect[y, x1] == 1 || (int)BCAspect[y, x1] == 6 || (int)BCAspect[y, x1] == 8 || (int)BCAspect[y, x1] == 10
                            || (int)BCAspect[y, x1] == 15)
                        {
                            drawBrush1 = new SolidBrush(Color.Red);
                        }
                        else
                        {
                            drawBrush1 = new SolidBrush(Color.Blue);
                        }
                    }

                    drawFont1 = new Font(ff, e / 2.75f, FontStyle.Regular, GraphicsUnit.Pixel);
                    // The position swaps the two indices: column y+1, row x1+2. For example, Hr=2
                    // and Min=5 print "2:05".
                    g.DrawString(m.Hr.ToString("#0") + ":" + m.Min.ToString("##00"), drawFont1, drawBrush1, (y + 1f) * d + d / 2f, (x1 + 1f) * e + e * 1.5f, drawFormat1);
                    drawBrush1 = new SolidBrush(Color.Black);
                }
            }
        }

        public void MkCht2(FontFamily ff, System.Drawing.Graphics g, List<int> olist, List<int> alist, int HsType, TInfo inf1, TInfo inf2, int r, int b)
        {
            // BC1 and BC2 share the one olist, so index i means the same planet in both charts.
            HMSPr[] BC1 = new HMSPr[20];
            HMSPr[] BC2 = new HMSPr[20];
            double[,] BCAspect = new double[20, 20];
            double[,] BCAngle = new double[20, 20];
            LoadBC(inf1, olist, BC1);
            LoadBC(inf2, olist, BC2);
            LoadAsp2(BC1, BC2, olist, alist, BCAspect, BCAngle);
            Pen linePen = new Pen(Color.Black);
            Font drawFont1 = new Font(ff, 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            SolidBrush drawBrush1 = new SolidBrush(Color.Red);
            StringFormat drawFormat1 = new StringFormat(){Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center};
            // The Julian date for chart 1 feeds both the Sun position (PlanPos with 0) and
            // MoonPos.
            double J = JulDate(inf1.Date, inf1.Time, inf1.Place.TZ, inf1.DST);
            HMSPr bc0 = Posn2HMSPr(PlanPos(J, 0));
            HMSPr bm = Posn2HMSPr(MoonPos(J));
            // Node is the mean lunar node longitude, wrapped into 0 to 360 by RangeX, less a small sine
            // term. Both eclipse tests measure the Moon, and for a solar eclipse the Sun too,
            // against it.
            double Node = RangeX(N[1] - 0.0529539d * (J - JDEpoch), 0d, 360d, 360d) - 0.16d * Math.Sin(PlanPos(J, 0).Xtra * D2R);
            // The lunar test needs the Moon and Sun between 175 and 185 degrees apart and the Moon
            // within 12.25 degrees of Node or of the point opposite it, measured across 360.
            if (Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) > 175d && Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) < 185d
                && NodeDist(HMS2DEC(bm.L), Node) < 12.25d)
            {
                // Chart 1 eclipse text goes at the bottom left. A lunar and a solar label would be
                // drawn over each other at the same point.
                g.DrawString("Lunar Eclipse", drawFont1, drawBrush1, 5f, b - 16);
            }

            // The solar test wants Sun and Moon within 5 degrees. The > 355 branch covers the wrap
            // at 0/360, as with 358 and 2, which differ by 356. Both bodies must also be within
            // 18.5 degrees of Node.
            if (Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) > 355d || Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) < 5d)
            {
                if (NodeDist(HMS2DEC(bm.L), Node) < 18.5d && NodeDist(HMS2DEC(bc0.L), Node) < 18.5d)
                {
                    g.DrawString("Solar Eclipse", drawFont1, drawBrush1, 5f, b - 16);
                }
            }

            // The same two tests are repeated for chart 2, overwriting J, bc0, bm and Node. Their
            // labels go 150 pixels from the right edge.
            J = JulDate(inf2.Date, inf2.Time, inf2.Place.TZ, inf2.DST);
            bc0 = Posn2HMSPr(PlanPos(J, 0));
            bm = Posn2HMSPr(MoonPos(J));
            Node = RangeX(N[1] - 0.0529539d * (J - JDEpoch), 0d, 360d, 360d) - 0.16d * Math.Sin(PlanPos(J, 0).Xtra * D2R);
            if (Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) > 175d && Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) < 185d
                && NodeDist(HMS2DEC(bm.L), Node) < 12.25d)
            {
                g.DrawString("Lunar Eclipse", drawFont1, drawBrush1, (r - 150), b - 16);
            }

            if (Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) > 355d || Math.Abs(HMS2DEC(bm.L) - HMS2DEC(bc0.L)) < 5d)
            {
                if (NodeDist(HMS2DEC(bm.L), Node) < 18.5d && NodeDist(HMS2DEC(bc0.L), Node) < 18.5d)
                {
                    g.DrawString("Solar Eclipse", drawFont1, drawBrush1, (r - 150), b - 16);
                }
            }

            drawBrush1 = new SolidBrush(Color.Black);
            // k is the outer circle's diameter: the smaller of r and b, minus 1. l and j centre
            // it. For example, r=600 and b=500 give k=499, l=50 and j=0.
            int k = b - 1;
            if (r < b)
            {
                k = r - 1;
            }

            int l = (r - k) / 2;
            int j = (b - k) / 2;
            g.DrawEllipse(Pens.Black, l, j, k, k);
            // The sign band lies between the circle of diameter h = 0.8k and the outer circle.
            int h = (int)(k * 0.8d);
            l = (r - h) / 2;
            j = (b - h) / 2;
            g.DrawEllipse(Pens.Black, l, j, h, h);
            int i;
            for (i = 0; i < 12; i++)
            {
                // The spokes step by 30 degrees in radians. They use +sin where the glyphs use
                // -sin, but the 12 spokes are symmetric about the horizontal axis, so the same
                // lines result.
                g.DrawLine(Pens.Black, (int)(h / 2 * Math.Cos(i * 0.5235987755983333d) + r / 2), (int)(h / 2 * Math.Sin(i * 0.5235987755983333d) + b / 2), (int)(k / 2 * Math.Cos(i * 0.5235987755983333d) + r / 2), (int)(k / 2 * Math.Sin(i * 0.5235987755983333d) + b / 2));
            }

            // Diameters m = 0.67k and o = 0.64k bound a thin ring that gets 72 ticks, one every 5
            // degrees.
            int m = (int)(k * 0.67d);
            l = (r - m) / 2;
            j = (b - m) / 2;
            g.DrawEllipse(Pens.Black, l, j, m, m);
            int o = (int)(k * 0.64d);
            l = (r - o) / 2;
            j = (b - o) / 2;
            g.DrawEllipse(Pens.Black, l, j, o, o);
            for (i = 0; i < 72; i++)
            {
                g.DrawLine(Pens.Black, (int)(o / 2f * Math.Cos(i * 0.08726646259972222d) + r / 2f), (int)(o / 2f * Math.Sin(i * 0.08726646259972222d) + b / 2f), (int)(m / 2f * Math.Cos(i * 0.08726646259972222d) + r / 2f), (int)(m / 2f * Math.Sin(i * 0.08726646259972222d) + b / 2f));
            }

            // n is the band's mid radius, the average of h/2 and k/2. For example, k=500 and h=400
            // give n=225 and a font height of 48.
            float n = h / 2f + (k - h) / 4f;
            drawFont1 = new Font(ff, (float)((k - h) / 2d - 2d), FontStyle.Bold, GraphicsUnit.Pixel);
            for (i = 0; i < 12; i++)
            {
                // Element values 1 to 4 pick a colour. Any other value keeps the black brush reset
                // after each glyph.
                switch (Element[i])
                {
                    case 1:
                        drawBrush1 = new SolidBrush(System.Drawing.Color.Navy);
                        break;
                    case 2:
                        drawBrush1 = new SolidBrush(System.Drawing.Color.SkyBlue);
                        break;
                    case 3:
                        drawBrush1 = new SolidBrush(System.Drawing.Color.Green);
                        break;
                    case 4:
                        drawBrush1 = new SolidBrush(System.Drawing.Color.OrangeRed);
                        break;
                }

                // Sign i is centred at 30i + 15 degrees, the middle of its 30-degree slot. y is
                // negated so that angles grow counterclockwise on screen.
                g.DrawString(SignChar.Substring(i, 1), drawFont1, drawBrush1, (float)(n * Math.Cos(0.5235988f * i + 0.2617994f) + r / 2f), (float)(-n * Math.Sin(i * 0.5235988f + 0.2617994f) + b / 2f), drawFormat1);
                drawBrush1 = new SolidBrush(System.Drawing.Color.Black);
            }

            drawFont1 = new Font(ff, (float)((k - h) / 3d - 2d), FontStyle.Bold, GraphicsUnit.Pixel);
            for (i = 0; i < olist.Count; i++)
            {
                if (BC1[i].retro == 1)
                {
                    drawBrush1 = new SolidBrush(Color.Red);
                }
                else
                {
                    drawBrush1 = new SolidBrush(Color.Black);
                }

                // Chart 1 glyphs sit at radius 0.29k, inside the tick ring whose inner radius is
                // 0.32k. A red 2-pixel mark crosses the ring at the planet's longitude.
                g.DrawString(PlanChar.Substring(olist.ElementAt(i), 1), drawFont1, drawBrush1, k * 0.29f * (float)Math.Cos(HMS2DEC(BC1[i].L) * D2R) + r / 2f, -k * 0.29f * (float)Math.Sin(HMS2DEC(BC1[i].L) * D2R) + b / 2f, drawFormat1);
                drawBrush1 = new SolidBrush(Color.Black);
                linePen = new Pen(Color.Red, 2f);
                g.DrawLine(linePen, (int)(o / 2f * Math.Cos(D2R * HMS2DEC(BC1[i].L)) + r / 2f), (int)(-o / 2f * Math.Sin(D2R * HMS2DEC(BC1[i].L)) + b / 2f), (int)(m / 2f * Math.Cos(D2R * HMS2DEC(BC1[i].L)) + r / 2f), (int)(-m / 2f * Math.Sin(D2R * HMS2DEC(BC1[i].L)) + b / 2f));
            }

            for (i = 0; i < olist.Count; i++)
            {
                if (BC2[i].retro == 1)
                {
                    drawBrush1 = new SolidBrush(Color.Red);
                }
                else
                {
                    drawBrush1 = new SolidBrush(Color.Black);
                }

                // Chart 2 glyphs sit at radius 0.36k, outside the ring's outer radius of 0.335k,
                // with blue marks, so the two charts stay apart.
                g.DrawString(PlanChar.Substring(olist.ElementAt(i), 1), drawFont1, drawBrush1, k * 0.36f * (float)Math.Cos(HMS2DEC(BC2[i].L) * D2R) + r / 2f, -k * 0.36f * (float)Math.Sin(HMS2DEC(BC2[i].L) * D2R) + b / 2f, drawFormat1);
                drawBrush1 = new SolidBrush(Color.Black);
                linePen = new Pen(Color.Blue, 2f);
                g.DrawLine(linePen, (int)(o / 2f * Math.Cos(D2R * HMS2DEC(BC2[i].L)) + r / 2f), (int)(-o / 2f * Math.Sin(D2R * HMS2DEC(BC2[i].L)) + b / 2f), (int)(m / 2f * Math.Cos(D2R * HMS2DEC(BC2[i].L)) + r / 2f), (int)(-m / 2f * Math.Sin(D2R * HMS2DEC(BC2[i].L)) + b / 2f));
            }

            // Every pair is visited, including i == q, because BCAspect relates chart 1 planet i to
            // chart 2 planet q and is not symmetric. The chords are drawn at radius 0.24k.
            for (i = 0; i < olist.Count; i++)
            {
                for (int q = 0; q < olist.Count; q++)
                {
                    if ((int)BCAspect[i, q] > 0)
                    {
                        if ((int)BCAspect[i, q] == 1 || (int)BCAspect[i, q] == 6 || (int)BCAspect[i, q] == 8 || (int)BCAspect[i, q] == 10
                            || (int)BCAspect[i, q] == 15)
                        {
                            linePen = new Pen(Color.Red);
                        }
                        else
                        {
                            linePen = new Pen(Color.Blue);
                        }

                        float X1 = (float)HMS2DEC(BC1[i].L);
                        float X2 = (float)HMS2DEC(BC2[q].L);
                        // The chord joins chart 1 planet i's longitude to chart 2 planet q's
                        // longitude, using the same colour rule as the grids.
                        g.DrawLine(linePen, (int)(k * 0.24 * Math.Cos(D2R * X1) + r / 2), (int)(-k * 0.24 * Math.Sin(D2R * X1) + b / 2), (int)(k * 0.24 * Math.Cos(D2R * X2) + r / 2), (int)(-k * 0.24 * Math.Sin(D2R * X2) + b / 2));
                        // Code 1 also gets an "o" marker at the chart 1 end of the chord, in a
                        // font (k-h)/5 high.
                        if (BCAspect[i, q] == 1d)
                        {
                            drawBrush1 = new SolidBrush(Color.Red);
                            drawFont1 = new Font(ff, (float)((k - h) / 5d), FontStyle.Bold, GraphicsUnit.Pixel);
                            g.DrawString("o", drawFont1, drawBrush1, (int)(k * 0.24 * Math.Cos(D2R * X1) + r / 2), (int)(-k * 0.24 * Math.Sin(D2R * X1) + b / 2), drawFormat1);
                        }

                        linePen = new Pen(Color.Black);
                    }
                }
            }
        }

        public void MkAsp2(FontFamily ff, System.Drawing.Graphics g, List<int> olist, List<int> alist, int HsType, TInfo inf1, TInfo inf2, int r, int b)
        {
            HMSPr[] BC1 = new HMSPr[20];
            HMSPr[] BC2 = new HMSPr[20];
            double[,] BCAspect = new double[20, 20];
            double[,] BCAngle = new double[20, 20];
            LoadBC(inf1, olist, BC1);
            LoadBC(inf2, olist, BC2);
            LoadAsp2(BC1, BC2, olist, alist, BCAspect, BCAngle);

            // Here d is the row height and e the column width, the reverse of MkAsp. The grid has
            // c+2 rows and c+2 columns, with two header rows and two header columns.
            int c = olist.Count;
            int d = b / (c + 2);
            int e = r / (c + 2);
            g.DrawLine(Pens.Black, e * (c + 2) + 1, 0, e * (c + 2) + 1, d * (c + 2) + 1);
            g.DrawLine(Pens.Black, 0, d * (c + 2) + 1, e * (c + 2) + 1, d * (c + 2) + 1);
            // The diagonal splits only the top-left 2-by-2 corner, where the "1" and "2" markers
            // go.
            g.DrawLine(Pens.Black, 0, 0, e * 2, d * 2);
            // As in MkAsp, this line doubles the separator after the header columns, and the next
            // doubles it after the header rows.
            g.DrawLine(Pens.Black, 2 * e - 1, 0, 2 * e - 1, d * (c + 2));
            g.DrawLine(Pens.Black, 0, 2 * d - 1, e * (c + 2), 2 * d - 1);
            int i;
            for (i = 1; i < c + 3; i++)
            {
                g.DrawLine(Pens.Black, i * e, 0, i * e, d * (c + 2));
                g.DrawLine(Pens.Black, 0, i * d, e * (c + 2), i * d);
            }

            Font drawFont1;
            SolidBrush drawBrush1 = new SolidBrush(Color.Black);
            StringFormat drawFormat1 = new StringFormat(){Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center};
            for (i = 1; i < c + 1; i++)
            {
                float drawX1, drawX2;
                float drawY1, drawY2;
                HMS m;
                // Chart 2 planets run across the top, in column i+1 of row 0, and chart 1 planets
                // run down the left, in row i+1 of column 0. Each is coloured by its own chart's
                // retro flag.
                drawX1 = i * e + e * 1.5f;
                drawY1 = d / 2f;
                if (BC2[i - 1].retro == 1)
                {
                    drawBrush1 = new SolidBrush(Color.Red);
                }
                else
                {
                    drawBrush1 = new SolidBrush(Color.Black);
                }

                drawFont1 = new Font(ff, d, FontStyle.Bold, GraphicsUnit.Pixel);
                g.DrawString(PlanChar.Substring(olist.ElementAt(i - 1), 1), drawFont1, drawBrush1, drawX1, drawY1, drawFormat1);
                drawX2 = e / 2f;
                drawY2 = i * d + d * 1.5f;
                if (BC1[i - 1].retro == 1)
                {
                    drawBrush1 = new SolidBrush(Color.Red);
                }
                else
                {
                    drawBrush1 = new SolidBrush(Color.Black);
                }

                g.DrawString(PlanChar.Substring(olist.ElementAt(i - 1), 1), drawFont1, drawBrush1, drawX2, drawY2, drawFormat1);

                drawBrush1 = new SolidBrush(Color.Black);
                drawX1 = i * e + e * 1.5f;
                drawY1 = d * 1.5f;
                // Chart 2 positions fill row 1. The ruler's sign is taken from chart 2's own
                // positions.
                m = BC2[i - 1].L;
                int sign = m.Hr / 30; 
                int pidx = olist.ElementAt(i-1);
                int ruler = PrimRuler[sign];
                int ri = olist.IndexOf(ruler - 1);
                if (ri > -1)
                {
                    int rs = (int)(HMS2DEC(BC2[ri].L) / 30d + 1d);
                    if (rs == RulesA[pidx] || rs == RulesB[pidx] && (pidx == 2 || pidx == 3))
                    {
                        if (sign + 1 != rs)
                        {
                            drawBrush1 = new SolidBrush(Color.Green);
                        }
                    }
                }

                if (sign + 1 == Exalted[pidx] || sign + 1 == RulesA[pidx] || sign + 1 == RulesB[pidx])
                {
                    drawBrush1 = new SolidBrush(Color.Blue);
                }

                if (sign + 1 == Detriment[pidx] || sign + 1 == Fall[pidx])
                {
                    drawBrush1 = new SolidBrush(Color.Crimson);
                }

                drawFont1 = new Font(ff, d / 2.75f, FontStyle.Regular, GraphicsUnit.Pixel);
                g.DrawString((m.Hr - sign * 30) + SignChar.Substring(sign, 1) + m.Min.ToString("##00"), drawFont1, drawBrush1, drawX1, drawY1, drawFormat1);
                drawBrush1 = new SolidBrush(Color.Black);
                drawY1 = i * d + d * 1.5f;
                drawX1 = e * 1.5f;
                // Chart 1 positions fill column 1, reusing pidx because both charts share
                // olist[i-1]. Here detriment or fall shows in Red, not Crimson.
                m = BC1[i - 1].L;
                sign = m.Hr / 30;
                ruler = PrimRuler[sign];
                ri = olist.IndexOf(ruler - 1);
                if (ri > -1)
                {
                    int rs = (int)(HMS2DEC(BC1[ri].L) / 30d + 1d);
                    if (rs == RulesA[pidx] || rs == RulesB[pidx] && (pidx == 2 || pidx == 3))
                    {
                        if (sign + 1 != rs)
                        {
                            drawBrush1 = new SolidBrush(Color.Green);
                        }
                    }
                }

                if (sign + 1 == Exalted[pidx] || sign + 1 == RulesA[pidx] || sign + 1 == RulesB[pidx])
                {
                    drawBrush1 = new SolidBrush(Color.Blue);
                }

                if (sign + 1 == Detriment[pidx] || sign + 1 == Fall[pidx])
                {
                    drawBrush1 = new SolidBrush(Color.Red);
                }

                drawFont1 = new Font(ff, d / 2.75f, FontStyle.Regular, GraphicsUnit.Pixel);
                g.DrawString((m.Hr - sign * 30) + SignChar.Substring(sign, 1) + m.Min.ToString("##00"), drawFont1, drawBrush1, drawX1, drawY1, drawFormat1);
            }

            drawFont1 = new Font(ff, d / 2f, FontStyle.Bold, GraphicsUnit.Pixel);
            drawBrush1 = new SolidBrush(Color.Black);
            // "1" marks the left column, next to chart 1's position labels, and "2" marks the top
            // row, next to chart 2's position labels.
            g.DrawString("1", drawFont1, drawBrush1, e / 2f, d * 1.5f, drawFormat1);
            g.DrawString("2", drawFont1, drawBrush1, e * 1.5f, d / 2f, drawFormat1);

            // The full grid is drawn because BCAspect[y, z] relates chart 1 planet y to chart 2
            // planet z and is not symmetric. Each cell is at column z+2, row y+2. BCAngle is
            // filled but no orb text is drawn.
            for (int y = 0; y < olist.Count; y++)
            {
                int z;
                for (z = 0; z < olist.Count; z++)
                {
                    string drawString1;
                    float drawX1 = (z + 1f) * e + e * 1.5f;
                    float drawY1 = (y + 1f) * d + d * 1.5f;
                    if (BCAspect[y, z] > 0d)
                    {
                        drawString1 = AspChar.Substring((int)BCAspect[y, z] - 1, 1);
                    }
                    else
                    {
                        drawString1 = " ";
                    }

                    if ((int)BCAspect[y, z] > 0)
                    {
                        if ((int)BCAspect[y, z] == 1 || (int)BCAspect[y, z] == 6 || (int)BCAspect[y, z] == 8 || (int)BCAspect[y, z] == 10
                            || (int)BCAspect[y, z] == 15)
                        {
                            drawBrush1 = new SolidBrush(Color.Red);
                        }
                        else
                        {
                            drawBrush1 = new SolidBrush(Color.Blue);
                        }
                    }

                    drawFont1 = new Font(ff, d, FontStyle.Bold, GraphicsUnit.Pixel);
                    g.DrawString(drawString1, drawFont1, drawBrush1, drawX1, drawY1, drawFormat1);

                    // The brush is reset to black after each cell, so a cell with no aspect does
                    // not take the previous cell's colour.
                    drawBrush1 = new SolidBrush(Color.Black);
                }
            }
        }
    }
}
