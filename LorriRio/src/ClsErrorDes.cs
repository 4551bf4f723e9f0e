/*
 * Defines one error record: row number, column, value, description and a type from the enum F or
 * NF.
 */
namespace LorriRio
{
    public class ClsErrorDes
    {
        public enum errortype
        {
            F,
            NF
        }

        public int RowNo { get; set; }

        public string ErrorColumn { get; set; }

        public string ErrorValue { get; set; }

        public errortype ErrorType { get; set; }

        public string ErrorDesc { get; set; }
    }
}
