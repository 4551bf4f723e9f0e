/*
 * Carries one master record: Code and Name for most masters, and Rating alone for external
 * ratings.
 */
namespace RBIXMLMasters
{
    public class CommonAttributes
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Rating { get; set; }
    }
}
