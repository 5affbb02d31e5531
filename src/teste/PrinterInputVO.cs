/*
 * Holds one printer supply reading, with its unit, capacity, current level and descriptive text.
 */
using System;

namespace teste
{
    public class PrinterInputVO
    {
        public int MIBId;
        public SupplyUnit Unit;
        public int MaxCapacity;
        public int CurrentLevel;
        public string Name;
        public string Model;
        public string Description;
        /// <summary>
        /// Only a level of exactly zero reports false; any other value, even negative, reports
        /// true.
        /// </summary>
        public Boolean HasPaper { get { return CurrentLevel != 0; }  }
    }
}
