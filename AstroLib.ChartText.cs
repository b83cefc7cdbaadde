/*
 * Builds a plain-text chart report for one event (MkChtStr) or for a chart that may also show a
 * second event's date (MkCht2Str). Each method first fills body positions with LoadBC and aspect
 * tables with LoadAspct, and gets house cusps from SetHouseLines. It then appends header lines:
 * date and weekday, Julian day, sidereal time, location, sunrise and sunset, moon phase, day
 * counts within the year and the Chinese year. Next comes one line per body in olist, giving its
 * degree in sign, dignity tags and house. A closing block tallies how many bodies fall in each
 * element, quality and polarity.
 */
using System;
using System.Collections.Generic;

namespace Astro
{
    public partial class AstroLib
    {
        /// <summary>
        /// Calculates the planetary info for the chart
        /// </summary>
        /// <param name="info">Chart info</param>
        /// <param name="olist">ArrayList of objects</param>
        /// <param name="alist">ArrayList of aspects</param>
        /// <param name="HsType">house system type</param>
        /// <param name="ChType">chart system type</param>
        /// <returns>planetary info</returns>
        public string MkChtStr(TInfo info, List<int> olist, List<int> alist, int HsType, int ChType)
        {
            TInfo Event = info;
            // BC, A and P have room for 20 entries, so olist must hold at most 20 bodies. The body
            // loop below reads BC[i] as the position of olist[i], with BC[i].L as its longitude.
            HMSPr[] BC = new HMSPr[20];
            double[,] A=new double[20, 20];
            double[,] P=new double[20, 20];

            //Calculate Planet positions
            LoadBC(Event, olist, BC);

            //Calculate poistions of Planet aspects
            LoadAspct(BC, olist, alist, A, P);
            // When HsType > 0, HouseLines must hold at least 12 cusp longitudes, because the house
            // loop indexes entries 0 to 11.
            List<double> HouseLines = SetHouseLines(Event, HsType);

            string Line = "";
            // CType is indexed directly by ChType, so ChType must be a valid index into it.
            Line += CType[ChType] + " Chart for:\n";
            Line += "Name: " + Event.Name + "     Sex: ";
            // MF 0 prints M, 1 prints F, and any other value, including negatives, prints O.
            if (Event.MF == 0)
            {
                Line += "M\n";
            }
            else if (Event.MF == 1)
            {
                Line += "F\n";
            }
            else
            {
                Line += "O\n";
            }

            HMS InputLT = Event.Time;
            // DayNum is the Julian day of the event's local date and time, corrected by zone and
            // DST. It feeds the weekday, the JD line and the moon phase.
            double DayNum = JulDate(Event.Date, InputLT, Event.Place.TZ, Event.DST);

            // Adds the hour offset (TZ + DST minus the local clock time) converted to days by /24,
            // then DayOfWk picks the weekday, printed as its first three letters.
            Line += WkDay[DayOfWk(DayNum + (Event.Place.TZ + Event.DST - HMS2DEC(InputLT)) / 24.0)].Substring(0, 3);
            // The Date HMS stores day in Sec, 1-based month in Min (hence the -1) and year in Hr,
            // printed with no separators, e.g. "14Jul1985".
            Line += ", " + Event.Date.Sec + MnthName[Event.Date.Min - 1].Substring(0, 3) + Event.Date.Hr + "    ";

            // "#0" prints the hour unpadded and "##00" pads minutes and seconds to two digits; Sec
            // is a double, so it is rounded to whole seconds, e.g. 9:05:07.
            Line += Event.Time.Hr.ToString("#0") + ":" +
            Event.Time.Min.ToString("##00") + ":" +
            Event.Time.Sec.ToString("##00");
            Line += " hrs  ";

            CalcDST(Event.Date.Hr);
            Line += "DST: " + Event.DST + "\n";

            Line += "JD: " + DayNum.ToString("#.####") + " ";
            Line += "LST: ";
            // LT2LST returns decimal hours, which DEC2HMS splits into hours, minutes and seconds
            // for display.
            HMS LST = DEC2HMS(LT2LST(Event));
            string HMSStr = LST.Hr.ToString("#0") + ":" +
                             LST.Min.ToString("##00") + ":" +
                             LST.Sec.ToString("##00");
            Line += HMSStr + "\n";

            Line += "Loc: " + Event.Place.City + ", " + Event.Place.State + ", " + Event.Place.Country + "\n";
            int ns;
            HMS HLat;
            // The sign is stripped before splitting so all three parts print positive; ns keeps
            // the hemisphere for the suffix, e.g. -33.5 prints 33:30:00S.
            if (Event.Place.Lat < 0)
            {
                HLat = DEC2HMS(-Event.Place.Lat);
                ns = -1;
            }
            else
            {
                HLat = DEC2HMS(Event.Place.Lat);
                ns = 1;
            }
            HMSStr = HLat.Hr.ToString("#0") + ":" +
                              HLat.Min.ToString("##00") + ":" +
                              HLat.Sec.ToString("##00");
            Line += "Lat: " + HMSStr;
            if (ns == 1) { Line += "N"; } else { Line += "S"; }

            int ew;
            HMS HLng;
            // Same handling as latitude: a negative longitude such as -118.25 prints 118:15:00W.
            if (Event.Place.Lng < 0)
            {
                HLng = DEC2HMS(-Event.Place.Lng);
                ew = -1;
            }
            else
            {
                HLng = DEC2HMS(Event.Place.Lng);
                ew = 1;
            }
            HMSStr = HLng.Hr.ToString("#0") + ":" +
                             HLng.Min.ToString("##00") + ":" +
                             HLng.Sec.ToString("##00");
            Line += "   Lng: " + HMSStr;
            if (ew == 1) { Line += "E"; } else { Line += "W"; }

            Line += "   TZ: " + Event.Place.TZ + "\n";

            // RiseSet.L holds the rise time and RiseSet.B the set time.
            HMSPr RiseSet = SunriseSunset(Event);

            HMSStr = RiseSet.L.Hr.ToString("#0") + ":" +
                             RiseSet.L.Min.ToString("##00") + ":" +
                             RiseSet.L.Sec.ToString("##00");
            Line += "Rise: " + HMSStr;
            HMSStr = RiseSet.B.Hr.ToString("#0") + ":" +
                                      RiseSet.B.Min.ToString("##00") + ":" +
                                      RiseSet.B.Sec.ToString("##00");
            Line += "  Set: " + HMSStr + "\n";

            // The phase is treated as a fraction and rounded to two decimals of a percent: 0.73456
            // becomes floor(7345.6 + 0.5) = 7346, printed as 73.46%.
            double mphs = Math.Floor(MoonPhase(PlanPos(DayNum, 0), MoonPos(DayNum)) * 10000 + 0.5);
            Line += "MoonPhase: " + (mphs / 100.0) + "%\n";

            // Todate becomes 1 January of the event's year, using the same Hr=year, Min=month,
            // Sec=day layout as Event.Date.
            HMS Todate = new HMS();
            Todate.Hr = Event.Date.Hr;
            Todate.Min = 1;
            Todate.Sec = 1.0;

            // All three Julian days use Time0 with zero zone and DST, so their differences count
            // whole calendar days. For 1 Mar 2024: since NY = 60, till NY = 306, and the year
            // length of 366 adds the leap tag.
            double ToDayNum = JulDate(Event.Date, Time0, 0, 0);
            double YearBeg = JulDate(Todate, Time0, 0, 0);
            Todate.Hr += 1;
            double YearEnd = JulDate(Todate, Time0, 0, 0);
            Line += "Since NY: " + ((int)(ToDayNum - YearBeg)) +
                   " Till NY: " + ((int)(YearEnd - ToDayNum));
            if (((int)(YearEnd - YearBeg)) == 366)
            {
                Line += " (Leap Yr)";
            }
            Line += "\n";
            // Restores Todate to 1 January of the event year, the base to which the Chinese year
            // offset is added.
            Todate.Hr -= 1;
            HMS AYr = AnimalYear(Event.Date);
            // AYr.Hr indexes the Animal name table.
            Line += "Chinese Yr: " + Animal[AYr.Hr];
            //AYr.Min holds the yr begin julian day offset
            ToDayNum = JulDate(Todate, Time0, Event.Place.TZ, Event.DST) + AYr.Min;
            // ymd.L holds the start date of the Chinese year, with day in Sec and month in Min.
            HMSPr ymd = JD2Date(ToDayNum);
            // If the event falls before that start date the year is labelled as ending on it;
            // otherwise as having begun on it.
            if (JulDate(Event.Date, Time0, Event.Place.TZ, Event.DST) < ToDayNum)
            {
                Line += " ends ";
            }
            else
            {
                Line += " began ";
            }
            Line += ymd.L.Sec.ToString("#0") + " " + MnthName[ymd.L.Min - 1].Substring(0, 3);
            Line += "\n\n";

            //Create array and fill up with zeros
            //indicating a planet is not in the ith sign,jth position 
            double[,] bplan = new double[20, 20];
            double[,] bhouse = new double[20, 20];
            // Sign, Qual and Pole are indexed by the codes read from the Element, Quality and
            // Polarity tables, so those codes must lie in 0 to 4. Only indices 1 to 4 are printed.
            int[] Sign = new int[5];
            int[] Qual = new int[5];
            int[] Pole = new int[5];
            //Write HouseSystemType:

            Line += HType[HsType] + " Hs\n";

            for (int i = 1; i < 5; i++)
            {
                Sign[i] = 0;
                Qual[i] = 0;
                Pole[i] = 0;
            }

            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < 20; j++)
                {
                    bplan[i, j] = 0;
                    bhouse[i, j] = 0;
                }
            }
            HMS degs;
            int myhs = 0;
            int ssr, pps;

