using System.Collections.Generic;
using CoreSYS;
using CoreSYS.Text;
using VelviLin;
using Xunit;

public class TextAndNumberTests
{
    [Fact]
    public void Calculator_honours_parentheses_and_the_function_labels()
    {
        Assert.Equal("9", Exp.Comput("(1+2)*3"));
        Assert.Equal("14", Exp.Comput("2*(3+4)"));
        Assert.Equal("7", Exp.Comput("1+2*3"));
        Assert.Equal("25", Exp.Comput("1+2*3*4"));
        Assert.Equal("3", Exp.Comput("1+2*3-4"));
        // a label between two numbers: x^y, nCr (C), a!/b! (隔divx), ln
        Assert.Equal("8", Exp.Comput("2" + Fun.FUN[5] + "3"));
        Assert.Equal("10", Exp.Comput("5" + Fun.FUN[7] + "2"));
        Assert.Equal("190", Exp.Comput("20" + Fun.FUN[7] + "2"));   // 20! is past Int32
        Assert.Equal("20", Exp.Comput("5" + Fun.FUN[6] + "3"));
        Assert.StartsWith("4.605", Exp.Comput(Fun.FUN[8] + "100"));
        Assert.Equal("120", Exp.Comput("5" + Fun.FUN[0]));
        // a C# expression, compiled and run
        Assert.Equal("14", OS.CShapExp("2+3*4"));
    }

    [Theory]
    [InlineData("150", "<<100", true)]
    [InlineData("50", "<<100", false)]
    [InlineData("50", ">>100", true)]
    [InlineData("100", "==100", true)]
    [InlineData("2024-05-02", "<<2024-01-01", true)]
    [InlineData("abcd", "<<3e", true)]
    [InlineData("ab", ">>3e", true)]
    [InlineData("abc", "==3e", true)]
    [InlineData("150", "<<100&>>200", true)]
    [InlineData("250", "<<100&>>200", false)]
    [InlineData("250", ">>100|<<200", true)]
    [InlineData("150", "<<1000&<<10&<<20|<<100", true)]
    [InlineData("150", "^^<<100&<<1000", false)]
    [InlineData("0", "==0", true)]
    [InlineData("2024-02-30", "<<2024-01-01", false)]
    [InlineData("[a][b]", "!`[`pa`]`[k]", true)]
    [InlineData("[a][b", "!`[`pa`]`[k]", false)]
    [InlineData("ababab", "!`ab`ne`3`alp", true)]
    [InlineData("abab", "!`ab`ne`3`alp", false)]
    [InlineData("anything", "", true)]
    public void Rule_expressions_check_numbers_dates_lengths_and_markers(string text, string rule, bool ok)
    {
        Assert.Equal(ok, TextYZ.YZ(text, rule));
    }

    [Fact]
    public void Text_between_markers_is_extracted_and_replaced()
    {
        Assert.Equal(new List<string> { "[2]", "[1]" }, TextReOp.GetA__B("x[1]y[2]", "[", "]"));
        Assert.Equal(new List<string> { "|b|", "|a|" }, TextReOp.GetA__B("|a| x |b|", "|", "|"));
        Assert.Equal("[1]", TextReOp.GetA__B_One("x[1]y[2]", "[", "]"));
        Assert.Equal("1", TextReOp.GetA__B_One("x[1]y[2]", "[", "]", true));
        Assert.Equal("val", TextReOp.GetA_Num("key==value", "==", 3, true));
        Assert.Equal("==val", TextReOp.GetA_Num("key==value", "==", 3));
        Assert.Equal("bcX", TextReOp.GetNum_B("abcXd", 1, "X"));
        Assert.Equal("a-b-c", TextReOp.AToB("a+b+c", "+", "-"));
        Assert.Equal("abc", TextReOp.AToB("abc", "", "-"));
    }

    [Fact]
    public void String_helpers_pad_convert_and_filter()
    {
        Assert.Equal("005", Z.NumToText(5, 3));
        Assert.Equal("123", Z.数字全角转半角("１２3"));
        Assert.Equal("AB ", Z.全角转半角("ＡＢ　"));
        Assert.Equal("Ａ１", Z.半角转全角("A1"));
        Assert.True(Z.isEmail("a@b.c"));
        Assert.False(Z.isEmail("a@b"));
        Assert.True(Z.TextisVoid("  "));
        Assert.Equal(12, YZ.TextToNum("ab12c34"));
        Assert.Equal(0, YZ.TextToNum("abc"));
        Assert.Equal(42, YZ.GetNum("Item042"));
        YZ.TextToTextOrNum("A12B34", out string text, out string num);
        Assert.Equal(("A12B", "34"), (text, num));
        Assert.Equal("12", CharOp.BlNum("a1b2"));
        Assert.Equal("汉字", CharOp.BlHZ("a汉b字"));
        TextFG.汉字与字母("汉字", out string hanzi, out string letters);
        Assert.Equal(("汉字", ""), (hanzi, letters));
        S s = "ab";
        s = s + "c" + 1;
        Assert.Equal("abc1", (string)s);
    }

    [Fact]
    public void Rounding_and_leveling_keep_the_parts_summing_to_the_total()
    {
        Assert.Equal(3, RoundOp.Round(2.5, 0));
        Assert.Equal(2, RoundOp.Round(2.5, 0, RoundType.银行家舍入));
        Assert.Equal("3.140", RoundOp.RoundText(3.14159, 2, RoundType.传统四舍五入, 3));

        double[] parts = { 1.004, 1.004, 1.004 };
        double err = RoundOp.Leveling(RoundType.传统四舍五入, LeveType.等权平差, 2, ref parts);
        Assert.Equal(0.01, err, 10);
        Assert.Equal(new[] { 1.01, 1.0, 1.0 }, parts);

        parts = new[] { 1.004, 2.004, 1.004 };
        RoundOp.Leveling(RoundType.传统四舍五入, LeveType.最大值平差, 2, ref parts);
        Assert.Equal(new[] { 1.0, 2.01, 1.0 }, parts);

        parts = new[] { 1.004, 1.004, 1.004 };
        Assert.Equal(0.01, RoundOp.Leveling(RoundType.传统四舍五入, LeveType.不平差, 2, ref parts), 10);
        Assert.Equal(new[] { 1.0, 1.0, 1.0 }, parts);
    }

    [Fact]
    public unsafe void Leveling_through_pointers_writes_the_caller_variables()
    {
        double a = 0.333, b = 0.333, c = 0.334;
        RoundOp.Leveling(RoundType.传统四舍五入, LeveType.等权平差, 1.0, 1, &a, &b, &c);
        Assert.Equal(1.0, a + b + c, 10);
    }
}
