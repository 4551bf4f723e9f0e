using System.Configuration;
using System.IO;
using LorriRio;
using Xunit;

namespace LorriRio.Tests
{
    public class ValidateInstanceTests
    {
        // Job 10: the validator stand-in passes a clean instance and rejects an undeclared element,
        // leaving ValidationError.zip in the return's instance folder.
        [Fact]
        public void FunPubValidateInstance_PassesDeclaredFactsAndZipsUndeclared()
        {
            string repo = ConfigurationManager.AppSettings["RepositoryPath"];
            string instancePath = repo + ConfigurationManager.AppSettings["InstancePath"] + "9999\\Instance.xml";
            string folder = Path.GetDirectoryName(instancePath.Replace('\\', '/')) + "/";
            string conf = (repo + ConfigurationManager.AppSettings["XBRLValidatorConf"]).Replace('\\', '/');
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(conf);
            File.Delete(folder + "ValidationError.zip");
            File.WriteAllText(conf + "ValidatorTest.xsd", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://t'><xs:element name='A'/></xs:schema>");
            string instance = "<xbrli:xbrl xmlns:xbrli='http://www.xbrl.org/2003/instance' xmlns:link='http://www.xbrl.org/2003/linkbase' xmlns:xlink='http://www.w3.org/1999/xlink' xmlns:t='http://t'>"
                + "<link:schemaRef xlink:type='simple' xlink:href='ValidatorTest.xsd'/><t:A contextRef='c'>1</t:A>{0}</xbrli:xbrl>";

            File.WriteAllText(folder + "Instance.xml", string.Format(instance, ""));
            ClsValidationReturnStatus clean = new ClsValidateInstanceWithLGV().FunPubValidateInstance(instancePath, "9999", true, true, "ValidatorTest.xsd");
            File.WriteAllText(folder + "Instance.xml", string.Format(instance, "<t:B contextRef='c'>2</t:B>"));
            ClsValidationReturnStatus bad = new ClsValidateInstanceWithLGV().FunPubValidateInstance(instancePath, "9999", true, true, "ValidatorTest.xsd");

            Assert.False(clean.IsHasError);
            Assert.True(bad.IsHasError);
            Assert.True(File.Exists(folder + bad.StrErrorFileName));
        }
    }
}
