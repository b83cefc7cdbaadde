namespace Astro
{
    // Holds degrees, minutes, seconds.
    public struct HMS 
    {
        public int Hr, Min;
        public double Sec;
    }

    public struct HMSPr {
        public HMS L, B;
        public int retro;
    }
    
    public struct Posn {
        public double Y, B, Xtra;
    }

    // Holds major chart data
    public struct TInfo 
    {
        public string Name;
        public int MF;
        /// <summary>
        /// Date stores the year in Hr, the month in Min and the day in Sec, as Interpret3 reads it
        /// back.
        /// </summary>
        public HMS Date;
        public int DST;
        public HMS Time;
        public TLocData Place;
    }

    public struct TLocData 
    {
        public string City, State, Country;
        public double Lat, Lng;
        public int TZ;
    }
}
