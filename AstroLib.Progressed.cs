/*
 * Builds a plain-text report that compares a natal chart with a second chart. It loads planet
 * positions for both charts and matches aspects between them. It then prints header data for the
 * natal, progression and second-chart moments, any eclipse flags, and one block per natal planet.
 * The natal TInfo supplies the house cusps and the positions being interpreted, the second TInfo
 * supplies the positions the aspects point to, and the third TInfo feeds only its header lines and
 * the days-since-birth count. Positions, aspect codes and orbs sit in arrays indexed in olist
 * order, so the planet loops walk olist slots rather than planet ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Math;

namespace Astro
{
    public partial class AstroLib
    {
        /// <summary>
        /// olist lists the planet ids to report, and the 20-slot arrays below need at most 20
        /// entries with ids below 20. HsType picks the house system, and a value of 0 or less skips
        /// house placement. ChType indexes CType for the title.
        /// </summary>
        public string Interpret3(TInfo inf, TInfo inf2, TInfo inf3, List<int> olist, List<int> alist, int HsType, int ChType)
        {   // Main routine to interpret chart

            // Cusps come from the natal data only and are read as twelve longitudes in degrees,
            // indexed 0 to 11.
            List<double> hcusp = SetHouseLines(inf, HsType);

            int ns = olist.Count;
            HMSPr[] pos = new HMSPr[20];
            HMSPr[] pos2 = new HMSPr[20];
            double[,] pat = new double[20, 20];
            double[,] distap = new double[20, 20];

            // Both arrays are read slot by slot in olist order, so pos[ctr] belongs to planet
            // olist[ctr].
            LoadBC(inf, olist, pos);
            LoadBC(inf2, olist, pos2);

            // Afterwards pat[a, b] is read as an aspect code between natal slot a and second-chart
            // slot b, counted from 1 into AspectTxt with 0 meaning none. distap[a, b] is shown
            // through DEC2HMS as that pair's orb.
            LoadAsp2(pos, pos2, olist, alist, pat, distap);

            string s = CType[ChType] + "Chart for " + inf.Name + " at " + inf2.Name + "\n\n";
            s += "Natal Info:\n";
            HMS t = inf.Time;
            // j is the natal Julian date; it is saved as jdaybase before j is reused for the later
            // two moments.
            double j = JulDate(inf.Date, t, inf.Place.TZ, inf.DST);
            // The weekday uses the Julian date shifted by zone plus DST minus clock time, all in
            // hours and divided by 24 to become days.
            s += WkDay[DayOfWk(j + (inf.Place.TZ + inf.DST - HMS2DEC(t))/24)];
            // Date packs its parts into HMS fields: Sec is printed as the day, Min picks the month
            // name counting from 1, and Hr is printed last and is also passed to CalcDST.
            s += ", " + (inf.Date.Sec).ToString("#0") + " " + MnthName[inf.Date.Min-1] + " " + inf.Date.Hr + "    ";
            s += (inf.Time.Hr).ToString("#0") + ":" + (inf.Time.Min).ToString("##00") + ":" + (inf.Time.Sec).ToString("##00");
            s += " hrs\n";

            HMS tdst;
            // The returned HMS is read as two day numbers, Hr for the April start and Min for the
            // October end.
            tdst = CalcDST(inf.Date.Hr);
            s += "DST= " + inf.DST + "   Begins: " + tdst.Hr + " April and Ends: " + tdst.Min + " October\n";

            s += "Location: " + inf.Place.City + ", " + inf.Place.State + ", " + inf.Place.Country + "\n";
            int signlat = 1;
            HMS lathms;

            // DEC2HMS gets the absolute value and the hemisphere letter is appended afterwards, so
            // -33.5 prints as 33:30:00S; "##00" pads minutes and seconds to two digits.
            if (inf.Place.Lat < 0)
            {
                lathms = DEC2HMS(-inf.Place.Lat);
                signlat = -1;
            }
            else
            {
                lathms = DEC2HMS(inf.Place.Lat);
            }
            string SLat = (lathms.Hr).ToString("#0") + ":" + (lathms.Min).ToString("##00") + ":" + (lathms.Sec).ToString("##00");
            s += "Lat: " + SLat;

            if (signlat == 1)
            {
                s += "N";
            }
            else
            {
                s += "S";
            }

            int signlng = 1;
            HMS lnghms;

            // Same split for longitude: negative values print with W, zero and positive values
            // with E.
            if (inf.Place.Lng < 0)
            {
                lnghms = DEC2HMS(-inf.Place.Lng);
                signlng = -1;
            }
            else
            {
                lnghms = DEC2HMS(inf.Place.Lng);
            }
            string SLng = (lnghms.Hr).ToString("#0") + ":" + (lnghms.Min).ToString("##00") + ":" + (lnghms.Sec).ToString("##00");
            s += "   Lng: " + SLng;
            if (signlng == 1){
                s += "E";
            }
            else
            {
                s += "W";
            }
            s += "   TZ: " + inf.Place.TZ + "\n";

            s += "JD: " + j.ToString("#.####") + "  ";
            s += "LST: ";

            HMS lstHMS;
            lstHMS = DEC2HMS(LT2LST(inf));
            string SLST = (lstHMS.Hr).ToString("#0") + ":" + (lstHMS.Min).ToString("##00") + ":" + (lstHMS.Sec).ToString("##00");
            s += SLST + "\n\n";
            s += "Progression Info:\n";
            double jdaybase = j;
            s += "Dt: ";
            t = inf3.Time;
            j = JulDate(inf3.Date, t, inf3.Place.TZ, inf3.DST);
            s += WkDay[DayOfWk(j + (inf3.Place.TZ + inf3.DST - HMS2DEC(t))/24)];
            s += ", " + inf3.Date.Sec + " " + MnthName[inf3.Date.Min - 1] + " " + inf3.Date.Hr + "    ";
            s += (inf3.Time.Hr).ToString("#0") + ":" + (inf3.Time.Min).ToString("##00") + ":" + (inf3.Time.Sec).ToString("##00");
            s += " hrs\n";
            tdst = CalcDST(inf3.Date.Hr);
            s += "DST= " + inf3.DST + "   Begins: " + tdst.Hr + " April and Ends: " + tdst.Min + " October\n";
            // The day count is the progression Julian date minus the natal one, printed unrounded;
            // natal 2450000.5 and progression 2450365.75 print 365.25.
            double jdaynatal = j - jdaybase;
            s += "Days Since Birth: " + jdaynatal + "\n";
            s += "CDt: ";
            t = inf2.Time;
            // From here on, j holds the second chart's Julian date, which the JD line below
            // prints.
            j = JulDate(inf2.Date, t, inf2.Place.TZ, inf2.DST);
            s += WkDay[DayOfWk(j + (inf2.Place.TZ + inf2.DST - HMS2DEC(t))/24)];
            s += ", " + (inf2.Date.Sec).ToString("#0") + " " + MnthName[inf2.Date.Min - 1] + " " + inf2.Date.Hr + "    ";
            s += (inf2.Time.Hr).ToString("#0") + ":" + (inf2.Time.Min).ToString("##00") + ":" + (inf2.Time.Sec).ToString("##00");
            s += " hrs\n";
            s += "Location: " + inf2.Place.City + ", " + inf2.Place.State + ", " + inf2.Place.Country + "\n";
            signlat = 1;
            if (inf2.Place.Lat < 0)
            {
                lathms = DEC2HMS(-inf2.Place.Lat);
                signlat = -1;
            }
            else
            {
                lathms = DEC2HMS(inf2.Place.Lat);
            }
            SLat = (lathms.Hr).ToString("#0") + ":" + (lathms.Min).ToString("##00") + ":" + (lathms.Sec).ToString("##00");
            s += "Lat: " + SLat;
            if (signlat == 1)
            {
                s += "N";
            }
            else
            {
                s += "S";
            }

            signlng = 1;

            if (inf2.Place.Lng < 0)
            {
                lnghms = DEC2HMS(-inf2.Place.Lng);
                signlng = -1;
            }
            else
            {
                lnghms = DEC2HMS(inf2.Place.Lng);
            }
            SLng = (lnghms.Hr).ToString("#0") + ":" + (lnghms.Min).ToString("##00") + ":" + (lnghms.Sec).ToString("##00");
            s += "   Lng: " + SLng;
            if (signlng == 1)
            {
                s += "E";
            }
            else
            {
                s += "W";
            }
            s += "   TZ: " + inf2.Place.TZ + "\n";

            s += "JD: " + j.ToString("#.####") + "  ";
            s += "LST: ";
            lstHMS = DEC2HMS(LT2LST(inf2));
            SLST = (lstHMS.Hr).ToString("#0") + ":" + (lstHMS.Min).ToString("##00") + ":" + (lstHMS.Sec).ToString("##00");
            s += SLST + "\n\n";

            // Compute lunar and solar eclipses
            double j2;
            // The natal Julian date is computed again here; the Sun comes from PlanPos index 0 and
            // the Moon from MoonPos.
            j2 = JulDate(inf.Date, inf.Time, inf.Place.TZ, inf.DST);
            HMSPr SunPos = Posn2HMSPr(PlanPos(j2, 0));
            HMSPr MoonPos2 = Posn2HMSPr(MoonPos(j2));
            // node is the mean lunar node longitude, which both eclipse tests compare the Moon and
            // Sun against.
            double node = RangeX(N[1] - 0.0529539 * (j2 - JDEpoch), 0, 360, 360) - 0.16 * Sin(PlanPos(j2, 0).Xtra * D2R);

            // A lunar eclipse needs the Moon roughly opposite the Sun (175 to 185 degrees apart)
            // and the Moon within 12.25 degrees of the node or of the point opposite it.
            if (Abs(HMS2DEC(MoonPos2.L) - HMS2DEC(SunPos.L)) > 175 && Abs(HMS2DEC(MoonPos2.L) - HMS2DEC(SunPos.L)) < 185)
            {
                // The difference is taken without wrapping, which still works for opposition: Moon
                // 190 with Sun 10 and Moon 10 with Sun 190 both give 180.
                if (NodeDist(HMS2DEC(MoonPos2.L), node) < 12.25)
                {
                    s += "Natal Lunar Eclipse\n\n";
                }
            }
            // Conjunction is tested at both ends of the raw difference so it holds across 0
            // degrees: Moon 358 with Sun 2 gives 356, which passes the over-355 test.
            if (Abs(HMS2DEC(MoonPos2.L) - HMS2DEC(SunPos.L)) > 355 || Abs(HMS2DEC(MoonPos2.L) - HMS2DEC(SunPos.L)) < 5)
            {
                // For a solar eclipse, both the Sun and the Moon must be within 18.5 degrees of
                // the node or of the point opposite it.
                if (NodeDist(HMS2DEC(MoonPos2.L), node) < 18.5 && NodeDist(HMS2DEC(SunPos.L), node) < 18.5)
                {
                    s += "Natal Solar Eclipse\n\n";
                }
            }
            // The same two tests run for the second chart's moment, with a node computed for that
            // date.
            j2 = JulDate(inf2.Date, inf2.Time, inf2.Place.TZ, inf2.DST);
            SunPos = Posn2HMSPr(PlanPos(j2, 0));
            MoonPos2 = Posn2HMSPr(MoonPos(j2));
            node = RangeX(N[1] - 0.0529539 * (j2 - JDEpoch), 0, 360, 360) - 0.16 * Sin(PlanPos(j2, 0).Xtra * D2R);
         
            if (Abs(HMS2DEC(MoonPos2.L) - HMS2DEC(SunPos.L)) > 175 && Abs(HMS2DEC(MoonPos2.L) - HMS2DEC(SunPos.L)) < 185)
            {
                if (NodeDist(HMS2DEC(MoonPos2.L), node) < 12.25)
                {
                    s += "Transit Lunar Eclipse\n\n";
                }
            }
            if (Abs(HMS2DEC(MoonPos2.L) - HMS2DEC(SunPos.L)) > 355 || Abs(HMS2DEC(MoonPos2.L)-HMS2DEC(SunPos.L)) < 5) {
                if (NodeDist(HMS2DEC(MoonPos2.L), node) < 18.5 && NodeDist(HMS2DEC(SunPos.L), node) < 18.5)
                {
                    s += "Transit Solar Eclipse\n\n";
                }
            }

            // Begin Planet Interpretation below

            double[,] signPlan = new double[20, 20];
            double[,] housePlan = new double[20, 20];

            // Tallies are indexed by the category numbers that the Element, Quality and Polarity
            // tables give for each sign.
            int[] Elements = new int[5];
            int[] Qualities = new int[5];
            int[] Polarities = new int[5];

            for (int i = 1; i < 5; i++) {
                Elements[i] = 0;
                Qualities[i] = 0;
                Polarities[i] = 0;
            }

            // signPlan and housePlan mark with 1 the sign or house, by row, that each planet id,
            // by column, falls in.
            for (int x = 0; x < 20; x++) {
	            for (int y = 0; y < 20; y++) {
		            signPlan[x, y] = 0;
		            housePlan[x, y] = 0;
		            }
	            }
        
            // rule first holds a ruler id for the dignity checks and is later reused as the house
            // number.
            int rule = 0;
            int RuleHse = 0;

            for (int ctr = 0; ctr < ns; ctr++) 
            {
                int i = olist[ctr];

                double il = HMS2DEC(pos[ctr].L);
                // The sign index is longitude over 30, rounded down, giving 0 to 11 for longitudes
                // from 0 up to 360; 95.5 degrees gives 3.
                double sign = Floor((il) / 30);
                signPlan[(int)sign, i] = 1;

                Elements[Element[(int)sign]]++;
                Qualities[Quality[(int)sign]]++;
                Polarities[Polarity[(int)sign]]++;

                // Degree within the sign: 95.5/30 is 3.1833, minus 3 and times 30 gives 5.5, shown
                // as 5:30:00.
                HMS t1 = DEC2HMS((il/30 - Floor(il/30))*30);

                s = s + PName[i] + ": ";

                if (pos[ctr].retro == 1)
                {
                    s += "[Retrograde] ";
                }

                // Dignity labels are produced only for planet ids below 10.
                if (i<10)
                {
                    rule = PrimRuler[(int)sign];
                    // PrimRuler holds ids counted from 1, hence the minus 1; if the ruler is not
                    // in olist, IndexOf gives -1 and the reception test is skipped.
                    int RuleID = olist.IndexOf(rule - 1);

                    if (RuleID > -1) 
                    {
                        // RuleHse is the sign number, counted from 1, of the ruler's natal
                        // longitude, not a house.
                        RuleHse = (int)(HMS2DEC(pos[RuleID].L) / 30 + 1);
                        // && binds tighter than ||, so RulesB counts only for ids 2 and 3 while
                        // RulesA counts for every id. A match means the ruler sits in a sign this
                        // planet rules; the label is mutual reception when that sign differs from
                        // the planet's own sign, and primary ruler when it is the same.
                        if (RuleHse == RulesA[i] || RuleHse == RulesB[i] && (i == 2 || i == 3))
                        {
                            if ((int)(sign+1) != RuleHse)
                            {
                                s = s + "[Mutual Reception-" + PName[rule-1] + "] ";
                            } 
                            else
                            {
                                s = s + "[Primary Ruler] ";
                            }
                        }
                    }

                    // Ids 2 and 3 are excluded here because their RulesB sign is already handled
                    // by the reception test.
                    if ((int)sign+1 == RulesB[i] && i!=2 && i!=3)
                    {
                        s = s + "[Secondary Ruler] ";
                    }

                    // Exalted, Detriment and Fall hold sign numbers counted from 1, so sign is
                    // raised by 1 before each comparison.
                    if ((int)sign+1 == Exalted[i])
                    {
                        s = s + "[in Exaltation] ";
                    }

                    if ((int)sign+1 == Detriment[i])
                    {
                        s = s + "[in Detriment] ";
                    }

                    if ((int)sign+1 == Fall[i])
                    {
                        s = s + "[in Fall] ";
                    }
                }

                SLat = t1.Hr.ToString("#0") + ":" + t1.Min.ToString("##00") + ":" + t1.Sec.ToString("##00");
                s = s + SName[(int)sign] + " ";
                s += SLat;

                if (HsType > 0)
                {
                    for (int kk=0; kk<12; kk++) 
                    {
                        double cusp1 = hcusp[kk];
                        // House 12 closes on the first cusp.
                        double cusp2 = (kk == 11) ? hcusp[0] : hcusp[kk + 1];
                        double cusp3 = HMS2DEC(pos[ctr].L);

                        // When a house spans 0 degrees, every value is shifted by 180 so the cusp
                        // order holds for the comparison.
                        if (cusp2 < cusp1)
                        {
                            // Shifting by 180 restores the order: cusps 350 and 20 become 170 and
                            // 200, so a planet at 5 (185) matches while one at 30 (210) does not.
                            cusp1 = RangeX(cusp1 + 180, 0, 360, 360);
                            cusp2 = RangeX(cusp2 + 180, 0, 360, 360);
                            cusp3 = RangeX(cusp3 + 180, 0, 360, 360);
                        }

                        // The loop has no break, so if more than one house matches, the last one
                        // wins.
                        if (cusp3 >= cusp1 && cusp3 < cusp2)
                        {
                            rule = kk + 1;
                        }

                        // For planet id 10, every house system except 3, 5, 6, 12 and 13 forces
                        // house 1; it is set on each pass, so it overrides any match.
                        if (i == 10 && HsType != 3 && HsType != 5 && HsType != 6 && HsType!= 12 && HsType!=13)
                        {
                            rule = 1;
                        }
                    }

                    housePlan[rule, i] = 1;
                    s = s + " / " + rule;

                    // Only 1, 2 and 3 get their own suffixes; 4 to 12 get "th", and any other
                    // value gets none.
                    switch (rule)
                    {
                        case 1:
                            s += "st";
                            break;
                        case 2:
                            s += "nd";
                            break;
                        case 3:
                            s += "rd";
                            break;
                        case 4:
                            s += "th";
                            break;
                        case 5:
                            s += "th";
                            break;
                        case 6:
                            s += "th";
                            break;
                        case 7:
                            s += "th";
                            break;
                        case 8:
                            s += "th";
                            break;
                        case 9:
                            s += "th";
                            break;
                        case 10:
                            s += "th";
                            break;
                        case 11:
                            s += "th";
                            break;
                        case 12:
                            s += "th";
                            break;
                    }

                    s += " House";
                    s = s + " {" + PKeywd[i] + "}";
                }

                s += "\n";

                for (int zz = 0; zz < ns; zz++)
                {
                    // Each line is an aspect from this natal slot to second-chart slot zz, so the
                    // name and the [Rx] mark describe the second-chart planet.
                    if (pat[ctr, zz] > 0)
                    {
                        int w1 = olist[zz];
                        s = s + "    " + AspectTxt[(int)pat[ctr, zz] - 1] + " " + PName[w1];
                        if (pos2[zz].retro == 1)
                        {
                            s += "[Rx]";
                        }
                        // tdst and SLST are reused here only as scratch for formatting the orb.
                        tdst = DEC2HMS(distap[ctr, zz]);
                        SLST = (tdst.Hr).ToString("#0") + ":" + (tdst.Min).ToString("##00") + ":" + (tdst.Sec).ToString("##00");
                        s = s + " (" + SLST + ") ";
                        s += "\n";
                    }
                }
                s += "\n";
            
            }

            return s;
        }
    }

}
