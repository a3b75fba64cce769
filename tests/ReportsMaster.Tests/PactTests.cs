using System.Linq;
using System.Text;
using pact;
using Xunit;

public class PactTests
{
    [Fact]
    public void Lzo_compresses_and_restores_bytes()
    {
        byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("报表报表 report ", 200)));
        byte[] packed = LZO.Compress(data);
        Assert.True(packed.Length < data.Length / 4);
        Assert.Equal(data, LZO.Out(packed));

        byte[] odd = { 0x12, 0x34, 0x56 };
        Assert.Equal(odd, LZO.TextToByte(LZO.ByteToText(odd)));
        Assert.Equal(odd, LZO.txtTObit(LZO.bitTOtxt(odd)));
    }

    [Fact]
    public void Account_forms_accept_good_input_and_survive_an_empty_field()
    {
        Assert.Equal("", new Tel绑定验证 { PhoneNumber = "13800138000" }.验证());
        Assert.Equal("", new NewPas { mail = "a@b.c", pasmd5 = "123456", newPas = "654321" }.ValidateInput());
        // the messages themselves are hidden; a missing field must not throw
        new NewPas { mail = "a@b.c", pasmd5 = null, newPas = "654321" }.ValidateInput();
    }
}
