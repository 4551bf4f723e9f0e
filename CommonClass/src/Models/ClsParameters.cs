namespace FormProc.Models
{
    /// <summary>
    /// One parameter of the main window: its key, its value and its staging code (50xx or 60xx).
    /// </summary>
    public class ClsParameters
    {
        public string PropPubStrKey { get; set; }
        public string PropPubStrValue { get; set; }
        public string PropPubStrCode { get; set; }
    }
}
