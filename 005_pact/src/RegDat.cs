/*
 * Holds data for account registration, phone binding, password reset and password change, and two
 * of these types also check their own input. Tel绑定验证.验证 and NewPas.ValidateInput return an empty
 * string when every check passes. Otherwise they return the localized message for the first check
 * that fails, so callers compare the result with "" before using the object.
 */
using CoreSYS;
using System.Runtime.CompilerServices;

using Localization;
using Strings = Localization.Strings;

namespace pact
{
    public class RegDat
    {
        public string mail;
        public string Password;
        public string InviteCode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegDat()
        {
        }

        /// <summary>
        /// InviteCode is not set by this constructor and stays null unless it is assigned
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegDat(string mail, string pas)
        {
            this.mail = mail;
            this.Password = pas;
        }

    }


    public class Tel取手机号
    {
        public string mail;
        public string pasmd5;

    }


    public class Tel绑定验证
    {
        public string mail;
        public string pasmd5;
        public string PhoneNumber;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tel绑定验证() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tel绑定验证(string mail, string pasmd5, string tel)
        {
            this.mail = mail;
            this.pasmd5 = pasmd5;
            this.PhoneNumber = tel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string 验证()
        {
            // The checks run in order and only the first failure is reported. For example,
            // "0000000000" parses as a number but fails the positive check, so its length is never
            // looked at.
            if (PhoneNumber == null || PhoneNumber == "")
                return Strings.RyCa95T37(456);

            long temp;
            if (!long.TryParse(PhoneNumber, out temp))
                return Strings.RyCa95T37(474);

            if (temp <= 0L)
                return Strings.RyCa95T37(496);

            // Length is counted on the original string, not on the parsed number, so leading zeros
            // count toward the eleven characters.
            if (PhoneNumber.Length != 11)
                return Strings.RyCa95T37(522);

            return "";
        }

    }


    public class Tel重置密码完成
    {
        public string mail;
        public string newpas;
        public string VerificationCode;

    }


    public class Tel绑定完成
    {
        public string mail;
        public string pasmd5;
        public string PhoneNumber;
        public string VerificationCode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tel绑定完成() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tel绑定完成(string mail, string pasmd5, string tel, string yzm)
        {
            this.mail = mail;
            this.pasmd5 = pasmd5;
            this.PhoneNumber = tel;
            this.VerificationCode = yzm;
        }

    }


    public class NewPas
    {
        public string mail;
        public string pasmd5;
        public string newPas;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ValidateInput()
        {
            // This message is returned when any of the three fields is empty; otherwise each field
            // is checked in turn below.
            if (Z.TextisVoid(mail) || Z.TextisVoid(pasmd5) || Z.TextisVoid(newPas))
                return Strings.RyCa95T37(550);

            // The pasmd5 length is checked before the mail format, so a short pasmd5 is the error
            // reported even when mail is also malformed.
            if (pasmd5.Length < 6)
                return Strings.RyCa95T37(562);

            if (!Z.isEmail(mail))
                return Strings.RyCa95T37(586);

            // This is the last check; reaching the final return means all four rules passed.
            if (newPas.Length < 6)
                return Strings.RyCa95T37(604);

            return "";
        }

    }
}
