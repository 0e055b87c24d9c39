/*
 * Holds one parsed activity line from the importer, with defaults for any field that the line
 * omits.
 */
using System;

namespace VelviBex
{
    /// <summary>
    /// This class has the data in PxActivity File 
    /// </summary>
    public class ActivityRecord
    {
        #region Member Variable Settings
        public string Regarding;
        public string Description;
        public string Notes;
        public string Location;
        public string ActivityTypeName;
        public int LeadMinutes;
        public string PriorityName;
        public System.DateTime StartTime;
        public System.DateTime EndTime;
        public int SortOrder;
        public int TypeId;
        public bool IsTimeless;
        public bool IsAlarmed;
        #endregion
        //constructor
        public ActivityRecord() 
        {
            Regarding = "";
            Description = "";
            Notes = "";
            Location = "";
            // These defaults reach Act unchanged when a line lacks the key. StartTime and EndTime
            // keep DateTime's default, and the importer relies on its 00:00:00 time for 'NaN'
            // times.
            ActivityTypeName = "CUSTOM2";
            LeadMinutes = 5; // Default value
            PriorityName = "Medium";
            SortOrder = 0;
            TypeId = 0;
            IsTimeless = false;
            IsAlarmed = true;
        }
    }
}
