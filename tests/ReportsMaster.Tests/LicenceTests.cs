using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using PublicLib.Reg;
using RegSoft;
using Xunit;

public class LicenceTests
{
    [Fact]
    public void Without_key_file_or_dongle_the_licence_is_refused()
    {
        File.Delete(Authorize.KyePath);
        Authorize authorize = UserReg.GetRegAuthorize();
        string message = "";
        Assert.Equal(-1, authorize.IsReg("ReportsMaster", ref message));
        Assert.Contains("Code:254", message);
        Assert.False(UserReg.ISOK);
    }

    [Fact]
    public void A_key_file_not_signed_by_the_vendor_is_refused()
    {
        Authorize forged = new Authorize { bsm = "ReportsMaster", isTry = false, machineCode = UserReg.GetCode("") };
        string privateKey;
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            privateKey = rsa.ToXmlString(true);
        try
        {
            Assert.True(forged.SaveLicense(privateKey, Authorize.KyePath));
            string message = "";
            Assert.Equal(-1, UserReg.GetRegAuthorize().IsReg("ReportsMaster", ref message));
        }
        finally
        {
            File.Delete(Authorize.KyePath);
        }
    }

    [Fact]
    public void A_licence_reads_back_only_with_the_key_of_its_signer()
    {
        string privateKey, publicKey;
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
        {
            privateKey = rsa.ToXmlString(true);
            publicKey = rsa.ToXmlString(false);
        }
        string path = Path.GetTempFileName();
        Authorize issued = new Authorize { bsm = "A@ReportsMaster", ProductName = new string('报', 200), isTry = false };
        Assert.True(issued.SaveLicense(privateKey, path));

        Authorize read = Authorize.ForRSAOBJ(publicKey, path);
        Assert.Equal("A@ReportsMaster", read.bsm);
        Assert.Equal(issued.ProductName, read.ProductName);
        Assert.False(read.isTry);
        File.Delete(path);
    }

    [Fact]
    public void The_machine_code_is_stable()
    {
        string code = UserReg.GetCode("ReportsMaster");
        Assert.Equal(code, UserReg.GetCode("ReportsMaster"));
        Assert.NotEqual("", code);
    }
}
