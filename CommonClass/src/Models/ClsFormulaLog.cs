/*
 * Holds one formula log entry as plain settable properties: rule id, a status flag, error
 * description, type, the formula and the formula with values.
 */
namespace FormProc.Models
{
    /// <summary>
    /// One entry of a FormulaLog document.
    /// </summary>
    public class ClsFormulaLog
    {
        public string PropPubStrRuleID { get; set; }
        public bool PropPubBlnStatus { get; set; }
        public string PropPubStrErrorDesc { get; set; }
        public string PropPubStrType { get; set; }
        public string PropPubStrFormula { get; set; }
        public string PropPubStrFormulaWithValue { get; set; }
    }
}
