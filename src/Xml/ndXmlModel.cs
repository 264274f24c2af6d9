/*
 * Holds one temperature reading with its time; by Entity Framework convention, nerdDoroDataID is
 * its key.
 */
using System;

namespace ndXml
{
    public class nerdDoroData
    {
        public int nerdDoroDataID { get; set; }
        public float currentTemperature0 { get; set; }

        public System.DateTime currentMeasuredTime { get; set; }
    }
}