            //load up HSec array
            for (int i = 0; i < olist.Count; i++)
            {
                // bbody is the body number. It indexes PlanChar, bplan and the dignity tables, so
                // it must stay below 20.
                int bbody = olist[i];

                double val = HMS2DEC(BC[i].L);
                // bs is the 0-based sign index, 0 to 11 for a longitude in [0, 360), with 30
                // degrees per sign.
                double bs = Math.Floor(HMS2DEC(BC[i].L) / 30);
                bplan[(int)bs, bbody] = 1;

                // Each body adds one to its sign's element, quality and polarity counts; these
                // counts are printed in the emphasis block at the end.
                Sign[Element[(int)bs]] += 1;
                Qual[Quality[(int)bs]] += 1;
                Pole[Polarity[(int)bs]] += 1;

                // The degree within the sign is the fractional part of val/30 times 30. For
                // example, 245.5 gives bs = 8 and 5.5 degrees, so DEC2HMS yields Hr 5, Min 30,
                // printed as "5", then SignChar[8], then "30".
                degs = DEC2HMS((val / 30 - Math.Floor(val / 30)) * 30);

                // PlanChar and SignChar hold one character per body and per sign, picked by
                // position.
                Line += PlanChar.Substring(bbody, 1) + ": ";
                if (BC[i].retro == 1)
                {
                    Line += "[Rx] ";
                }
                HMSStr = degs.Hr.ToString("#0") + SignChar.Substring((int)bs, 1)
                               + degs.Min.ToString("##00");
                Line += HMSStr;
                // Dignity tags are only appended for body numbers below 10.
                if (bbody < 10)
                {
                    // PrimRuler returns a 1-based body number for the sign, so pps - 1 is looked
                    // up in olist. If that ruler is not in the chart, no MR or PriRulr tag is
                    // added.
                    pps = PrimRuler[(int)bs];
                    int pplabl = olist.IndexOf(pps - 1);
                    if (pplabl > -1)
                    {
                        // Converts the ruler's longitude to a 1-based sign number, e.g. 95 degrees
                        // gives (int)(3.17 + 1) = 4.
                        ssr = (int)(HMS2DEC(BC[pplabl].L) / 30 + 1);
                        // Bodies 2 and 3 also match on RulesB here. For every other body, RulesB
                        // is tested separately below and gives the SecRulr tag instead.
                        if (ssr == RulesA[bbody] ||
                            (ssr == RulesB[bbody] && (bbody == 2 || bbody == 3)))
                        {
                            // When the ruler's sign differs from this body's own sign, the tag
                            // names the ruler by its PlanChar character; when they match, PriRulr
                            // is printed instead.
                            if ((int)(bs + 1) != ssr)
                            {
                                Line += "[MR-" + PlanChar.Substring(pps - 1, 1) + "]";
                            }
                            else
                            {
                                Line += "[PriRulr]";
                            }
                        }
                    }
                    if (((int)bs + 1 == RulesB[bbody]) && (bbody != 2 && bbody != 3))
                    {
                        Line += "[SecRulr]";
                    }
                    // Exalted, Detriment and Fall store 1-based sign numbers, hence bs + 1. Each
                    // test is independent, so several tags can follow one another.
                    if ((int)bs + 1 == Exalted[bbody])
                    {
                        Line += "[Ex]";
                    }

                    if ((int)bs + 1 == Detriment[bbody])
                    {
                        Line += "[Det]";
                    }

                    if ((int)bs + 1 == Fall[bbody])
                    {
                        Line += "[Fall]";
                    }
                }
                // HsType 0 skips house placement entirely, so lines carry no "/Hs" part.
                if (HsType > 0)
                {
                    for (int j = 0; j < 12; j++)
                    {
                        double bval = HouseLines[j];
                        double eval;
                        // The twelfth house ends at the first cusp, closing the circle.
                        if (j == 11)
                        {
                            eval = HouseLines[0];
                        }
                        else
                        {
                            eval = HouseLines[j + 1];
                        }
                        double planval = HMS2DEC(BC[i].L);
                        // The house cusp wraps past 360 here, so the end cusp is smaller than the
                        // start. Adding 180 to the cusps and the planet, taken modulo 360, moves
                        // them so the span no longer crosses zero. For example, cusps 320 and 20
                        // become 140 and 200, and a planet at 5 becomes 185, which then tests as
                        // inside.
                        if (eval < bval)
                        {
                            bval = RangeX(bval + 180, 0.0, 360.0, 360.0);
                            eval = RangeX(eval + 180, 0.0, 360.0, 360.0);
                            planval = RangeX(planval + 180, 0.0, 360.0, 360.0);
                        }
                        // The span is half-open, so a body exactly on a cusp belongs to the house
                        // that starts there. If more than one span matched, the highest j would
                        // win.
                        if (planval >= bval && planval < eval)
                        {
                            myhs = j + 1;
                        }
                        // Body 10 is forced into house 1 for every house type except 3, 5, 6, 12
                        // and 13. This is tested on every pass, so it overrides any span match.
                        if (((bbody == 10) && (HsType != 3 && HsType != 5 && HsType != 6 && HsType != 12 && HsType != 13)))
                        {
                            myhs = 1;
                        }
                    }
                    // bhouse is indexed by the 1-based house number 1 to 12.
                    bhouse[myhs, bbody] = 1;
                    Line += "/Hs" + myhs;
                }

                Line += "\n";
            }
            Line += "\n";
            Line += "Sign Emphasis:\n";
            // Element code 4 prints as F, 3 as E, 2 as A and 1 as W. Quality codes 3/2/1 print as
            // C/F/M, and polarity codes 2/1 print as + and -.
            Line += "  F: " + Sign[4].ToString() + "\n";
            Line += "  E: " + Sign[3].ToString() +
                   "  C: " + Qual[3].ToString() + "\n";
            Line += "  A: " + Sign[2].ToString() +
                   "  F: " + Qual[2].ToString() +
                   "  +: " + Pole[2].ToString() + "\n";
            Line += "  W: " + Sign[1].ToString() +
                   "  M: " + Qual[1].ToString() +
                   "  -: " + Pole[1].ToString() + "\n\n";
            return Line;
        }

        /// <summary>
        /// Calculates the planetary info for the chart
        /// </summary>
        /// <param name="info">First Stat's Chart info</param> 
        /// <param name="info2">Second Stat's Chart info</param>
        /// <param name="olist">ArrayList of objects</param>
        /// <param name="alist">ArrayList of aspects</param>
        /// <param name="HsType">house system type</param>
        /// <param name="ChType">chart system type</param>
        /// <returns>planetary info</returns>
        public string MkCht2Str(TInfo info, TInfo info2, List<int> olist, List<int> alist, int HsType, int ChType)
        {
            // Event2 is used only for the PDt date line. All positions, houses, times and the JD
            // come from Event.
            TInfo Event = info;
            //2 charts may be compared
            TInfo Event2 = info2;
            HMSPr[] BC = new HMSPr[20];
            double[,] A = new double[20, 20];
            double[,] P = new double[20, 20];

            //Calculate Planet positions
            LoadBC(Event, olist, BC);

            //Calculate poistions of Planet aspects
            LoadAspct(BC, olist, alist, A, P);
            List<double> HouseLines = SetHouseLines(Event, HsType);

            string Line = "";
            Line += CType[ChType] + " Info:\n";
            // ChType 1 gets the name and sex header as in MkChtStr; every other type prints an
            // Event line instead.
            if (ChType == 1)
            {
                Line += "Name: " + Event.Name + "     Sex: ";
                if (Event.MF == 0)
                {
                    Line += "M\n";
                }
                else if (Event.MF == 1)
                {
                    Line += "F\n";
                }
                else
                {
                    Line += "O\n";
                }
            }
            else
            {
                Line += "Event: " + Event.Name + "\n";
            }
            HMS InputLT;
            double DayNum;

            //other stat if relation
            if (ChType > 2)
            {
                InputLT = Event2.Time;
                DayNum = JulDate(Event2.Date, InputLT, Event2.Place.TZ, Event2.DST);
                Line += "PDt: ";
                Line += WkDay[DayOfWk(DayNum + (Event2.Place.TZ + Event2.DST - HMS2DEC(InputLT)) / 24.0)].Substring(0, 3);
                Line += ", " + Event2.Date.Sec + MnthName[Event2.Date.Min - 1].Substring(0, 3) + Event2.Date.Hr + "  ";

                Line += Event2.Time.Hr.ToString("#0") + ":" +
                    Event2.Time.Min.ToString("##00") + ":" +
                    Event2.Time.Sec.ToString("##00");
                Line += " hrs ";

                Line += "DST: " + Event2.DST + "\n";
            }

            InputLT = Event.Time;
            // DayNum is recomputed from Event here, so the JD line and the moon phase below always
            // describe the first event.
            DayNum = JulDate(Event.Date, InputLT, Event.Place.TZ, Event.DST);
            Line += "CDt: ";
            Line += WkDay[DayOfWk(DayNum + (Event.Place.TZ + Event.DST - HMS2DEC(InputLT)) / 24.0)].Substring(0, 3);
            // "#0" prints the day unpadded and "####" prints the year as a plain integer, giving
            // output such as "3Feb2001".
            Line += ", " + Event.Date.Sec.ToString("#0") + MnthName[Event.Date.Min - 1].Substring(0, 3) + Event.Date.Hr.ToString("####") + "  ";

            Line += Event.Time.Hr.ToString("#0") + ":" +
            Event.Time.Min.ToString("##00") + ":" +
            Event.Time.Sec.ToString("##00");
            Line += " hrs\n";

            Line += "JD: " + DayNum.ToString("#.####") + " ";
            Line += "LST: ";
            HMS LST = DEC2HMS(LT2LST(Event));
            string HMSStr = LST.Hr.ToString("#0") + ":" +
                             LST.Min.ToString("##00") + ":" +
                             LST.Sec.ToString("##00");
            Line += HMSStr + "\n";

            Line += "Loc: " + Event.Place.City + ", " + Event.Place.State + ", " + Event.Place.Country + "\n";

            int ns;
            HMS HLat;
            // Same hemisphere handling as in MkChtStr: the sign is stripped for display and shown
            // as N or S.
            if (Event.Place.Lat < 0)
            {
                HLat = DEC2HMS(-Event.Place.Lat);
                ns = -1;
            }
            else
            {
                HLat = DEC2HMS(Event.Place.Lat);
                ns = 1;
            }
            HMSStr = HLat.Hr.ToString("#0") + ":" +
                              HLat.Min.ToString("##00") + ":" +
                              HLat.Sec.ToString("##00");
            Line += "Lat: " + HMSStr;
            if (ns == 1) { Line += "N"; } else { Line += "S"; }

            int ew;
            HMS HLng;
            if (Event.Place.Lng < 0)
            {
                HLng = DEC2HMS(-Event.Place.Lng);
                ew = -1;
            }
            else
            {
                HLng = DEC2HMS(Event.Place.Lng);
                ew = 1;
            }
            HMSStr = HLng.Hr.ToString("#0") + ":" +
                             HLng.Min.ToString("##00") + ":" +
                             HLng.Sec.ToString("##00");
            Line += "   Lng: " + HMSStr;
            if (ew == 1) { Line += "E"; } else { Line += "W"; }

            Line += "   TZ: " + Event.Place.TZ + "\n";

            HMSPr RiseSet = SunriseSunset(Event);

            HMSStr = RiseSet.L.Hr.ToString("#0") + ":" +
                             RiseSet.L.Min.ToString("##00") + ":" +
                             RiseSet.L.Sec.ToString("##00");
            Line += "Rise: " + HMSStr;
            HMSStr = RiseSet.B.Hr.ToString("#0") + ":" +
                                      RiseSet.B.Min.ToString("##00") + ":" +
                                      RiseSet.B.Sec.ToString("##00");
            Line += "  Set: " + HMSStr + "\n";

            // Rounded to two decimal places of a percent, as in MkChtStr.
            double mphs = Math.Floor(MoonPhase(PlanPos(DayNum, 0), MoonPos(DayNum)) * 10000 + 0.5);
            Line += "MoonPhase: " + (mphs / 100.0).ToString() + "%\n";

            HMS Todate = new HMS();
            Todate.Hr = Event.Date.Hr;
            Todate.Min = 1;
            Todate.Sec = 1.0;

            // Counts days since and until New Year from Time0-based Julian days, exactly as in
            // MkChtStr.
            double ToDayNum = JulDate(Event.Date, Time0, 0, 0);
            double YearBeg = JulDate(Todate, Time0, 0, 0);
            Todate.Hr += 1;
            double YearEnd = JulDate(Todate, Time0, 0, 0);
            Line += "Since NY: " + ((int)(ToDayNum - YearBeg)).ToString() +
                   " Till NY: " + ((int)(YearEnd - ToDayNum)).ToString();
            if (((int)(YearEnd - YearBeg)) == 366)
            {
                Line += " (Leap Yr)";
            }
            Line += "\n";
            Todate.Hr -= 1;
            HMS AYr = AnimalYear(Event.Date);
            Line += "Chinese Yr: " + Animal[AYr.Hr];
            //AYr.Min holds the yr begin julian day offset
            ToDayNum = JulDate(Todate, Time0, Event.Place.TZ, Event.DST) + AYr.Min;
            HMSPr ymd = JD2Date(ToDayNum);
            if (JulDate(Event.Date, Time0, Event.Place.TZ, Event.DST) < ToDayNum)
            {
                Line += " ends ";
            }
            else
            {
                Line += " began ";
            }
            Line += ymd.L.Sec.ToString("#0") + " " + MnthName[ymd.L.Min - 1].Substring(0, 3);
            Line += "\n\n";

            //Create array and fill up with zeros
            //indicating a planet is not in the ith sign,jth position 
            double[,] bplan = new double[20, 20];
            double[,] bhouse = new double[20, 20];
            int[] Sign = new int[5];
            int[] Qual = new int[5];
            int[] Pole = new int[5];
            //Write HouseSystemType:

            Line += HType[HsType] + " Hs\n";
            for (int i = 1; i < 5; i++)
            {
                Sign[i] = 0;
                Qual[i] = 0;
                Pole[i] = 0;
            }

            for (int i = 0; i < 20; i++)
            {
                for (int j = 0; j < 20; j++)
                {
                    bplan[i, j] = 0;
                    bhouse[i, j] = 0;
                }
            }
            HMS degs;
            int myhs = 0;
            int ssr, pps;

            //load up Sect array
            for (int i = 0; i < olist.Count; i++)
            {
                int bbody = olist[i];

                double val = HMS2DEC(BC[i].L);
                // The sign index and degree-in-sign steps match MkChtStr; olist[i] and BC[i] must
                // describe the same body.
                double bs = Math.Floor(HMS2DEC(BC[i].L) / 30);
                bplan[(int)bs, bbody] = 1;

                Sign[Element[(int)bs]] += 1;
                Qual[Quality[(int)bs]] += 1;
                Pole[Polarity[(int)bs]] += 1;


                degs = DEC2HMS((val / 30 - Math.Floor(val / 30)) * 30);

                Line += PlanChar.Substring(bbody, 1) + ": ";
                if (BC[i].retro == 1)
                {
                    Line += "[Rx] ";
                }
                HMSStr = degs.Hr.ToString("#0") + SignChar.Substring((int)bs, 1)
                               + degs.Min.ToString("##00");
                Line += HMSStr;
                if (bbody < 10)
                {
                    pps = PrimRuler[(int)bs];
                    // The ruler lookup and tag rules match MkChtStr: PrimRuler is 1-based and is
                    // found in olist by pps - 1.
                    int pplabl = olist.IndexOf(pps - 1);
                    if (pplabl > -1)
                    {
                        ssr = (int)(HMS2DEC(BC[pplabl].L) / 30 + 1);
                        if (ssr == RulesA[bbody] ||
                            (ssr == RulesB[bbody] && (bbody == 2 || bbody == 3)))
                        {
                            if ((int)(bs + 1) != ssr)
                            {
                                Line += "[MR-" + PlanChar.Substring(pps - 1, 1) + "]";
                            }
                            else
                            {
                                Line += "[PriRulr]";
                            }
                        }
                    }
                    if (((int)bs + 1 == RulesB[bbody]) && (bbody != 2 && bbody != 3))
                    {
                        Line += "[SecRulr]";
                    }
                    if ((int)bs + 1 == Exalted[bbody])
                    {
                        Line += "[Ex]";
                    }

                    if ((int)bs + 1 == Detriment[bbody])
                    {
                        Line += "[Det]";
                    }

                    if ((int)bs + 1 == Fall[bbody])
                    {
                        Line += "[Fall]";
                    }
                }
                if (HsType > 0)
                {
                    for (int j = 0; j < 12; j++)
                    {
                        double bval = HouseLines[j];
                        double eval;
                        if (j == 11)
                        {
                            eval = HouseLines[0];
                        }
                        else
                        {
                            eval = HouseLines[j + 1];
                        }
                        double planval = HMS2DEC(BC[i].L);
                        // When a house span crosses 0 degrees, the cusps and the planet are
                        // shifted by 180 degrees, as explained in MkChtStr, so the plain range
                        // test works.
                        if (eval < bval)
                        {
                            bval = RangeX(bval + 180, 0.0, 360.0, 360.0);
                            eval = RangeX(eval + 180, 0.0, 360.0, 360.0);
                            planval = RangeX(planval + 180, 0.0, 360.0, 360.0);
                        }
                        if (planval >= bval && planval < eval)
                        {
                            myhs = j + 1;
                        }
                        // Body 10 is forced into house 1 except for house types 3, 5, 6, 12 and
                        // 13, overriding any span match.
                        if (((bbody == 10) && (HsType != 3 && HsType != 5 && HsType != 6 && HsType != 12 && HsType != 13)))
                        {
                            myhs = 1;
                        }
                    }
                    bhouse[myhs, bbody] = 1;
                    Line += "/Hs" + myhs;
                }

                Line += "\n";
            }
            Line += "\n";
            Line += "Sign Emphasis:\n";
            // The emphasis block maps element, quality and polarity codes to letters in the same
            // way as MkChtStr.
            Line += "  F: " + Sign[4].ToString() + "\n";
            Line += "  E: " + Sign[3].ToString() +
                   "  C: " + Qual[3].ToString() + "\n";
            Line += "  A: " + Sign[2].ToString() +
                   "  F: " + Qual[2].ToString() +
                   "  +: " + Pole[2].ToString() + "\n";
            Line += "  W: " + Sign[1].ToString() +
                   "  M: " + Qual[1].ToString() +
                   "  -: " + Pole[1].ToString() + "\n\n";
            return Line;
        }

    }
}
