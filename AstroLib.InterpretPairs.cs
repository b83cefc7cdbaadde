/*
 * Builds plain-text reports that compare two charts and return them as one string. Interpret1 is
 * titled as a synastry of two natives, and Interpret2 as a natal chart set against a transit
 * moment. Each method prints a header block per chart, then flags lunar and solar eclipses for
 * each chart from Sun, Moon and node longitudes. It then walks the first chart's bodies in olist
 * order, giving sign, degree within the sign, dignity tags, the house from the first chart's
 * cusps, and the aspects found to the second chart's bodies. LoadBC must fill b and c, and
 * LoadAsp2 must fill asp and asp2, before the body loop reads them; all these arrays are sized 20,
 * so olist may hold at most 20 bodies.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Astro
{
    public partial class AstroLib
    {

        // Additional Code useful for a particular dataset(s) and Auto Interpretations

        public string Interpret1(TInfo inf, TInfo inf2, List<int> olist, List<int> alist, int HsType)
        {
        // Auto Interpretations for an inf() InfoStruct
        //Planetary Placements in Signs and Houses with Aspects &
        //Eclipse Date Information

        // Natal1
            string intrptn = "Synastry Chart for " + inf.Name + " and " + inf2.Name + "\n\n";
              // The report is built by concatenation in a fixed order: both header blocks, then
              // any eclipse lines for each chart, then one paragraph per body of inf. Only inf's
              // bodies get sign and house lines, while inf2's bodies appear only as aspect
              // partners.
              intrptn += "Native1 Info:\n";
          intrptn = intrptn + "Name: " + inf.Name + "\n";

        // inf Info
          // Hs holds the twelve house cusps as ecliptic longitudes in degrees; the house loop
          // reads Hs[0] to Hs[11], so SetHouseLines must return at least twelve entries whenever
          // HsType is above zero.
          var Hs = SetHouseLines(inf, HsType);
          // ns is the number of bodies to report. Index j into b, c, asp and asp2 lines up with
          // olist[j], and olist[j] itself is the body number used for the name, keyword and
          // dignity tables.
          var ns = olist.Count;
          var b = new HMSPr[20];
          var c = new HMSPr[20];
          var asp = new double[20, 20];
          var asp2 = new double[20, 20];
          // b holds inf's positions and c holds inf2's, each in olist order. The body loop later
          // reads asp[j, h] as the aspect between inf's body j and inf2's body h, and asp2[j, h]
          // as the value printed beside it.
          LoadBC(inf, olist, b);
          LoadBC(inf2, olist, c);
          LoadAsp2(b, c, olist, alist, asp, asp2);
            HMS xtime = inf.Time;
          // The Julian day for the header comes from inf's local date, clock time, time zone and
          // DST.
          var JD = JulDate(inf.Date, xtime, inf.Place.TZ, inf.DST);
          // The weekday index is taken after shifting JD by (TZ + DST − clock hours) / 24 days.
          // For example, TZ 5, DST 1 and a clock time of 18:00 give (5 + 1 − 18) / 24 = −0.5 days.
          intrptn += WkDay[DayOfWk(JD + (inf.Place.TZ + inf.DST - HMS2DEC(xtime)) / 24.0)];
          // Date is an HMS used as a date: Sec is the day, Min the one-based month (hence the
          // minus 1 into MnthName) and Hr the year, so a month of 0 would index −1 and throw.
          intrptn += ", " + inf.Date.Sec.ToString("#0") + " " + MnthName[inf.Date.Min - 1] + " " + inf.Date.Hr + "    ";
          intrptn += inf.Time.Hr.ToString("#0") + ":" + inf.Time.Min.ToString("##00") + ":" + inf.Time.Sec.ToString("##00");
          intrptn += " hrs\n";
          // CalcDST is given the year and returns two day numbers. Hr is printed as the April day
          // and Min as the October day.
          HMS DST = CalcDST(inf.Date.Hr);
          intrptn += "DST= " + inf.DST + "   Begins: " + DST.Hr + " April and Ends: " + DST.Min + " October\n";
          intrptn = intrptn + "Location: " + inf.Place.City + ", " + inf.Place.State + ", " + inf.Place.Country + "\n";
          var sgn = 1;
          HMS hms;
            // Latitude is shown unsigned in degrees, minutes and seconds. A negative value is
            // marked S, and anything else, including zero, is marked N.
            if (inf.Place.Lat < 0.0)
            {
                hms = DEC2HMS(-inf.Place.Lat);
                sgn = -1;
            }
            else
            {
                hms = DEC2HMS(inf.Place.Lat);
            }

            var txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
          intrptn = intrptn + "Lat: " + txt;
            if (sgn == 1)
            {
                intrptn += "N";
            }
            else
            {
                intrptn += "S";
            }

            sgn = 1;
            // Longitude follows the same rule: negative values print as W, and zero or positive
            // values as E.
            if (inf.Place.Lng < 0.0)
            {
                hms = DEC2HMS(-inf.Place.Lng);
                sgn = -1;
            }
            else
            {
                hms = DEC2HMS(inf.Place.Lng);
            }

            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
          intrptn = intrptn + "   Lng: " + txt;
            if (sgn == 1)
            {
                intrptn += "E";
            }
            else
            {
                intrptn += "W";
            }
          intrptn = intrptn + "   TZ: " + inf.Place.TZ + "\n";
          intrptn = intrptn + "JD: " + JD.ToString("#.####") + "  ";
          intrptn += "LST: ";
          // LT2LST returns a decimal value that DEC2HMS splits into the three printed fields.
          hms = DEC2HMS(LT2LST(inf));
          txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
          intrptn = intrptn + txt + "\n\n";

          // Natal2 Info
            intrptn += "Native2 Info:\n";
            intrptn = intrptn + "Name: " + inf2.Name + "\n";
            // The same header block is repeated for inf2 with the same locals reused. After this
            // block, JD refers to inf2.
            xtime = inf2.Time;
            JD = JulDate(inf2.Date, xtime, inf2.Place.TZ, inf2.DST);
            intrptn += WkDay[DayOfWk(JD + (inf2.Place.TZ + inf2.DST - HMS2DEC(xtime)) / 24.0)];
            intrptn += ", " + inf2.Date.Sec.ToString("#0") + " " + MnthName[inf2.Date.Min - 1] + " " + inf2.Date.Hr + "    ";
            intrptn += inf2.Time.Hr.ToString("#0") + ":" + inf2.Time.Min.ToString("##00") + ":" + inf2.Time.Sec.ToString("##00");
            intrptn += " hrs\n";
            DST = CalcDST(inf2.Date.Hr);
            intrptn += "DST= " + inf2.DST + "   Begins: " + DST.Hr + " April and Ends: " + DST.Min + " October\n";
            intrptn = intrptn + "Location: " + inf2.Place.City + ", " + inf2.Place.State + ", " + inf2.Place.Country + "\n";
            sgn = 1;
            if (inf2.Place.Lat < 0.0)
            {
                hms = DEC2HMS(-inf2.Place.Lat);
                sgn = -1;
            }
            else
            {
                hms = DEC2HMS(inf2.Place.Lat);
            }

            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + "Lat: " + txt;
            if (sgn == 1)
            {
                intrptn += "N";
            }
            else
            {
                intrptn += "S";
            }

            sgn = 1;
            if (inf2.Place.Lng < 0.0)
            {
                hms = DEC2HMS(-inf2.Place.Lng);
                sgn = -1;
            }
            else
            {
                hms = DEC2HMS(inf2.Place.Lng);
            }

            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + "   Lng: " + txt;
            if (sgn == 1)
            {
                intrptn += "E";
            }
            else
            {
                intrptn += "W";
            }

            intrptn = intrptn + "   TZ: " + inf2.Place.TZ + "\n";
            intrptn = intrptn + "JD: " + JD.ToString("#.####") + "  ";
            intrptn += "LST: ";
            hms = DEC2HMS(LT2LST(inf2));
            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + txt + "\n\n";

          // JD is recomputed for inf because the inf2 header overwrote it, and the eclipse tests
          // below need inf's own time.
          JD = JulDate(inf.Date, inf.Time, inf.Place.TZ, inf.DST);
          // PlanPos with index 0 serves as the Sun here. Both longitudes come back as HMSPr, and
          // each comparison turns their L field into decimal degrees with HMS2DEC.
          HMSPr SunPos = Posn2HMSPr(PlanPos(JD, 0));
          HMSPr MoonPos1 = Posn2HMSPr(MoonPos(JD));
          // The node longitude starts from N[1] and decreases by 0.0529539 degrees per day since
          // JDEpoch, about 19.34 degrees per 365.25 days, and the result passes through RangeX
          // with bounds 0 and 360.
          var MoonNode1 = RangeX(N[1] - 0.0529539 * (JD - JDEpoch), 0.0, 360.0, 360.0);
          // A periodic term of up to 0.16 degrees, driven by the Xtra value of the Sun's position,
          // is then subtracted. This step comes after RangeX, so the value is not wrapped again.
          MoonNode1 -= 0.16 * Math.Sin(PlanPos(JD, 0).Xtra * D2R);
            // Lunar eclipse test: Sun and Moon within 5 degrees of opposition, and the Moon within
            // 12.25 degrees of the node given by MoonNode1 or of the opposite node 180 degrees
            // away.
            if (Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) > 175.00 & Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) < 185.00 & NodeDist(HMS2DEC(MoonPos1.L), MoonNode1) < 12.25)
            {
                intrptn += "Natal1 Lunar Eclipse\n\n";
            }

            // Solar eclipse test: Sun and Moon within 5 degrees of conjunction, where a raw gap
            // above 355 covers the case where they sit across 0 degrees, such as 358 and 2, which
            // is 4 degrees apart; both must then be within 18.5 degrees of a node.
            if (Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) > 355.00 || Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) < 5.00)
            {
                if (NodeDist(HMS2DEC(MoonPos1.L), MoonNode1) < 18.50 & NodeDist(HMS2DEC(SunPos.L), MoonNode1) < 18.50)
                {
                    intrptn += "Natal1 Solar Eclipse\n\n";
                }
            }

          // Natal2
          JD = JulDate(inf2.Date, inf2.Time, inf2.Place.TZ, inf2.DST);
          // The same eclipse tests are run for inf2 with its own JD, reusing SunPos, MoonPos1 and
          // MoonNode1. Each chart is reported separately, and both may get a label.
          SunPos = Posn2HMSPr(PlanPos(JD, 0));
          MoonPos1 = Posn2HMSPr(MoonPos(JD));
          MoonNode1 = RangeX(N[1] - 0.0529539 * (JD - JDEpoch), 0.0, 360.0, 360.0);
          MoonNode1 -= 0.16 * Math.Sin(PlanPos(JD, 0).Xtra * D2R);
            if (Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) > 175.00 & Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) < 185.00 & NodeDist(HMS2DEC(MoonPos1.L), MoonNode1) < 12.25)
            {
                intrptn += "Natal2 Lunar Eclipse\n\n";
            }

            if (Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) > 355.00 || Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) < 5.00)
            {
                if (NodeDist(HMS2DEC(MoonPos1.L), MoonNode1) < 18.50 & NodeDist(HMS2DEC(SunPos.L), MoonNode1) < 18.50)
                {
                    intrptn += "Natal2 Solar Eclipse\n\n";
                }
            }

          // signPlan marks a body's sign and housePlan its house, both indexed as [sign or house,
          // body number]. Ck, Cq and Cp count bodies per element, quality and polarity, so the
          // codes in the Element, Quality and Polarity tables must lie between 0 and 4 to fit the
          // five-slot arrays.
          var signPlan = new double[20, 20];
          var housePlan = new double[20, 20];
            var Ck = new int[5]; // Counts Elements
            var Cq = new int[5]; // Counts Qualty
            var Cp = new int[5]; // Counts Polarity
          for (var i = 1; i <= 4; i++)
          {
              Ck[i] = 0;
              Cq[i] = 0;
              Cp[i] = 0;
          }

          for (var j = 0; j < 20; j++) // init tally array
          {
              for (var i = 0; i < 20; i++)
              {
                  signPlan[j, i] = 0.0;
                  housePlan[j, i] = 0.0;
              }
          }

          // Ruler serves two roles below: first the one-based body number that rules a sign, then
          // the one-based house number. Its value carries from one body to the next.
          var Ruler = 0;
          var RuleHse = 0;
            double lng;
            double sign;
            HMS t1;
            for (var j = 0; j < ns; j++)
            {
                // k is this entry's body number and b[j] its position. sign is the zero-based sign
                // index from longitude; for example, 275.5 degrees gives floor(9.18) = 9, and the
                // index stays within 0 to 11 for longitudes in [0, 360).
                var k = olist[j];
                lng = HMS2DEC(b[j].L);
                sign = Math.Floor(lng / 30.0);
                signPlan[(int)sign, k] = 1.0;
                Ck[Element[(int)sign]]++;
                Cq[Quality[(int)sign]]++;
                Cp[Polarity[(int)sign]]++;
                // t1 is the degree within the sign: 275.5 / 30 = 9.1833, minus 9 is 0.1833, and
                // times 30 is 5.5, shown as 5:30:00.
                t1 = DEC2HMS((lng / 30.0 - Math.Floor(lng / 30.0)) * 30.0);
                intrptn = intrptn + PName[k] + ": ";
                if (b[j].retro == 1)
                {
                    intrptn += "[Retrograde] ";
                }

                // Dignity tags apply only to body numbers below 10. PrimRuler, RulesA, RulesB,
                // Exalted, Detriment and Fall hold one-based sign or body numbers, hence the + 1
                // and − 1 adjustments.
                if (k < 10)
                {
                    Ruler = PrimRuler[(int)sign]; // Primary Ruler
                    // PrimRuler gives a one-based body number, so Ruler − 1 is looked up in olist.
                    // If the ruling body is not listed, RuleID is −1 and the reception check is
                    // skipped.
                    var RuleID = olist.IndexOf(Ruler - 1);
                    if (RuleID > -1)
                    {
                        // RuleHse is the one-based sign of the ruling body, which is compared with
                        // the one-based signs in RulesA and RulesB.
                        RuleHse = (int)(HMS2DEC(b[RuleID].L) / 30.0 + 1.0);
                        // The ruler must sit in a sign that body k rules by RulesA, or by RulesB
                        // for bodies 2 and 3. If body k's own sign differs, the pair is named as a
                        // mutual reception; if they share a sign, the tag is Primary Ruler. For
                        // example, with k in sign index 3 and its ruler at 130 degrees, RuleHse =
                        // int(4.33 + 1) = 5. If RulesA[k] is 5, then 5 ≠ 4 and the reception is
                        // printed.
                        if (RuleHse == RulesA[k] || (RuleHse == RulesB[k] && (k == 2 || k == 3))) // mutual receptions
                        {
                            if ((int)(sign + 1.0) != RuleHse)
                            {
                                intrptn = intrptn + "[Mutual Reception-" + PName[Ruler - 1] + "] ";
                            }
                            else
                            {
                                intrptn += "[Primary Ruler] ";
                            }
                        }
                    }

                    // For bodies other than 2 and 3, RulesB is tested against the body's own sign.
                    // For bodies 2 and 3, RulesB was already used in the reception check above.
                    if ((int)sign + 1 == RulesB[k] && k != 2 && k != 3)
                    {
                        intrptn += "[Secondary Ruler] ";
                    }

                    // The exaltation, detriment and fall checks are independent, so a body can
                    // collect more than one tag when the tables give the same sign.
                    if ((int)sign + 1 == Exalted[k])
                    {
                        intrptn += "[in Exaltation] ";
                    }

                    if ((int)sign + 1 == Detriment[k])
                    {
                        intrptn += "[in Detriment] ";
                    }

                    if ((int)sign + 1 == Fall[k])
                    {
                        intrptn += "[in Fall] ";
                    }
                }

                txt = t1.Hr.ToString("#0") + ":" + t1.Min.ToString("##00") + ":" + t1.Sec.ToString("##00");
                intrptn = intrptn + SName[(int)sign] + " ";
                intrptn += txt;
                // House placement runs only when HsType is above zero. With zero or less, the line
                // ends after the sign and degree, with no house or keyword.
                if (HsType > 0)
                {
                    // All twelve houses are tested with no early exit, so if more than one range
                    // matches, the last one wins. House ih2 runs from cusp ih2 up to but not
                    // including the next cusp, and the twelfth house closes at cusp 0.
                    for (var ih2 = 0; ih2 < 12; ih2++)
                    {
                        var HsOff = Hs[ih2];
                        double HsEnd;

                        if (ih2 == 11)
                        {
                            HsEnd = Hs[0];
                        }
                        else
                        {
                            HsEnd = Hs[ih2 + 1];
                        }

                        var PosOff = HMS2DEC(b[j].L);
                        // When a house runs past 0 degrees, all three values are moved forward 180
                        // degrees so the test works without the wrap. For example, a cusp at 320
                        // and the next at 20 become 140 and 200, and a body at 5 becomes 185,
                        // inside the range.
                        if (HsEnd < HsOff) // reset-go around the zodiac
                        {
                            HsOff = RangeX(HsOff + 180.0, 0.0, 360.0, 360.0);
                            HsEnd = RangeX(HsEnd + 180.0, 0.0, 360.0, 360.0);
                            PosOff = RangeX(PosOff + 180.0, 0.0, 360.0, 360.0);
                        }

                        // Without a wrap, cusps at 30 and 60 with a body at 45 give house ih2 + 1.
                        // A body exactly on 60 falls into the following house instead.
                        if (PosOff >= HsOff && PosOff < HsEnd)
                        {
                            // Ruler is not reset for each body, so a body that falls in no house
                            // keeps the house number, or the ruler number, left over from before.
                            Ruler = ih2 + 1;
                        }

                        // Body number 10 is put in the first house for every HsType except 3, 5,
                        // 6, 12 and 13. Because this test sits inside the loop, it overrides any
                        // range match.
                        if (k == 10 && HsType != 3 && HsType != 5 && HsType != 6 && HsType != 12 && HsType != 13)
                        {
                            Ruler = 1;       // the Ascendant
                        }
                    }

                    // housePlan is sized 20, so Ruler must stay between 0 and 19 here.
                    housePlan[Ruler, k] = 1.0;
                    // The house number gets an English ordinal suffix for 1 to 12; any other value
                    // is printed with no suffix.
                    intrptn = intrptn + " / " + Ruler;
                    switch (Ruler)
                    {
                        case 1:
                        {
                            intrptn += "st";
                            break;
                        }

                        case 2:
                        {
                            intrptn += "nd";
                            break;
                        }

                        case 3:
                        {
                            intrptn += "rd";
                            break;
                        }

                        case 4:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 5:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 6:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 7:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 8:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 9:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 10:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 11:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 12:
                        {
                            intrptn += "th";
                            break;
                        }
                    }

                    intrptn += " House";
                    // PKeywd is indexed by body number k, so it needs an entry for each number
                    // olist can hold.
                    intrptn = intrptn + " {" + PKeywd[k] + "}";
                }

                intrptn += "\n";
                // now add aspects
                for (var h = 0; h < ns; h++)
                {
                    // asp[j, h] is an aspect code, zero for none, and code n selects AspectTxt[n −
                    // 1]. The partner name and [Rx] mark come from inf2's body h, while
                    // [Retrograde] above refers to inf's body j.
                    if (asp[j, h] > 0.0)
                    {
                        var key2 = olist[h];
                        intrptn = intrptn + "    " + AspectTxt[(int)asp[j, h] - 1] + " " + PName[key2];
                        if (c[h].retro == 1) // Retrograde
                        {
                            intrptn += "[Rx]";
                        }

                        // asp2[j, h] is a decimal value split by DEC2HMS into the three fields
                        // shown in parentheses; for example, 2.25 prints as 2:15:00.
                        t1 = DEC2HMS(asp2[j, h]);
                        intrptn = intrptn + " (" + t1.Hr.ToString("#0") + ":" + t1.Min.ToString("##00") + ":" + t1.Sec.ToString("##00") + ") ";
                        intrptn += "\n";
                    }
                }

                intrptn += "\n";
            }

            // With an empty olist, the body loop is skipped and the text ends after the headers
            // and any eclipse lines.
            return intrptn;
        }

        /// <summary>
        /// Produces the same layout as Interpret1, with inf labelled as the natal chart and inf2 as
        /// the transit moment. Only the title, section and eclipse labels differ, and the natal
        /// block has no Name line. Houses still come from inf's cusps and aspects still pair inf's
        /// bodies with inf2's, so transit positions appear only as aspect partners.
        /// </summary>
        public string Interpret2(TInfo inf, TInfo inf2, List<int> olist, List<int> alist, int HsType)
        {
        // Auto Interpretations for an inf() InfoStruct
        //Planetary Placements in Signs and Houses with Aspects &
        //Eclipse Date Information

        // Natal
        string intrptn = "Transit Chart for " + inf.Name + " at " + inf2.Name + "\n\n";

          intrptn += "Natal Info:\n";

          // inf Info
          var Hs = SetHouseLines(inf, HsType);
          // ns, b, c, asp and asp2 follow the same index rules as in Interpret1: position j
          // belongs to olist[j], and all arrays are sized 20.
          var ns = olist.Count;
          var b = new HMSPr[20];
          var c = new HMSPr[20];
          var asp = new double[20, 20];
          var asp2 = new double[20, 20];
          // b is filled from the natal chart and c from the transit time. LoadAsp2 must run after
          // both, because asp and asp2 are read in the body loop.
          LoadBC(inf, olist, b);
          LoadBC(inf2, olist, c);
          LoadAsp2(b, c, olist, alist, asp, asp2);
          HMS xtime = inf.Time;
          var JD = JulDate(inf.Date, xtime, inf.Place.TZ, inf.DST);
            // The weekday shift of (TZ + DST − clock hours) / 24 days matches Interpret1. For
            // example, TZ 8, DST 0 and 06:00 give (8 + 0 − 6) / 24 ≈ 0.083 days.
            intrptn += WkDay[DayOfWk(JD + (inf.Place.TZ + inf.DST - HMS2DEC(xtime)) / 24.0)];
            // Date fields are read as day, month and year from Sec, Min and Hr, with Min − 1
            // indexing MnthName.
            intrptn = intrptn + ", " + inf.Date.Sec.ToString("#0") + " " + MnthName[inf.Date.Min - 1] + " " + inf.Date.Hr + "    ";
            intrptn = intrptn + inf.Time.Hr.ToString("#0") + ":" + inf.Time.Min.ToString("##00") + ":" + inf.Time.Sec.ToString("##00");
            intrptn += " hrs\n";
          // CalcDST gets the natal year; its Hr and Min are printed as the April and October DST
          // days.
          HMS DST = CalcDST(inf.Date.Hr);
            intrptn = intrptn + "DST= " + inf.DST + "   Begins: " + DST.Hr + " April and Ends: " + DST.Min + " October\n";
            intrptn = intrptn + "Location: " + inf.Place.City + ", " + inf.Place.State + ", " + inf.Place.Country + "\n";
            var sgn = 1;
          HMS hms;
            // Negative latitude prints as S and negative longitude as W, both shown unsigned.
            if (inf.Place.Lat < 0.0)
            {
                hms = DEC2HMS(-inf.Place.Lat);
                sgn = -1;
            }
            else
            {
                hms = DEC2HMS(inf.Place.Lat);
            }

            var txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + "Lat: " + txt;
            if (sgn == 1)
            {
                intrptn += "N";
            }
            else
            {
                intrptn += "S";
            }

            sgn = 1;
            if (inf.Place.Lng < 0.0)
            {
                hms = DEC2HMS(-inf.Place.Lng);
                sgn = -1;
            }
            else
            {
                hms = DEC2HMS(inf.Place.Lng);
            }

            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + "   Lng: " + txt;
            if (sgn == 1)
            {
                intrptn += "E";
            }
            else
            {
                intrptn += "W";
            }

            intrptn = intrptn + "   TZ: " + inf.Place.TZ + "\n";
            intrptn = intrptn + "JD: " + JD.ToString("#.####") + "  ";
            intrptn += "LST: ";
            hms = DEC2HMS(LT2LST(inf));
            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + txt + "\n\n";

            // Transit Info
            intrptn += "Transit Info:\n";
            intrptn = intrptn + "Name: " + inf2.Name + "\n";
            // The transit block reuses xtime, JD, DST and the other locals, so JD belongs to inf2
            // until it is recomputed below.
            xtime = inf2.Time;
            JD = JulDate(inf2.Date, xtime, inf2.Place.TZ, inf2.DST);
            intrptn += WkDay[DayOfWk(JD + (inf2.Place.TZ + inf2.DST - HMS2DEC(xtime)) / 24.0)];
            intrptn += ", " + inf2.Date.Sec.ToString("#0") + " " + MnthName[inf2.Date.Min - 1] + " " + inf2.Date.Hr + "    ";
            intrptn += inf2.Time.Hr.ToString("#0") + ":" + inf2.Time.Min.ToString("##00") + ":" + inf2.Time.Sec.ToString("##00");
            intrptn += " hrs\n";
            DST = CalcDST(inf2.Date.Hr);
            intrptn += "DST= " + inf2.DST + "   Begins: " + DST.Hr + " April and Ends: " + DST.Min + " October\n";
            intrptn = intrptn + "Location: " + inf2.Place.City + ", " + inf2.Place.State + ", " + inf2.Place.Country + "\n";
            sgn = 1;
            if (inf2.Place.Lat < 0.0)
            {
                hms = DEC2HMS(-inf2.Place.Lat);
                sgn = -1;
            }
            else
            {
                hms = DEC2HMS(inf2.Place.Lat);
            }

            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + "Lat: " + txt;
            if (sgn == 1)
            {
                intrptn += "N";
            }
            else
            {
                intrptn += "S";
            }

            sgn = 1;
            if (inf2.Place.Lng < 0.0)
            {
                hms = DEC2HMS(-inf2.Place.Lng);
                sgn = -1;
            }
            else
            {
                hms = DEC2HMS(inf2.Place.Lng);
            }

            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + "   Lng: " + txt;
            if (sgn == 1)
            {
                intrptn += "E";
            }
            else
            {
                intrptn += "W";
            }

            intrptn = intrptn + "   TZ: " + inf2.Place.TZ + "\n";
            intrptn = intrptn + "JD: " + JD.ToString("#.####") + "  ";
            intrptn += "LST: ";
            hms = DEC2HMS(LT2LST(inf2));
            txt = hms.Hr.ToString("#0") + ":" + hms.Min.ToString("##00") + ":" + hms.Sec.ToString("##00");
            intrptn = intrptn + txt + "\n\n";

          // JD is recomputed for the natal chart before its eclipse tests, since the transit
          // header overwrote it.
          JD = JulDate(inf.Date, inf.Time, inf.Place.TZ, inf.DST);
          HMSPr SunPos = Posn2HMSPr(PlanPos(JD, 0));
          HMSPr MoonPos1 = Posn2HMSPr(MoonPos(JD));
          // The node estimate uses the same linear drift from N[1] of 0.0529539 degrees per day
          // from JDEpoch. For example, 1000 days after JDEpoch moves it back 52.95 degrees before
          // RangeX and the 0.16 degree term.
          var MoonNode1 = RangeX(N[1] - 0.0529539 * (JD - JDEpoch), 0.0, 360.0, 360.0);
          MoonNode1 -= 0.16 * Math.Sin(PlanPos(JD, 0).Xtra * D2R);
            // The same lunar eclipse limits as in Interpret1: within 5 degrees of opposition and
            // within 12.25 degrees of a node.
            if (Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) > 175.00 & Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) < 185.00 & NodeDist(HMS2DEC(MoonPos1.L), MoonNode1) < 12.25)
            {
                intrptn += "Natal Lunar Eclipse\n\n";
            }

            // The solar test needs a raw gap below 5 or above 355 degrees, and then both bodies
            // within 18.5 degrees of a node.
            if (Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) > 355.00 || Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) < 5.00)
            {
                if (NodeDist(HMS2DEC(MoonPos1.L), MoonNode1) < 18.50 & NodeDist(HMS2DEC(SunPos.L), MoonNode1) < 18.50)
                {
                    intrptn += "Natal Solar Eclipse\n\n";
                }
            }

            // The transit moment gets the same two tests with its own JD, and its lines are
            // labelled Transit.
            JD = JulDate(inf2.Date, inf2.Time, inf2.Place.TZ, inf2.DST);
          SunPos = Posn2HMSPr(PlanPos(JD, 0));
          MoonPos1 = Posn2HMSPr(MoonPos(JD));
          MoonNode1 = RangeX(N[1] - 0.0529539 * (JD - JDEpoch), 0.0, 360.0, 360.0);
          MoonNode1 -= 0.16 * Math.Sin(PlanPos(JD, 0).Xtra * D2R);
            if (Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) > 175.00 & Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) < 185.00 & NodeDist(HMS2DEC(MoonPos1.L), MoonNode1) < 12.25)
            {
                intrptn += "Transit Lunar Eclipse\n\n";
            }

            if (Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) > 355.00 || Math.Abs(HMS2DEC(MoonPos1.L) - HMS2DEC(SunPos.L)) < 5.00)
            {
                if (NodeDist(HMS2DEC(MoonPos1.L), MoonNode1) < 18.50 & NodeDist(HMS2DEC(SunPos.L), MoonNode1) < 18.50)
                {
                    intrptn += "Transit Solar Eclipse\n\n";
                }
            }

          // These tallies mirror Interpret1: rows of signPlan and housePlan are sign or house
          // numbers and columns are body numbers, so body numbers must be below 20.
          var signPlan = new double[20, 20];
          var housePlan = new double[20, 20];
            var Ck = new int[5]; // Counts Elements
            var Cq = new int[5]; // Counts Qualty
            var Cp = new int[5]; // Counts Polarity
          for (var i = 1; i <= 4; i++)
          {
              Ck[i] = 0;
              Cq[i] = 0;
              Cp[i] = 0;
          }

          for (var j = 0; j < 20; j++) // init tally array
          {
              for (var i = 0; i < 20; i++)
              {
                  signPlan[j, i] = 0.0;
                  housePlan[j, i] = 0.0;
              }
          }

          // Ruler holds a ruling body number during the dignity checks and then a house number,
          // and it is not cleared between bodies.
          var Ruler = 0;
          var RuleHse = 0;
            double lng;
            double sign;
            HMS t1;
            for (var j = 0; j < ns; j++)
            {
                var k = olist[j];
                lng = HMS2DEC(b[j].L);
                // sign is the zero-based sign index; for example, a longitude of 12.75 gives 0,
                // and t1 is the 12.75 degrees within it, shown as 12:45:00.
                sign = Math.Floor(lng / 30.0);
                signPlan[(int)sign, k] = 1.0;
                Ck[Element[(int)sign]]++;
                Cq[Quality[(int)sign]]++;
                Cp[Polarity[(int)sign]]++;
                t1 = DEC2HMS((lng / 30.0 - Math.Floor(lng / 30.0)) * 30.0);
                intrptn = intrptn + PName[k] + ": ";
                if (b[j].retro == 1)
                {
                    intrptn += "[Retrograde] ";
                }

                // The same dignity checks as in Interpret1 run for body numbers below 10,
                // comparing one-based table values with sign + 1.
                if (k < 10)
                {
                    Ruler = PrimRuler[(int)sign]; // Primary Ruler
                    var RuleID = olist.IndexOf(Ruler - 1);
                    if (RuleID > -1)
                    {
                        // For example, a ruling body at 200 degrees gives RuleHse = int(6.67 + 1)
                        // = 7.
                        RuleHse = (int)(HMS2DEC(b[RuleID].L) / 30.0 + 1.0);
                        if (RuleHse == RulesA[k] || (RuleHse == RulesB[k] && (k == 2 || k == 3))) // mutual receptions
                        {
                            if ((int)(sign + 1.0) != RuleHse)
                            {
                                intrptn = intrptn + "[Mutual Reception-" + PName[Ruler - 1] + "] ";
                            }
                            else
                            {
                                intrptn += "[Primary Ruler] ";
                            }
                        }
                    }

                    if ((int)sign + 1 == RulesB[k] && k != 2 && k != 3)
                    {
                        intrptn += "[Secondary Ruler] ";
                    }

                    if ((int)sign + 1 == Exalted[k])
                    {
                        intrptn += "[in Exaltation] ";
                    }

                    if ((int)sign + 1 == Detriment[k])
                    {
                        intrptn += "[in Detriment] ";
                    }

                    if ((int)sign + 1 == Fall[k])
                    {
                        intrptn += "[in Fall] ";
                    }
                }

                txt = t1.Hr.ToString("#0") + ":" + t1.Min.ToString("##00") + ":" + t1.Sec.ToString("##00");
                intrptn = intrptn + SName[(int)sign] + " ";
                intrptn += txt;
                if (HsType > 0)
                {
                    // Every house range is tested against the natal position without stopping
                    // early. The last match decides, and the range from cusp 11 closes at cusp 0.
                    for (var ih2 = 0; ih2 < 12; ih2++)
                    {
                        var HsOff = Hs[ih2];
                        double HsEnd;

                        if (ih2 == 11)
                        {
                            HsEnd = Hs[0];
                        }
                        else
                        {
                            HsEnd = Hs[ih2 + 1];
                        }

                        var PosOff = HMS2DEC(b[j].L);
                        // Houses that run past 0 degrees are moved 180 degrees, as in Interpret1.
                        if (HsEnd < HsOff) // reset-go around the zodiac
                        {
                            HsOff = RangeX(HsOff + 180.0, 0.0, 360.0, 360.0);
                            HsEnd = RangeX(HsEnd + 180.0, 0.0, 360.0, 360.0);
                            PosOff = RangeX(PosOff + 180.0, 0.0, 360.0, 360.0);
                        }

                        if (PosOff >= HsOff && PosOff < HsEnd)
                        {
                            // Ruler carries over between bodies when no house matches.
                            Ruler = ih2 + 1;
                        }

                        // Body number 10 is forced into the first house for HsType values other
                        // than 3, 5, 6, 12 and 13, overriding the range test.
                        if (k == 10 && HsType != 3 && HsType != 5 && HsType != 6 && HsType != 12 && HsType != 13)
                        {
                            Ruler = 1;       // the Ascendant
                        }
                    }

                    // housePlan is sized 20, so Ruler must be between 0 and 19 when it is used as
                    // a row here.
                    housePlan[Ruler, k] = 1.0;
                    intrptn = intrptn + " / " + Ruler;
                    // The ordinal suffix covers 1 to 12 only; any other Ruler value is printed
                    // bare before " House".
                    switch (Ruler)
                    {
                        case 1:
                        {
                            intrptn += "st";
                            break;
                        }

                        case 2:
                        {
                            intrptn += "nd";
                            break;
                        }

                        case 3:
                        {
                            intrptn += "rd";
                            break;
                        }

                        case 4:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 5:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 6:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 7:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 8:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 9:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 10:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 11:
                        {
                            intrptn += "th";
                            break;
                        }

                        case 12:
                        {
                            intrptn += "th";
                            break;
                        }
                    }

                    intrptn += " House";
                    intrptn = intrptn + " {" + PKeywd[k] + "}";
                }

                intrptn += "\n";
                // now add aspects
                for (var h = 0; h < ns; h++)
                {
                    // Each nonzero asp[j, h] prints one indented line: the AspectTxt entry for
                    // code − 1, the transit body's name, [Rx] when that transit body's retro flag
                    // is 1, and the asp2 value in hours, minutes and seconds form.
                    if (asp[j, h] > 0.0)
                    {
                        var key2 = olist[h];
                        intrptn = intrptn + "    " + AspectTxt[(int)asp[j, h] - 1] + " " + PName[key2];
                        if (c[h].retro == 1) // Retrograde
                        {
                            intrptn += "[Rx]";
                        }

                        t1 = DEC2HMS(asp2[j, h]);
                        intrptn = intrptn + " (" + t1.Hr.ToString("#0") + ":" + t1.Min.ToString("##00") + ":" + t1.Sec.ToString("##00") + ") ";
                        intrptn += "\n";
                    }
                }

                // Each natal body's paragraph ends with a blank line, and the full text is
                // returned once all ns bodies are done.
                intrptn += "\n";
            }

            return intrptn;
        }

    }
}
