namespace CALLANIX
{
    /// <summary>
    /// Values the ATTS form's handlers share. "Select Voice" means no voice has been chosen yet.
    /// </summary>
    public static class Globals
    {
        public static string AzureKey;
        public static string SelectedVoice = "Select Voice";
        public static int SeletedRow;
    }
}
