using System.Collections.Generic;
using System.Linq;

namespace Astro
{
    public partial class AstroLib
    {
       /// <summary>
       /// Gives 20 characters; character n is '1' when body n is in olist. Values outside 0..19 are
       /// dropped.
       /// </summary>
       public string Olst2Str(List<int> olist)
        {


            string s = "";
            for (int ii=0; ii<20; ii++)
            {
                if (olist.Contains(ii))
                {
                    s += "1";
                }
                else
                {
                    s += "0";
                }
            }
            return s;

        }

    /// <summary>
    /// Gives 15 characters for aspect numbers 1..15; character k holds aspect k+1.
    /// </summary>
    public string Alst2Str(List<int> alist)
        {


            string s = "";
            for (int ii = 1; ii < 16; ii++)
            {
                if (alist.Contains(ii))
                {
                    s += "1";
                }
                else
                {
                    s += "0";
                }
            }
            return s;

        }

    /// <summary>
    /// The input must have at least 20 characters or ElementAt throws; any character other than '1'
    /// counts as off.
    /// </summary>
    public List<int> Ostr2Lst(string ostr)
        {
            List<int> olist = new List<int>();

            for (int ii=0; ii<20; ii++)
            {
                if (ostr.ElementAt(ii) == '1')
                {
                    olist.Add(ii);
                }
            }

            return olist;

        }

    /// <summary>
    /// Reverses Alst2Str: character k maps to aspect k+1. The input needs at least 15 characters.
    /// </summary>
    public List<int> Astr2Lst(string astr)
        {
            List<int> alist = new List<int>();

            for (int ii = 0; ii < 15; ii++)
            {
                if (astr.ElementAt(ii) == '1')
                {
                    alist.Add(ii+1);
                }
            }

            return alist;

        }
    }
}
