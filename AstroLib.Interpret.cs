/*
 * Builds a plain-text natal chart report from a TInfo, a list of planet keys, a list of aspect
 * keys and a house-system number. Both methods follow the same path. LoadBC and LoadAspct fill the
 * position, aspect and difference arrays, and SetHouseLines gives the twelve cusps. The report
 * then gets header lines (birth data, location, sunrise and sunset, Moon phase, year counts,
 * Chinese year, eclipse flags), a block per planet (sign, dignity tags, house, keywords, aspects)
 * and summary tallies by sign and house. DInterpret also opens the read-only SQLite file Astro.db
 * and adds text rows from its tables. A position in olist indexes PPos, Aspct and Dif, while the
 * key stored there indexes the name and keyword tables.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using static System.Environment;
using System.Security.Cryptography;
using System.Text;

namespace Astro
{
  public partial class AstroLib
  {
/// <summary>
/// Creates list to be exported into PDF
/// </summary>
/// <param name="info">The Personal Information</param>
/// <param name="olist">List of Planet keys</param>
/// <param name="alist">List of Aspect keys</param>
/// <param name="HsType">The Houses type</param>
/// <returns>String of the chart to be exported</returns>
    public string Interpret(TInfo info, List<int> olist, List<int> alist, int HsType)
    {
      TInfo thisInfo = info;
      HMSPr[] PPos = new HMSPr[20];
      // PPos, Aspct and Dif are indexed by position in olist, so olist can hold at most 20
      // entries. LoadAspct is passed the PPos that LoadBC has just filled, so the two calls must
      // stay in this order.
      double[,] Aspct = new double[20, 20],
        Dif = new double[20, 20];
      // Load the personal information
      LoadBC(thisInfo, olist, PPos);
      // Load the planets aspects
      LoadAspct(PPos, olist, alist, Aspct, Dif);

      // The house cusps are read below as House[0] to House[11] in degrees. The list is fetched
      // even for HsType 0, but it is only read when HsType > 0.
      List<double> House = SetHouseLines(thisInfo, HsType);

      // PDF Datasheet
      string pdfsheet = "Natal Chart for:\n\n";
      pdfsheet += "Name: " + thisInfo.Name + "     Sex: ";
      // MF is 0 for M and 1 for F, and any other value prints O.
      if (thisInfo.MF == 0)
        pdfsheet += "M\n";
      else if (thisInfo.MF == 1)
        pdfsheet += "F\n";
      else
        pdfsheet += "O\n";
      HMS Time = thisInfo.Time;
      double JD = JulDate(thisInfo.Date, Time, thisInfo.Place.TZ, thisInfo.DST);
      // The day of week is taken from JD shifted by (TZ + DST minus the clock time in decimal
      // hours) / 24 days. For example, TZ -5, DST 1 and a time of 14.5 h shift JD by -18.5 / 24 ≈
      // -0.771 days.
      pdfsheet += this.WkDay[DayOfWk(JD + (thisInfo.Place.TZ + thisInfo.DST - HMS2DEC(Time)) / 24)];
      // The date is packed into an HMS with Hr as the year, Min as the month from 1 to 12 and Sec
      // as the day. MnthName is zero-based, so the month is reduced by one.
      pdfsheet += ", " + thisInfo.Date.Sec.ToString() + " " + this.MnthName[thisInfo.Date.Min - 1] + " " + thisInfo.Date.Hr.ToString() + "    ";
      // "#0" prints the hour with no padding and "##00" pads minutes and seconds to two digits, so
      // 9 h 5 m 7 s prints as 9:05:07.
      pdfsheet += thisInfo.Time.Hr.ToString("#0") + ":" + thisInfo.Time.Min.ToString("##00") + ":" + thisInfo.Time.Sec.ToString("##00");
      pdfsheet += " hrs\n";
      // CalcDST is given only the year. Its Hr field is printed as the April start day and its Min
      // field as the October end day.
      HMS DST = CalcDST(thisInfo.Date.Hr);
      pdfsheet += "DST= " + thisInfo.DST + "   Begins: " + DST.Hr + " April and Ends: " + DST.Min + " October\n";
      pdfsheet += "JD: " + JD.ToString() + " ";
      pdfsheet += "LST: ";
      // LT2LST returns a decimal value that DEC2HMS splits into hours, minutes and seconds for
      // display.
      HMS LST = DEC2HMS(LT2LST(thisInfo));
      string txt = LST.Hr.ToString("#0") + ":" + LST.Min.ToString("##00") + ":" + LST.Sec.ToString("##00");
      pdfsheet += txt + "\n";
      pdfsheet += "Location: " + thisInfo.Place.City + ", " + thisInfo.Place.State + ", " + thisInfo.Place.Country + "\n";
      int ns = 1;
      HMS Coord;
      // The sign is stripped before conversion so that only the magnitude is formatted, and ns
      // carries the hemisphere. For example, a latitude of -33.5 prints as 33:30:00S.
      if (thisInfo.Place.Lat < 0)
      {
        Coord = DEC2HMS(-thisInfo.Place.Lat);
        ns = -1;
      }
      else
        Coord = DEC2HMS(thisInfo.Place.Lat);
      txt = Coord.Hr.ToString("#0") + ":" + Coord.Min.ToString("##00") + ":" + Coord.Sec.ToString("##00");
      pdfsheet += "Lat: " + txt;
      if (ns == 1)
        pdfsheet += "N";
      else
        pdfsheet += "S";
      int ew = 1;
      // Negative longitudes print as W with the magnitude, and zero or positive ones print as E.
      if (thisInfo.Place.Lng < 0)
      {
        Coord = DEC2HMS(-thisInfo.Place.Lng);
        ew = -1;
      }
      else
        Coord = DEC2HMS(thisInfo.Place.Lng);
      txt = Coord.Hr.ToString("#0") + ":" + Coord.Min.ToString("##00") + ":" + Coord.Sec.ToString("##00");
      pdfsheet += "   Lng: " + txt;
      if (ew == 1)
        pdfsheet += "E";
      else
        pdfsheet += "W";
      pdfsheet += "   TZ: " + thisInfo.Place.TZ.ToString() + "\n";
      HMSPr SunUp = SunriseSunset(thisInfo);
      txt = SunUp.L.Hr.ToString("#0") + ":" + SunUp.L.Min.ToString("##00") + ":" + SunUp.L.Sec.ToString("##00");
      pdfsheet += "Sunrise: " + txt;
      txt = SunUp.B.Hr.ToString("#0") + ":" + SunUp.B.Min.ToString("##00") + ":" + SunUp.B.Sec.ToString("##00");
      pdfsheet += "  Sunset: " + txt + "  ";
      // Todate is a date of 1 January in the birth year, with Hr as the year, Min = 1 and Sec = 1.
      // It is used for the year-length sums below.
      HMS Todate = new HMS { Hr = thisInfo.Date.Hr, Min = 1, Sec = 1 };
      // The phase is scaled by 10000 and rounded, then divided by 100, which leaves two decimals.
      // For example, 0.45673 becomes 4567, which prints as 45.67%.
      double lun = Math.Floor(MoonPhase(PlanPos(JD, 0), MoonPos(JD)) * 10000 + 0.5);
      pdfsheet += "Moon Phase: " + (lun / 100).ToString() + "%\n";
      // tday, yday and nyr all use Time0 with zero zone and DST offsets, so their differences are
      // whole-day counts. For example, 1 March 2000 gives 60 days since New Year and 306 till the
      // next, with a year length of 366.
      double tday = JulDate(thisInfo.Date, this.Time0, 0, 0);
      double yday = JulDate(Todate, this.Time0, 0, 0);
      // Moving Todate to 1 January of the next year gives the year length as nyr - yday. A length
      // of 366 days marks a leap year.
      Todate.Hr++;
      double nyr = JulDate(Todate, this.Time0, 0, 0);
      pdfsheet += "Days since New Year: " + ((int)(tday - yday)).ToString() + "   Till New Years: " + ((int)(nyr - tday)).ToString();
      if ((int)(nyr - yday) == 366)
        pdfsheet += "   (Leap Year)";
      pdfsheet += "\n";
      // Todate is set back to 1 January of the birth year because the Chinese year date below is
      // counted from it.
      Todate.Hr--;
      // AnimalYear gives Hr as the index into Animal and Min as a day count from 1 January of the
      // birth year, which marks the Chinese year boundary.
      HMS AYr = AnimalYear(thisInfo.Date);
      pdfsheet += "Chinese Year of the " + this.Animal[AYr.Hr];
      // The day count AYr.Min is added to 1 January of the birth year, and JD2Date turns the
      // result back into the day and month that are printed.
      tday = JulDate(Todate, this.Time0, thisInfo.Place.TZ, thisInfo.DST) + AYr.Min;
      HMSPr ymd = JD2Date(tday);
      // If the birth date falls before that boundary, the boundary is where the current animal
      // year ends. Otherwise it is where that year began.
      if (JulDate(thisInfo.Date, this.Time0, thisInfo.Place.TZ, thisInfo.DST) < tday)
        pdfsheet += " ends ";
      else
        pdfsheet += " began ";
      // The date from JD2Date keeps the day in Sec and the month from 1 to 12 in Min, which again
      // indexes the zero-based MnthName.
      pdfsheet += ymd.L.Sec.ToString("#0") + " " + this.MnthName[ymd.L.Min - 1] + "\n\n";
      double tday2 = JulDate(thisInfo.Date, thisInfo.Time, thisInfo.Place.TZ, thisInfo.DST);
      // tday2 is built from the same inputs as JD. PlanPos with index 0 is used as the Sun's
      // position here and in the Moon phase above.
      HMSPr sun = Posn2HMSPr(PlanPos(tday2, 0));
      HMSPr moon = Posn2HMSPr(MoonPos(tday2));
      // Calculate the node
      double node = RangeX(N[1] - 0.0529539 * (tday2 - JDEpoch), 0, 360, 360) - 0.16 * Math.Sin(PlanPos(tday2, 0).Xtra * D2R);
      // A lunar eclipse is flagged when the Moon is within 5° of opposition (175° to 185° apart)
      // and within 12.25° of either node. NodeDist measures that across 0°/360°.
      if (Math.Abs(HMS2DEC(moon.L) - HMS2DEC(sun.L)) > 175 &&
          Math.Abs(HMS2DEC(moon.L) - HMS2DEC(sun.L)) < 185 &&
          NodeDist(HMS2DEC(moon.L), node) < 12.25)
        pdfsheet += "Lunar Eclipse\n\n";
      // A solar eclipse is flagged when the Moon is within 5° of conjunction. The > 355 test
      // covers pairs that straddle 0°, and both bodies must also lie within 18.5° of a node.
      if (Math.Abs(HMS2DEC(moon.L) - HMS2DEC(sun.L)) > 355 ||
          Math.Abs(HMS2DEC(moon.L) - HMS2DEC(sun.L)) < 5)
        if (NodeDist(HMS2DEC(moon.L), node) < 18.5 &&
            NodeDist(HMS2DEC(sun.L), node) < 18.5)
          pdfsheet += "Solar Eclipse\n\n";

      // The house-system name is printed even when HsType is 0 and no houses are placed.
      pdfsheet += HType[HsType] + " Houses\n";

      // Second Portion of chart data
      double[,] PHsPs = new double[20, 20],
       PHsPs2 = new double[20, 20];
      // Element, Quality and Polarity hold values from 1 upward, so these tallies are indexed from
      // 1. Index 0 is not read by the summary below.
      int[] Elmnt = new int[5],
        Qual = new int[5],
        Polar = new int[5];
      for (int ele = 1; ele < 5; ele++)
      {
        Elmnt[ele] = 0;
        Qual[ele] = 0;
        Polar[ele] = 0;
      }
      int i, j;
      // PHsPs flags planet key j as lying in sign i, and PHsPs2 flags planet key j as lying in
      // house i (1 to 12). Both feed the "Planets in the Signs" and "Planets in the Houses" lists.
      for (i = 0; i < 20; i++)
        for (j = 0; j < 20; j++)
        {
          PHsPs[i, j] = 0;
          PHsPs2[i, j] = 0;
        }

      // convert planet to decimal then find out what section or section cross
        HMS Zpos;
        // Ruler is shared across planets and across two uses. First it holds the primary-ruler key
        // for the dignity tests, then the house number for the house placement. If no cusp range
        // matches a planet, it keeps whatever value it held before.
        int Ruler = 0, RuleHse = 0;
        for (int l = 0; l < olist.Count; l++)
      {
        int key = olist[l];
        double Zdec = HMS2DEC(PPos[l].L);
        // The sign index is the whole number of 30° steps, so positions in [0, 360) give 0 to 11.
        // For example, 75.5° gives i = 2.
        i = (int)Math.Floor(Zdec / 30);
        PHsPs[i, key] = 1;
        Elmnt[this.Element[i]]++;
        Qual[this.Quality[i]]++;
        Polar[this.Polarity[i]]++;
        // This is the offset within the sign. For example, 75.5° gives 15.5°, which prints as
        // 15:30:00.
        Zpos = DEC2HMS((Zdec / 30 - Math.Floor(Zdec / 30)) * 30);    // Dec2HSM(Z)
        pdfsheet += this.PName[key] + ": ";
        if (PPos[l].retro == 1)
          pdfsheet += "[Retrograde] ";
        // Planets Rulers, Exaltation, Detriment & Fall
        if (key < 10)
        {
            // PrimRuler holds one-based planet keys, hence the -1 before searching olist. RuleID
            // is the ruler's position in this chart, or -1 when the ruler is not listed.
            Ruler = this.PrimRuler[i];    // Primary Ruler
          int RuleID = olist.IndexOf(Ruler - 1);  // Who rules this Planet
          if (RuleID > -1)                  // Only when exists in this chart
          {
              // RuleHse is the ruler's one-based sign number (1 to 12) from its longitude, not a
              // house. For example, a ruler at 200° gives 7.
              RuleHse = (int)(HMS2DEC(PPos[RuleID].L) / 30 + 1);
            // The else binds to the inner if. A ruler in one of this planet's ruled signs gives
            // Mutual Reception when the planet sits in a different sign, and Primary Ruler when
            // the signs match. For keys 2 and 3, RulesB counts as a ruled sign here rather than in
            // the Secondary Ruler test.
            if (RuleHse == this.RulesA[key] || (RuleHse == this.RulesB[key] && (key == 2 || key == 3)))
              if (i + 1 != RuleHse)
                pdfsheet += "[Mutual Reception-" + this.PName[Ruler - 1] + "] ";
              else
                pdfsheet += "[Primary Ruler] ";
          }
          // Secondary Ruler
          if ((i + 1) == this.RulesB[key] && key != 2 && key != 3)
            pdfsheet += "[Secondary Ruler] ";
          // Exalt
          if ((i + 1) == this.Exalted[key])
            pdfsheet += "[in Exaltation] ";
          // Detriment
          if ((i + 1) == this.Detriment[key])
            pdfsheet += "[in Detriment] ";
          // Fall
          if ((i + 1) == this.Fall[key])
            pdfsheet += "[in Fall] ";
        }
        txt = Zpos.Hr.ToString("#0") + ":" + Zpos.Min.ToString("##00") + ":" + Zpos.Sec.ToString("##00");
        pdfsheet += this.SName[i] + " ";
        pdfsheet += txt;
        // Each of the 12 houses spans from its cusp up to the next cusp, and the last house wraps
        // back to House[0]. The loop does not stop at a match, so a later match would overwrite
        // Ruler.
        if (HsType > 0)
        {
          for (int Hpos = 0; Hpos < 12; Hpos++)
          {
            double House1 = House[Hpos],                        // HMSPr.L in Decimal
              House2;                                           // Next HMSPr.L in Decimal
            if (Hpos == 11)                                     // (12 - 1) or last house
              House2 = House[0];                                // next in list loop
            else
              House2 = House[Hpos + 1];                         // next item in list
            double Xpos = HMS2DEC(PPos[l].L);                   // planet's position
            // When a house crosses 0° (its end cusp is lower than its start cusp), the code adds
            // 180° to both cusps and to the planet so the range becomes continuous. For example
            // cusps 320 and 20 become 140 and 200, and a planet at 5 becomes 185 and falls inside.
            if (House2 < House1)
            {                                                   // Traverse 360° start line
              House1 = RangeX(House1 + 180, 0, 360, 360);       // move all over 180°
              House2 = RangeX(House2 + 180, 0, 360, 360);
              Xpos = RangeX(Xpos + 180, 0, 360, 360);
            }
            // The range is half-open, so a planet exactly on a cusp belongs to the house that
            // starts there.
            if (Xpos >= House1 && Xpos < House2)
              Ruler = Hpos + 1;
            // For key 10, every house system except 3, 5, 6, 12 and 13 forces the house to 1. The
            // test runs on each pass, so it overrides any cusp match.
            if (key == 10 && HsType != 3 && HsType != 5 && HsType != 6 && HsType != 12 && HsType != 13)
              Ruler = 1;
          }
          // Ruler here is the one-based house number, which is the row that the house listing
          // reads from 1 to 12.
          PHsPs2[Ruler, key] = 1;
          pdfsheet += " / " + Ruler.ToString();
          // This gives the English ordinal suffix: 1st, 2nd, 3rd, then th for 4 to 12. A value
          // outside 1 to 12 gets no suffix.
          switch (Ruler)
          {
            case 1: pdfsheet += "st"; break;
            case 2: pdfsheet += "nd"; break;
            case 3: pdfsheet += "rd"; break;
            case 4: pdfsheet += "th"; break;
            case 5: pdfsheet += "th"; break;
            case 6: pdfsheet += "th"; break;
            case 7: pdfsheet += "th"; break;
            case 8: pdfsheet += "th"; break;
            case 9: pdfsheet += "th"; break;
            case 10: pdfsheet += "th"; break;
            case 11: pdfsheet += "th"; break;
            case 12: pdfsheet += "th"; break;
          }
          pdfsheet += " House";
        }
        pdfsheet += " {" + this.PKeywd[key] + "}";                       // Planet Keyword
        pdfsheet += " ";
        pdfsheet += this.SKeywd[i] + " ";                                // Sign Keyword
        if (HsType > 0)
        {
          // HouseText is zero-based, so house n uses entry n - 1.
          pdfsheet += this.HouseText[Ruler - 1];
        }
        pdfsheet += "\n";
        // Aspects are listed by list position. Aspct[l, j] is a one-based code into AspectTxt,
        // with 0 meaning no aspect. The key of the other planet is only used for its name.
        for (j = 0; j < olist.Count; j++)
        {                                                                  // all other planets
          int key2 = olist[j];
          if (l != j)
          {
            double asp = Aspct[l, j];
            if (asp > 0)
            {
              pdfsheet += "    " + this.AspectTxt[(int)asp - 1] + " " + this.PName[key2];
              if (PPos[j].retro == 1)
                pdfsheet += "[Rx]";
              // Dif[l, j] is shown in the same H:MM:SS form as the sign offset.
              Zpos = DEC2HMS(Dif[l, j]);
              pdfsheet += " (" + Zpos.Hr.ToString("#0") + ":" + Zpos.Min.ToString("##00") + ":" + Zpos.Sec.ToString("##00") + ") ";
              pdfsheet += "\n";
            }
          }
        }
        pdfsheet += "\n";
      }

      // The rows print Elmnt from index 4 down to 1, Qual from 3 down to 1 and Polar for indexes 2
      // and 1, each beside its one-letter label.
      pdfsheet += "Sign Emphasis:\n";
      pdfsheet += "  F: " + Elmnt[4].ToString() + "\n";
      pdfsheet += "  E: " + Elmnt[3].ToString() + "  C: " + Qual[3].ToString() + "\n";
      pdfsheet += "  A: " + Elmnt[2].ToString() + "  F: " + Qual[2].ToString() + "  +: " + Polar[2].ToString() + "\n";
      pdfsheet += "  W: " + Elmnt[1].ToString() + "  M: " + Qual[1].ToString() + "  -: " + Polar[1].ToString() + "\n\n";
      pdfsheet += "Planets in the Signs:\n";

      // Display other information
      for (i = 0; i < 12; i++)
      {
        // Polarity, Quality and Element are one-based, so each text table is read at value - 1.
        pdfsheet += "    " + this.SName[i] + "{" + this.SKeywd[i] + "}(" + this.PolText[this.Polarity[i] - 1] + this.QualText[this.Quality[i] - 1] + this.ElmntText[this.Element[i] - 1] + "): ";
        // Planets are listed in key order from 0 to 19, not in the order of olist.
        for (j = 0; j < 20; j++)
          if (PHsPs[i, j] == 1)
            pdfsheet += this.PName[j] + " ";
        pdfsheet += "\n";
      }
      pdfsheet += "\n";
      if (HsType > 0)
      {
        pdfsheet += "Planets in the Houses: " + HType[HsType] + " House\n";
        for (i = 1; i < 13; i++)
        {
          double temp = House[i - 1];
          // Each cusp is split into a sign index and degrees within that sign. For example, a cusp
          // at 245.25° shows as the first three letters of SName[8] and 5:15:00. Sign names must
          // have at least three characters.
          HMS hz = DEC2HMS(temp - Math.Floor(temp / 30) * 30);
          pdfsheet += "    House " + i.ToString() + " [" + SName[(int)Math.Floor(temp / 30)].Substring(0, 3) + " ";
          txt = hz.Hr.ToString("#0") + ":" + hz.Min.ToString("##00") + ":" + hz.Sec.ToString("##00");
          pdfsheet += txt + "](" + HouseText[i - 1] + "): ";
          for (j = 0; j < 20; j++)
            if (PHsPs2[i, j] == 1)
              pdfsheet += this.PName[j] + " ";
          pdfsheet += "\n";
        }
      }
      // The report is one string with lines separated by \n, and all of its lines are built above.
      return pdfsheet;
    }

/// <summary>
/// Creates list to be exported into PDF
/// </summary>
/// <param name="info">The Personal Information</param>
/// <param name="olist">List of Planet keys</param>
/// <param name="alist">List of Aspect keys</param>
/// <param name="HsType">The Houses type</param>
/// <returns>String of the chart to be exported</returns>
    public string DInterpret(TInfo info, List<int> olist, List<int> alist, int HsType)
    {
      // The database is opened by relative path. FailIfMissing makes Open throw when Astro.db is
      // absent, and Read Only blocks writes.
      SQLiteConnection m_dbConn = new SQLiteConnection(string.Format("Data Source={0};Version=3;FailIfMissing=True;Read Only=True;", "Astro.db"), true);
      m_dbConn.Open();
      TInfo thisInfo = info;
      HMSPr[] PPos = new HMSPr[20];
      double[,] Aspct = new double[20, 20],
        Dif = new double[20, 20];
      // Load the personal information
      LoadBC(thisInfo, olist, PPos);
      // Load the planets aspects
      LoadAspct(PPos, olist, alist, Aspct, Dif);

      List<double> House = SetHouseLines(thisInfo, HsType);

      // PDF Datasheet
      string pdfsheet = "Natal Chart for:\n\n";
      pdfsheet += "Name: " + thisInfo.Name + "     Sex: ";
      if (thisInfo.MF == 0)
        pdfsheet += "M\n";
      else if (thisInfo.MF == 1)
        pdfsheet += "F\n";
      else
        pdfsheet += "O\n";
      HMS Time = thisInfo.Time;
      double JD = JulDate(thisInfo.Date, Time, thisInfo.Place.TZ, thisInfo.DST);
      pdfsheet += this.WkDay[DayOfWk(JD + (thisInfo.Place.TZ + thisInfo.DST - HMS2DEC(Time)) / 24)];
      pdfsheet += ", " + thisInfo.Date.Sec.ToString() + " " + this.MnthName[thisInfo.Date.Min - 1] + " " + thisInfo.Date.Hr.ToString() + "    ";
      pdfsheet += thisInfo.Time.Hr.ToString("#0") + ":" + thisInfo.Time.Min.ToString("##00") + ":" + thisInfo.Time.Sec.ToString("##00");
      pdfsheet += " hrs\n";
      HMS DST = CalcDST(thisInfo.Date.Hr);
      pdfsheet += "DST= " + thisInfo.DST + " ";
      pdfsheet += "   Begins: " + DST.Hr.ToString("#0") + " April and Ends: " + DST.Min.ToString("#0") + " October\n";
      pdfsheet += "JD: " + JD.ToString() + " ";
      pdfsheet += "LST: ";
      HMS LST = DEC2HMS(LT2LST(thisInfo));
      string txt = LST.Hr.ToString("#0") + ":" + LST.Min.ToString("##00") + ":" + LST.Sec.ToString("##00");
      pdfsheet += txt + "\n";
      pdfsheet += "Location: " + thisInfo.Place.City + ", " + thisInfo.Place.State + ", " + thisInfo.Place.Country + "\n";
      int ns = 1;
      HMS Coord;
      if (thisInfo.Place.Lat < 0)
      {
        Coord = DEC2HMS(-thisInfo.Place.Lat);
        ns = -1;
      }
      else
        Coord = DEC2HMS(thisInfo.Place.Lat);
      txt = Coord.Hr.ToString("#0") + ":" + Coord.Min.ToString("##00") + ":" + Coord.Sec.ToString("##00");
      pdfsheet += "Lat: " + txt;
      if (ns == 1)
        pdfsheet += "N";
      else
        pdfsheet += "S";
      int ew = 1;
      if (thisInfo.Place.Lng < 0)
      {
        Coord = DEC2HMS(-thisInfo.Place.Lng);
        ew = -1;
      }
      else
        Coord = DEC2HMS(thisInfo.Place.Lng);
      txt = Coord.Hr.ToString("#0") + ":" + Coord.Min.ToString("##00") + ":" + Coord.Sec.ToString("##00");
      pdfsheet += "   Lng: " + txt;
      if (ew == 1)
        pdfsheet += "E";
      else
        pdfsheet += "W";
      pdfsheet += "   TZ: " + thisInfo.Place.TZ.ToString() + "\n";
      HMSPr SunUp = SunriseSunset(thisInfo);
      txt = SunUp.L.Hr.ToString("#0") + ":" + SunUp.L.Min.ToString("##00") + ":" + SunUp.L.Sec.ToString("##00");
      pdfsheet += "Sunrise: " + txt;
      txt = SunUp.B.Hr.ToString("#0") + ":" + SunUp.B.Min.ToString("##00") + ":" + SunUp.B.Sec.ToString("##00");
      pdfsheet += "  Sunset: " + txt + "  ";
      double lun = Math.Floor(MoonPhase(PlanPos(JD, 0), MoonPos(JD)) * 10000 + 0.5);
      pdfsheet += "Moon Phase: " + (lun / 100).ToString() + "%\n";
      double tday = JulDate(thisInfo.Date, this.Time0, 0, 0);
      // Todate, yday and nyr are used as in Interpret: 1 January of the birth year and of the next
      // year give the day counts and the leap-year test.
      HMS Todate = new HMS { Hr = thisInfo.Date.Hr, Min = 1, Sec = 1 };
      double yday = JulDate(Todate, this.Time0, 0, 0);
      Todate.Hr++;
      double nyr = JulDate(Todate, this.Time0, 0, 0);
      pdfsheet += "Days since New Year: " + ((int)(tday - yday)).ToString() + "   Till New Years: " + ((int)(nyr - tday)).ToString();
      if ((int)(nyr - yday) == 366)
        pdfsheet += "   (Leap Year)";
      pdfsheet += "\n\n";
      Todate.Hr--;
      HMS AYr = AnimalYear(thisInfo.Date);
      pdfsheet += "Chinese Year of the " + this.Animal[AYr.Hr];
      tday = JulDate(Todate, this.Time0, thisInfo.Place.TZ, thisInfo.DST) + AYr.Min;
      HMSPr ymd = JD2Date(tday);
      if (JulDate(thisInfo.Date, this.Time0, thisInfo.Place.TZ, thisInfo.DST) < tday)
        pdfsheet += " ends ";
      else
        pdfsheet += " began ";
      pdfsheet += ymd.L.Sec.ToString("#0") + " " + this.MnthName[ymd.L.Min - 1] + "\n";
      // The Chinese table has one column per animal name. Column and table names cannot be SQL
      // parameters, so they are joined into the text from the Animal table.
      SQLiteCommand m_sqlCmd = m_dbConn.CreateCommand();
      m_sqlCmd.CommandText = "SELECT " + this.Animal[AYr.Hr] + " FROM Chinese";
      SQLiteDataReader sqlReader = m_sqlCmd.ExecuteReader();
      // The result of Read is not checked, so the table must have at least one row for
      // GetString(0) to return the text.
      sqlReader.Read();
      pdfsheet += sqlReader.GetString(0) + "\n\n";
      sqlReader.Close();
      m_sqlCmd.Dispose();

      double tday2 = JulDate(thisInfo.Date, thisInfo.Time, thisInfo.Place.TZ, thisInfo.DST);
      HMSPr sun = Posn2HMSPr(PlanPos(tday2, 0));
      HMSPr moon = Posn2HMSPr(MoonPos(tday2));

      // Calculate the node
      double node = RangeX(N[1] - 0.0529539 * (tday2 - JDEpoch), 0, 360, 360) - 0.16 * Math.Sin(PlanPos(tday2, 0).Xtra * D2R);
      // These are the same Moon-Sun separation and node-distance tests as in Interpret, giving the
      // Lunar Eclipse and Solar Eclipse lines.
      if (Math.Abs(HMS2DEC(moon.L) - HMS2DEC(sun.L)) > 175 &&
          Math.Abs(HMS2DEC(moon.L) - HMS2DEC(sun.L)) < 185 &&
          NodeDist(HMS2DEC(moon.L), node) < 12.25)
        pdfsheet += "Lunar Eclipse\n\n";
      if (Math.Abs(HMS2DEC(moon.L) - HMS2DEC(sun.L)) > 355 ||
          Math.Abs(HMS2DEC(moon.L) - HMS2DEC(sun.L)) < 5)
        if (NodeDist(HMS2DEC(moon.L), node) < 18.5 &&
            NodeDist(HMS2DEC(sun.L), node) < 18.5)
          pdfsheet += "Solar Eclipse\n\n";

      pdfsheet += HType[HsType] + " Houses\n";

      // Second Portion of chart data
      double[,] PHsPs = new double[20, 20],
       PHsPs2 = new double[20, 20];
      int[] Elmnt = new int[5],
      Qual = new int[5],
      Polar = new int[5];
      for (int ele = 1; ele < 5; ele++)
      {
        Elmnt[ele] = 0;
        Qual[ele] = 0;
        Polar[ele] = 0;
      }
      int i, j;
      for (i = 0; i < 20; i++)
        for (j = 0; j < 20; j++)
        {
          PHsPs[i, j] = 0;
          PHsPs2[i, j] = 0;
        }

      // convert planet to decimal then find out what section or section cross
      HMS Zpos;
      // As in Interpret, Ruler is reused as the primary-ruler key and then as the house number,
      // and that house number also picks the House table column below.
      int Ruler = 0, RuleHse = 0;
      // Each planet
      for (int l = 0; l < olist.Count; l++)
      {
        int key = olist[l];
        double Zdec = HMS2DEC(PPos[l].L);
        i = (int)Math.Floor(Zdec / 30);
        PHsPs[i, key] = 1;
        Elmnt[this.Element[i]]++;
        Qual[this.Quality[i]]++;
        Polar[this.Polarity[i]]++;
        Zpos = DEC2HMS((Zdec / 30 - Math.Floor(Zdec / 30)) * 30);                   // Dec2HSM(Z)
        pdfsheet += this.PName[key] + ": ";
        if (PPos[l].retro == 1)
          pdfsheet += "[Retrograde] ";
        // Planets Rulers, Exaltation, Detriment & Fall
        if (key < 10)
        {
          Ruler = this.PrimRuler[i];                                        // Primary Ruler
          int RuleID = olist.IndexOf(Ruler - 1);                          // Who rules this Planet
          if (RuleID > -1)                                                  // Only when exists in this chart
          {
            RuleHse = (int)(HMS2DEC(PPos[RuleID].L) / 30 + 1);
            if (RuleHse == this.RulesA[key] || (RuleHse == this.RulesB[key] && (key == 2 || key == 3)))
              if (i + 1 != RuleHse)
                pdfsheet += "[Mutual Reception-" + this.PName[Ruler - 1] + "] ";
              else
                pdfsheet += "[Primary Ruler] ";
          }
          // Secondary Ruler
          if ((i + 1) == this.RulesB[key] && key != 2 && key != 3)
            pdfsheet += "[Secondary Ruler] ";
          // Exalt
          if ((i + 1) == this.Exalted[key])
            pdfsheet += "[in Exaltation] ";
          // Detriment
          if ((i + 1) == this.Detriment[key])
            pdfsheet += "[in Detriment] ";
          // Fall
          if ((i + 1) == this.Fall[key])
            pdfsheet += "[in Fall] ";
        }
        txt = Zpos.Hr.ToString("#0") + ":" + Zpos.Min.ToString("##00") + ":" + Zpos.Sec.ToString("##00");
        pdfsheet += this.SName[i] + " ";
        pdfsheet += txt;
        if (HsType > 0)
        {
          for (int Hpos = 0; Hpos < 12; Hpos++)
          {
            double House1 = House[Hpos],                              // HMSPr.L in Decimal
              House2;                                                 // Next HMSPr.L in Decimal
            if (Hpos == 11)                                           // (12 - 1) or last house
              House2 = House[0];                                      // next in list loop
            else
              House2 = House[Hpos + 1];                               // next item in list
            double Xpos = HMS2DEC(PPos[l].L);                          // planet's position
            if (House2 < House1)
            {                                                         // Traverse 360° start line
              House1 = RangeX(House1 + 180, 0, 360, 360);             // move all over 180°
              House2 = RangeX(House2 + 180, 0, 360, 360);
              Xpos = RangeX(Xpos + 180, 0, 360, 360);
            }
            if (Xpos >= House1 && Xpos < House2)
              Ruler = Hpos + 1;
            if (key == 10 && HsType != 3 && HsType != 5 && HsType != 6 && HsType != 12 && HsType != 13)
              Ruler = 1;
          }
          PHsPs2[Ruler, key] = 1;
          pdfsheet += " / " + Ruler.ToString();
          switch (Ruler)
          {
            case 1: pdfsheet += "st"; break;
            case 2: pdfsheet += "nd"; break;
            case 3: pdfsheet += "rd"; break;
            case 4: pdfsheet += "th"; break;
            case 5: pdfsheet += "th"; break;
            case 6: pdfsheet += "th"; break;
            case 7: pdfsheet += "th"; break;
            case 8: pdfsheet += "th"; break;
            case 9: pdfsheet += "th"; break;
            case 10: pdfsheet += "th"; break;
            case 11: pdfsheet += "th"; break;
            case 12: pdfsheet += "th"; break;
          }
          pdfsheet += " House";
        }
        pdfsheet += " {" + this.PKeywd[key] + "}";                     // Planet Keyword
        pdfsheet += " ";
        pdfsheet += this.SKeywd[i] + " ";                              // Sign Keyword
        if (HsType > 0)
        {
          pdfsheet += this.HouseText[Ruler - 1];
        }
        pdfsheet += "\n";
        // The Sign table holds one row per planet name and one column per sign name. The sign
        // column is joined into the text, while the planet name goes in as the @planet parameter.
        m_sqlCmd = m_dbConn.CreateCommand();
        m_sqlCmd.CommandText = "SELECT " + this.SName[i] + " FROM Sign WHERE Planet = @planet";
        m_sqlCmd.Parameters.AddWithValue("@planet", this.PName[key]);
        sqlReader = m_sqlCmd.ExecuteReader();
        sqlReader.Read();
        pdfsheet += sqlReader.GetString(0);
        sqlReader.Close();
        m_sqlCmd.Dispose();
        // The House table is read at column HName[Ruler - 1] for this planet's row, so this lookup
        // depends on Ruler holding the house number set by the loop above.
        if (HsType > 0)
        {
          pdfsheet += "\n";
          m_sqlCmd = m_dbConn.CreateCommand();
          m_sqlCmd.CommandText = "SELECT " + this.HName[Ruler - 1] + " FROM House WHERE Planet = @planet";
          m_sqlCmd.Parameters.AddWithValue("@planet", this.PName[key]);
          sqlReader = m_sqlCmd.ExecuteReader();
          sqlReader.Read();
          pdfsheet += sqlReader.GetString(0);
          sqlReader.Close();
          m_sqlCmd.Dispose();
        }
        pdfsheet += "\n";

        for (j = 0; j < olist.Count; j++)
        {                                                           // all other planets
          int key2 = olist[j];
          if (l != j)
          {
            double asp = Aspct[l, j];
            if (asp > 0)
            {
              pdfsheet += "    " + this.AspectTxt[(int)asp - 1] + " " + this.PName[key2];
              if (PPos[j].retro == 1)
                pdfsheet += "[Rx]";
              Zpos = DEC2HMS(Dif[l, j]);
              pdfsheet += " (" + Zpos.Hr.ToString("#0") + ":" + Zpos.Min.ToString("##00") + ":" + Zpos.Sec.ToString("##00") + ") ";
              // Each aspect has its own table named by its AspectTxt entry. The row is the other
              // planet and the column is this planet, so each pair is looked up from the current
              // planet's side.
              m_sqlCmd = m_dbConn.CreateCommand();
              m_sqlCmd.CommandText = "SELECT " + this.PName[key] + " FROM " + this.AspectTxt[(int)asp - 1] + " WHERE Planet = @planet";
              m_sqlCmd.Parameters.AddWithValue("@planet", this.PName[key2]);
              sqlReader = m_sqlCmd.ExecuteReader();
              sqlReader.Read();
              pdfsheet += sqlReader.GetString(0);
              sqlReader.Close();
              m_sqlCmd.Dispose();
              pdfsheet += "\n";
            }
          }
        }
        pdfsheet += "\n";
      }
      // The summary tallies and listings from here on match Interpret. The database is only read
      // for the per-planet and Chinese-year text above.
      pdfsheet += "Sign Emphasis:\n";
      pdfsheet += "  F: " + Elmnt[4].ToString() + "\n";
      pdfsheet += "  E: " + Elmnt[3].ToString() + "  C: " + Qual[3].ToString() + "\n";
      pdfsheet += "  A: " + Elmnt[2].ToString() + "  F: " + Qual[2].ToString() + "  +: " + Polar[2].ToString() + "\n";
      pdfsheet += "  W: " + Elmnt[1].ToString() + "  M: " + Qual[1].ToString() + "  -: " + Polar[1].ToString() + "\n\n";
      pdfsheet += "Planets in the Signs:\n";

      for (i = 0; i < 12; i++)
      {
        pdfsheet += "    " + this.SName[i] + "{" + this.SKeywd[i] + "}(" + this.PolText[this.Polarity[i] - 1] + this.QualText[this.Quality[i] - 1] + this.ElmntText[this.Element[i] - 1] + "): ";
        for (j = 0; j < 20; j++)
          if (PHsPs[i, j] == 1)
            pdfsheet += this.PName[j] + " ";
        pdfsheet += "\n";
      }

      pdfsheet += "\n";
      if (HsType > 0)
      {
        pdfsheet += "Planets in the Houses: " + HType[HsType] + " House\n";
        for (i = 1; i < 13; i++)
        {
          double temp = House[i - 1];
          HMS hz = DEC2HMS(temp - Math.Floor(temp / 30) * 30);
          pdfsheet += "    House " + i.ToString() + " [" + SName[(int)Math.Floor(temp / 30)].Substring(0, 3) + " ";
          txt = hz.Hr.ToString("#0") + ":" + hz.Min.ToString("##00") + ":" + hz.Sec.ToString("##00");
          pdfsheet += txt + "](" + HouseText[i - 1] + "): ";
          for (j = 0; j < 20; j++)
            if (PHsPs2[i, j] == 1)
              pdfsheet += this.PName[j] + " ";
          pdfsheet += "\n";
        }
      }
      // Close is reached only if no step before it throws; each reader and command above is
      // closed once its row is read.
      m_dbConn.Close();
      // The returned text is the same as Interpret's, with the database text lines inserted.
      return pdfsheet;
    }
  }
}
