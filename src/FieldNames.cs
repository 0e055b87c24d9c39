namespace VelviBex
{
    /// <summary>
    /// Names of the fields the plug-in writes by name.
    /// </summary>
    public static class FieldNames
    {
        public const string MultilineAutomationID = "Multiline";
        public const string DivisionAutomationID = "Department";
        public const string JobTitleAutomationID = "Title";
    }
}
