/*
 * Evaluates a small boolean rule language against one string value. The rule text is split into
 * operands and the operators ^ (not), & (and), | (or) and parentheses. Each recognised operand is
 * replaced by a T or F flag from a static check of the value, and the flag string is converted to
 * postfix and reduced to one bool. YZ goes through the shared static instance ev, and Run(v, e)
 * stores its inputs in Value and Where before Run() reads them, so those fields keep the last
 * call's inputs. The static checks (numbers, dates, ID-style numbers, phone numbers, lengths,
 * counts, pairing) can also be called directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
namespace CoreSYS

{

	 public class TextYZ
	{
		/// <summary>
		/// Single instance shared by every YZ call; each call overwrites its Value and Where.
		/// </summary>
		public static TextYZ ev = new TextYZ();
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool YZ(string text, string op)
		{
			
			return TextYZ.ev.Run(text, op);
		}

		/// <summary>
		/// The string every rule is checked against; set by Run(v, e) and read only through Run().
		/// </summary>
		public string Value;
		/// <summary>
		/// The rule text; if it is null, Run() returns false.
		/// </summary>
		public string Where;

		/// <summary>
		/// An empty rule passes at once and leaves Value and Where as they were; a null rule is
		/// stored, and Run() then returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Run(string v, string e)
		{
			if (e == "")
			{
				return true;
			}
			Value = v;
			Where = e;
			return Run();
		}
 
		/// <summary>
		/// Example: Where "==3e&amp;^&lt;&lt;10" with Value "12" gives tokens "==3e", "&amp;", "^",
		/// "&lt;&lt;10". These become "F" (length 2 is not 3), "&amp;", "^" and "T" (12 &gt; 10),
		/// so the expression is "F&amp;^T". The postfix form is "FT^&amp;", which reduces to
		/// "FF&amp;" and then to false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Run()
		{
			if (Where == null)
			{
				return false;
			}

			List<string> tokens = SplitTokens(Where);

			// An empty Where yields no tokens and counts as passing.
			if (tokens.Count == 0)
			{
				return true;
			}

			string expression = EvaluateTokens(tokens, Value);

			List<char> postfix = ToPostfix(expression);

			return EvaluatePostfix(postfix);
		}

		/// <summary>
		/// Picks a case name from a token's leading characters. Tokens shorter than two characters,
		/// such as the one-character operators, give null, so the caller copies them unchanged. For
		/// "&lt;&lt;", "&gt;&gt;" and "==", a trailing 'e' selects a length comparison and anything
		/// else selects a date or integer comparison. For example, "&lt;&lt;5e" goes to Greater and
		/// "&lt;&lt;10" goes to GreaterNum.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string ParseRuleName(string a)
		{
			if (a.Length < 2)
			{
				return null;
			}
			// A token starting with '!' is read as backtick-separated fields, and fields 2 and 4
			// select Pair or Repeat. For example, "!`{`pa`}`[k]" is a Pair test for "{" against
			// "}".
			if ((a.Substring(0, 1) == ("!")) && (a.Split('`')[2] == ("pa")) && (a.Split('`')[4] == ("[k]")))
			{
				return ("YZLyc");
			}
			if ((a.Substring(0, 1) == ("!")) && (a.Split('`')[2] == ("ne")) && (a.Split('`')[4] == ("alp")))
			{
				return ("YZyDy");
			}
			if (a.Substring(0, 2) == ("<<"))
			{
				if (a.Substring(a.Length - 1, 1) == ("e"))
				{
					return ("YZuA");
				}
				return ("YZuATXEGR");
			}
			if (a.Substring(0, 2) == (">>"))
			{
				if (a.Substring(a.Length - 1, 1) == ("e"))
				{
					return ("YZwV");
				}
				return ("YZwkvATXEGR");
			}
			if (a.Substring(0, 2) == ("=="))
			{
				if (a.Substring(a.Length - 1, 1) == ("e"))
				{
					return ("YZEE");
				}
				return ("YZEejuATXEGR");
			}
			if ((a.Length == 3) && (a.Substring(0, 3) == ("YZaBjgudpbc")))
			{
				return ("YZaBjgudpbc");
			}
			// Any other token returns its first two characters; if no case in EvaluateTokens
			// matches that, the token text is appended as it is.
			return a.Substring(0, 2);
		}

		/// <summary>
		/// Builds the flag string by walking the tokens in order. result starts as null, and string
		/// concatenation treats that as empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string EvaluateTokens(List<string> tokens, string a)
		{
			string result = null;
			foreach (string token in tokens)
			{
				string rule = null;
				// Each matched case appends exactly one 'T' or 'F', and continue skips the raw
				// append below.
				if ((rule = ParseRuleName(token)) != null)
				{
					switch (rule)
					{
						case ("YZFy"): { result += ToFlag(Optional(a)).ToString(); continue; }
						case ("YZToy"): { result += ToFlag(Required(a)).ToString(); continue; }
						case ("YZTDXEGR"): { result += ToFlag(Decimal(a)).ToString(); continue; }
						case ("YZT99Z"): { result += ToFlag(Integer(a)).ToString(); continue; }
						case ("YZE"): { result += ToFlag(Date(a)).ToString(); continue; }
						case ("YZaBjgudpbc"): { result += ToFlag(IdentityCard(a)).ToString(); continue; }
						case ("YZsDcLsygfna"): { result += ToFlag(Tel(a)).ToString(); continue; }
						case ("YZyFcY"): { result += ToFlag(Character(a)).ToString(); continue; }
						case ("YZaGKYFAYy"): { result += ToFlag(ChineseChar(a)).ToString(); continue; }
						case ("YZxT"): { result += ToFlag(Like(a, token)).ToString(); continue; }
						case ("YZuATXEGR"): { result += ToFlag(GreaterNum(a, token)).ToString(); continue; }
						case ("YZwkvATXEGR"): { result += ToFlag(LessNum(a, token)).ToString(); continue; }
						case ("YZEejuATXEGR"): { result += ToFlag(EqualNum(a, token)).ToString(); continue; }
						case ("YZuA"): { result += ToFlag(Greater(a, token)).ToString(); continue; }
						case ("YZwV"): { result += ToFlag(Less(a, token)).ToString(); continue; }
						case ("YZEE"): { result += ToFlag(Equal(a, token)).ToString(); continue; }
						case ("YZLyc"): { result += ToFlag(Pair(a, token)).ToString(); continue; }
						case ("YZyDy"): { result += ToFlag(Repeat(a, token)).ToString(); continue; }
						default: break;
					}
				}

				// Unmatched tokens, including the operator tokens, are copied through, so the
				// expression's structure survives into ToPostfix.
				result += token;
			}
			return result;
		}

		/// <summary>
		/// Splits on ^ ( ) | &amp;, with each operator as its own one-character token and the text
		/// between operators as operand tokens. For example, "==3e&amp;^x" becomes "==3e", "&amp;",
		/// "^", "x".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<string> SplitTokens(string a)
		{
			// A null input returns two empty tokens.
			if (a == null)
			{
				List<string> empty = new List<string>();
				empty.Add(""); empty.Add(""); return empty;
			}
			char[] chars = a.ToCharArray();
			List<string> tokens = new List<string>(); string current = null;
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] == '^' || chars[i] == '(' || chars[i] == ')' || chars[i] == '|' || chars[i] == '&')
				{
					// Adjacent delimiters such as "&^" leave current null, so no empty operand
					// token is added between them.
					if (current != null)
					{
						tokens.Add(current);
					}
					tokens.Add(chars[i].ToString());
					current = null;
				}
				else
				{
					current += chars[i].ToString();
				}
			}
			if (current != null)
			{
				tokens.Add(current);
			}
			return tokens;
		}

		/// <summary>
		/// Only 'T' is true, so any other operand character counts as false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsTrue(char a)
		{
			if (a == 'T')
			{
				return true;
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private char ToFlag(bool a)
		{
			if (a == true)
			{
				return 'T';
			}
			else
			{
				return 'F';
			}
		}

		/// <summary>
		/// Reduces the postfix list in place. Each operator found replaces itself with its result
		/// and removes its operands, then the scan starts over. When every operator has been
		/// reduced, one flag remains.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool EvaluatePostfix(List<char> postfix)
		{
			for (int i = 0; i < postfix.Count; i++)
			{
				switch (postfix[i])
				{
					case '^':
						{
							// A '^' at index 0 has no operand before it and is skipped.
							if (i < 1)
							{
								continue;
							}

							postfix[i] = ToFlag(!IsTrue(postfix[i - 1]));

							// The operator's slot already holds the result, so only the operand is
							// removed, and the result moves to i-1.
							postfix.RemoveAt(i - 1);

							// Setting i to 0 makes the loop continue at index 1, because the
							// removals shifted every later item left.
							i = 0;
							break;
						}

					case '&':
						{
							if (i < 2)
							{
								continue;
							}

							postfix[i] = ToFlag(IsTrue(postfix[i - 1]) && IsTrue(postfix[i - 2]));

							// Removing i-1 first keeps i-2 pointing at the second operand.
							// Afterwards the result sits at i-2.
							postfix.RemoveAt(i - 1);

							postfix.RemoveAt(i - 2);

							i = 0;
							break;
						}
					case '|':
						{
							if (i < 2)
							{
								continue;
							}

							postfix[i] = ToFlag(IsTrue(postfix[i - 1]) || IsTrue(postfix[i - 2]));

							postfix.RemoveAt(i - 1);

							postfix.RemoveAt(i - 2);

							i = 0;
							break;
						}
					default:
						{
							continue;
						}
				}
			}
			// After all reductions, index 0 holds the final flag.
			return IsTrue(postfix[0]);
		}

		/// <summary>
		/// Shunting-yard conversion with precedence ^ above &amp; above |. An &amp; pops every
		/// waiting ^, and a | pops every waiting ^ or &amp;, before it is pushed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<char> ToPostfix(string a)
		{
			// Operand characters go straight to output; only operators and parentheses wait on the
			// stack.
			char[] chars = a.ToCharArray(); List<char> output = new List<char>();

			System.Collections.Generic.Stack<char> operators = new System.Collections.Generic.Stack<char>();

			foreach (char current in chars)
			{
				switch (current)
				{
					case '^':
						{
							// '^' is pushed without popping anything, so "^^T" becomes "T^^", a
							// double negation.
							operators.Push(current);
							break;
						}
					case '&':
						{
							// The popping stops at '(' because it is neither '^' nor '&', so
							// parentheses shield the operators inside them.
							while (operators.Count > 0 && operators.Peek() == '^')
							{
								output.Add(operators.Pop());
							}

							operators.Push(current);
							break;
						}
					case '|':
						{
							if (operators.Count > 0)
							{
								while (operators.Count > 0 && (operators.Peek() == '^' || operators.Peek() == '&'))
								{
									output.Add(operators.Pop());
								}
							}

							operators.Push(current);
							break;
						}
					case '(':
						{
							operators.Push(current);
							break;
						}
					case ')':
						{
							while (true)
							{

								// Pops operators until the matching '('. With no '(' waiting, Peek
								// on the empty stack throws InvalidOperationException.
								if (operators.Peek() == '(')
								{
									operators.Pop(); break;
								}
								else
								{
									output.Add(operators.Pop());
								}
							}
							break;
						}
					default:
						{
							output.Add(current);
							break;
						}
				}
			}

			// Leftover operators are emitted in stack order, the most recently pushed first.
			while (operators.Count > 0)
			{
				output.Add(operators.Pop());
			}
			return output;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsRegex(string reg, string v)
		{
			// Builds a new Regex on each call. A pattern without ^ or $ matches anywhere in v.
			Regex regex = new Regex(reg);
			return regex.IsMatch(v);
		}


		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Integer(string v)
		{
			if (v == null)
			{
				return false;
			}
			if (v.Length == 0)
			{
				return false;
			}
			// One leading '-' is stripped, so "-12" and "-0" pass, "--1" fails, and "-" alone
			// becomes empty and fails.
			if (v[0] == '-')
			{
				v = v.Substring(1, v.Length - 1);
			}
			// Zero passes, and otherwise the first digit must be 1 to 9, so "007" fails. A
			// fractional part such as "12.5" fails.
			string pattern = ("^(0|[1-9]\\d*)$");
			return IsRegex(pattern, v);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Decimal(string v)
		{
			if (v == null)
			{
				return false;
			}
			if (v.Length == 0)
			{
				return false;
			}
			if (v[0] == '-')
			{
				v = v.Substring(1, v.Length - 1);
			}
			// Accepts "12", "12.50" and "0.05", but rejects "0", "0.0" and "007". A single leading
			// '-' is stripped first, as in Integer.
			string pattern = ("^(([1-9]\\d*(\\.\\d+)?)|(0\\.\\d*[1-9]\\d*))$");
			return IsRegex(pattern, v);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Date(string v)
		{
			// After two substitutions, only the shape yyyy-M-d is checked, so "2020-13-45" passes
			// here. The comparison methods reject it later through DateTime.TryParse.
			v = v.Replace(("YZpYZe"), (""));
			v = Regex.Replace(v, ("YZpYZe"), (" "));
			string pattern = ("^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}$");
			return IsRegex(pattern, v);
		}

		
		/// <summary>
		/// limit is the token after its two-character prefix. For example, with "&lt;&lt;10",
		/// values are compared as dates when both sides parse as dates, otherwise as integers. "12"
		/// against "10" gives true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GreaterNum(string v, string s)
		{
			string limit = s.Substring(2, s.Length - 2);
			DateTime date, dateLimit;
			if (Date(v) && Date(limit) && DateTime.TryParse(v, out date) && DateTime.TryParse(limit, out dateLimit))
			{
				return DateTime.Compare(date, dateLimit) > 0;
			}
			// A date against an integer gives false. Values that pass Integer but overflow int,
			// such as "99999999999", make TryParse fail and also give false.
			if (Integer(v) && Integer(limit))
			{
				int value, bound;
				// Integer already rejects fractional text, so "1.5" ends in false.
				if (int.TryParse(v, out value) && int.TryParse(limit, out bound))
				{
					return value > bound;
				}
			}
			return false;
		}

		
		/// <summary>
		/// Same rules as GreaterNum, but true only when v comes strictly before or below the limit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool LessNum(string v, string s)
		{
			string limit = s.Substring(2, s.Length - 2);
			DateTime date, dateLimit;
			if (Date(v) && Date(limit) && DateTime.TryParse(v, out date) && DateTime.TryParse(limit, out dateLimit))
			{
				return DateTime.Compare(date, dateLimit) < 0;
			}
			if (Integer(v) && Integer(limit))
			{
				int value, bound;
				if (int.TryParse(v, out value) && int.TryParse(limit, out bound))
				{
					return value < bound;
				}
			}
			return false;
		}

		
		/// <summary>
		/// Same rules as GreaterNum, but true only when v equals the limit as a date or as an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool EqualNum(string v, string s)
		{
			string limit = s.Substring(2, s.Length - 2);
			DateTime date, dateLimit;
			if (Date(v) && Date(limit) && DateTime.TryParse(v, out date) && DateTime.TryParse(limit, out dateLimit))
			{
				return DateTime.Compare(date, dateLimit) == 0;
			}
			if (Integer(v) && Integer(limit))
			{
				int value, bound;
				if (int.TryParse(v, out value) && int.TryParse(limit, out bound))
				{
					return value == bound;
				}
			}
			return false;
		}
		
		/// <summary>
		/// newSFZ always receives v unchanged. The checks are, in order: length 15 or 18, the
		/// pattern match, a two-digit prefix found in regions, a birth date that parses, and for 18
		/// characters a weighted check character.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IdentityCard(string v, ref string newSFZ)
		{
			newSFZ = v;
			if (v.Length != 15 && v.Length != 18)
			{
				return false;
			}

			string id = v;

			// Only whether an entry is null matters; the strings themselves are never read.
			// Non-null prefixes are 11–15, 21–23, 31–37, 41–46, 50–54, 61–65, 71, 81, 82 and 91.
			string[] regions = new string[92];
			regions[11] = (";kLyZMPJqGKb");
			regions[12] = "YZp_s__|s'`vtttt`|\\|^o''o^|\\v'''r";
			regions[13] = "YZp_s__|||^o''o^|||b|vxn^^wYu";
			regions[14] = (@"YZw__w'wYuu");
			regions[15] = (@"YZ__ur__ar|^^^`^^^|ar[K|^^^*!^^^|]|c|arvs'nrvs'nm|d'hrd'hm|d'hr'r[K|]|d'hr'rs'nrd'hr'r[K|]|d'hr'rs'nrvtttmd'd|ddr|vv`vv|ar[g|]|d'hqys`r[ctt`n|c`rd'hp|']d|[e']s|^^^||^^^'x~s|^^^|c|arvs'nrvs'nm[c|]d'hrud'nm|d'hrd'hm[c|]d'hrud'nm[]ud'nmd'hrd'hm[c|]d'hrd'hm[c|]d'hrud'nmd'hrud'nm[c|]ud'nmd'hrd'hm[c|]d'hqys`r[yt|h|qys|c|r||^^^^^^^||hhhhhhhhh|ddd|hhh¢`tttt`|^^^*!^^^|^^^*!^^^'x~|ar^^'x~s|]||^*'*|''*||||''|¢¢r`[u|]tuytRuvRwrr`[t|]tuytTJvJwrr`[v|]tuytTJvJwrr`[x|]tuytVLwMrr`[w|]tuVLwrr`[r|]tuNFwHrr`[s|]tuNFwrr`[|]yvrr`tXONOMUS[Zp|r|r`baoKa|p]puURurb|r|rr[opp``rbqccchr_cccbtcbdd`sr`[uuu|r|cc|hr`qppps|c|]tV~VVTVRHTH~~FVFJFF~tr`[vvv|r|o|sr`^[upXYuW|pX|Y]Wr|p||r]p[q|t[p[koXXop\tZ[pYpuYXp]~\~\~ZT~VVXZXJXLXLrur`[wwwzpknp|cp`rtHGMF?FBHFabqoanc||Xrqoanbbcfdr_ghhhklklr_fgggjhjccrdfcd||r`[xxxrr`qa\X|^&'[vVYnntSTYRSURZ|YQYQaaK|Y^}eerr`C|`HK`H]ZrPFLB@DBּaYׁZX|[tپasSTzRSessYQzYQssaK|{}F{}s|r`[yy|r|]q`jp[[\rodtPMQK{suuu}uhjtPKOI?GD}t|c|rr[zz}}{'p[___`__|'ar{urr`-||r¢¢'x~~~#   ~ix[{rr`i{|r¢H~~~#ن ~ix[{ry¢Y'{|r¢H~~|~{'rd|¢rr`|¢#Ĕ ¢rr`}¢#ɦ ¢rr`~¢#Ҝ ȭ#٣ ¢rr`I¢#߬ ȭ#ꢠ¢rr`€¢#豪 ȭ#żԣ¢rr`€¢  INCEPTION!¢!rr`jd˶rr`dOzrr`dOqrr`lO{g|pqqułrr`lO}g|prrrłrr`dO~rr`dOykrr`py\^׶ШrrPSIsDSCSSGXIrR.MRIInnnnJSIJSJrr`ZurrP&B|BsHuRuSvEMnnnPrrrr    ");
			regions[21] = ("21");
			regions[22] = ("22");
			regions[23] = ("23");
			regions[31] = ("31");
			regions[32] = ("32");
			regions[33] = ("33");
			regions[34] = ("34");
			regions[35] = ("35");
			regions[36] = ("36");
			regions[37] = ("37");
			regions[41] = ("41");
			regions[42] = ("42");
			regions[43] = ("43");
			regions[44] = ("44");
			regions[45] = ("45");
			regions[46] = ("46");
			regions[50] = ("50");
			regions[51] = ("51");
			regions[52] = ("52");
			regions[53] = ("53");
			regions[54] = ("54");
			regions[61] = ("61");
			regions[62] = ("62");
			regions[63] = ("63");
			regions[64] = ("64");
			regions[65] = ("65");
			regions[71] = ("71");
			regions[81] = ("81");
			regions[82] = ("82");
			regions[91] = ("91");
			string[] regionTable = regions;

			// Indexed by the weighted sum modulo 11, and compared with the upper-cased last
			// character.
			string[] checkCodes = new string[11];
			checkCodes[0] = ("YZdW");
			checkCodes[1] = ("YZT14");
			checkCodes[2] = ("YZWfvfW");
			checkCodes[3] = ("YZevWfWfYZv");
			checkCodes[4] = ("YZWfWfYZuYZyYZyYZvWfWfYZxYZWfvfW");
			checkCodes[5] = ("19");
			checkCodes[6] = ("20");
			checkCodes[7] = ("YZuv19YZv20");
			checkCodes[8] = (" ");
			checkCodes[9] = ("YZr");
			checkCodes[10] = ("YZx");

			double sum = 0;
			Regex pattern = new Regex(("^/// "));
			Match match = pattern.Match(id);
			// The id must match this pattern at its start before any other check runs.
			if (!match.Success)
			{
				return false;
			}

			id = id.ToLower();

			// The first two characters are parsed as an int. Values of 92 or more fall outside the
			// table and are rejected.
			if (int.Parse(id.Substring(0, 2)) >= regionTable.Length)
			{
				return false;
			}
			if (regionTable[int.Parse(id.Substring(0, 2))] == null)
			{
				return false;
			}

			// Characters 6–9, 10–11 and 12–13 are joined with spaces, for example "1990 05 17",
			// and parsed by DateTime.TryParse using the current culture.
			string[] birth = new string[5];
			birth[0] = id.Substring(6, 4);
			birth[1] = (" ");
			birth[2] = id.Substring(10, 2);
			birth[3] = (" ");
			birth[4] = id.Substring(12, 2);

			DateTime birthday;
			if (!DateTime.TryParse(string.Concat(birth), out birthday))
			{
				return false;
			}

			// A 15-character id is accepted once its date parses; it has no check character.
			if (v.Length == 15)
			{
				return true;
			}

			// Character 17-k gets weight 2^k mod 11. For the first character that is 131072 mod 11
			// = 7, and for character 16 it is 2. These match the weights array in per15To18. The
			// HexNumber style reads each digit character as its value.
			for (int k = 17; k > 0; k--)
			{
				sum += Math.Pow(2, k) % 11 *
					int.Parse(id[17 - k].ToString(), NumberStyles.HexNumber);
			}

			// id was lower-cased earlier, and ToUpper here makes 'x' and 'X' compare alike.
			if (id.Substring(17).ToUpper() != checkCodes[(int)(sum % 11)])
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		
		/// <summary>
		/// Uses the same prefix table, date and check-character rules as IdentityCard, but requires
		/// exactly 18 characters. The pattern step is replaced by Z.isuint on the first 17
		/// characters and a test of the last character.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IdentityCard18(string v)
		{
			if (v.Length != 18)
			{
				return false;
			}

			string id = v;

			string[] regions = new string[92];
			regions[11] = (";kLyZMPJqGKb");
			regions[12] = "YZp_s__|s'`vtttt`|\\|^o''o^|\\v'''r";
			regions[13] = "YZp_s__|||^o''o^|||b|vxn^^wYu";
			regions[14] = (@"YZw__w'wYuu");
			regions[15] = (@"YZ__ur__ar|^^^`^^^|ar[K|^^^*!^^^|]|c|arvs'nrvs'nm|d'hrd'hm|d'hr'r[K|]|d'hr'rs'nrd'hr'r[K|]|d'hr'rs'nrvtttmd'd|ddr|vv`vv|ar[g|]|d'hqys`r[ctt`n|c`rd'hp|']d|[e']s|^^^||^^^'x~s|^^^|c|arvs'nrvs'nm[c|]d'hrud'nm|d'hrd'hm[c|]d'hrud'nm[]ud'nmd'hrd'hm[c|]d'hrd'hm[c|]d'hrud'nmd'hrud'nm[c|]ud'nmd'hrd'hm[c|]d'hqys`r[yt|h|qys|c|r||^^^^^^^||hhhhhhhhh|ddd|hhh¢`tttt`|^^^*!^^^|^^^*!^^^'x~|ar^^'x~s|]||^*'*|''*||||''|¢¢r`[u|]tuytRuvRwrr`[t|]tuytTJvJwrr`[v|]tuytTJvJwrr`[x|]tuytVLwMrr`[w|]tuVLwrr`[r|]tuNFwHrr`[s|]tuNFwrr`[|]yvrr`tXONOMUS[Zp|r|r`baoKa|p]puURurb|r|rr[opp``rbqccchr_cccbtcbdd`sr`[uuu|r|cc|hr`qppps|c|]tV~VVTVRHTH~~FVFJFF~tr`[vvv|r|o|sr`^[upXYuW|pX|Y]Wr|p||r]p[q|t[p[koXXop\tZ[pYpuYXp]~\~\~ZT~VVXZXJXLXLrur`[wwwzpknp|cp`rtHGMF?FBHFabqoanc||Xrqoanbbcfdr_ghhhklklr_fgggjhjccrdfcd||r`[xxxrr`qa\X|^&'[vVYnntSTYRSURZ|YQYQaaK|Y^}eerr`C|`HK`H]ZrPFLB@DBּaYׁZX|[tپasSTzRSessYQzYQssaK|{}F{}s|r`[yy|r|]q`jp[[\rodtPMQK{suuu}uhjtPKOI?GD}t|c|rr[zz}}{'p[___`__|'ar{urr`-||r¢¢'x~~~#   ~ix[{rr`i{|r¢H~~~#ن ~ix[{ry¢Y'{|r¢H~~|~{'rd|¢rr`|¢#Ĕ ¢rr`}¢#ɦ ¢rr`~¢#Ҝ ȭ#٣ ¢rr`I¢#߬ ȭ#ꢠ¢rr`€¢#豪 ȭ#żԣ¢rr`€¢  INCEPTION!¢!rr`jd˶rr`dOzrr`dOqrr`lO{g|pqqułrr`lO}g|prrrłrr`dO~rr`dOykrr`py\^׶ШrrPSIsDSCSSGXIrR.MRIInnnnJSIJSJrr`ZurrP&B|BsHuRuSvEMnnnPrrrr    ");
			regions[21] = ("21");
			regions[22] = ("22");
			regions[23] = ("23");
			regions[31] = ("31");
			regions[32] = ("32");
			regions[33] = ("33");
			regions[34] = ("34");
			regions[35] = ("35");
			regions[36] = ("36");
			regions[37] = ("37");
			regions[41] = ("41");
			regions[42] = ("42");
			regions[43] = ("43");
			regions[44] = ("44");
			regions[45] = ("45");
			regions[46] = ("46");
			regions[50] = ("50");
			regions[51] = ("51");
			regions[52] = ("52");
			regions[53] = ("53");
			regions[54] = ("54");
			regions[61] = ("61");
			regions[62] = ("62");
			regions[63] = ("63");
			regions[64] = ("64");
			regions[65] = ("65");
			regions[71] = ("71");
			regions[81] = ("81");
			regions[82] = ("82");
			regions[91] = ("91");
			string[] regionTable = regions;

			string[] checkCodes = new string[11];
			checkCodes[0] = ("YZdW");
			checkCodes[1] = ("YZT14");
			checkCodes[2] = ("YZWfvfW");
			checkCodes[3] = ("YZevWfWfYZv");
			checkCodes[4] = ("YZWfWfYZuYZyYZyYZvWfWfYZxYZWfvfW");
			checkCodes[5] = ("19");
			checkCodes[6] = ("20");
			checkCodes[7] = ("YZuv19YZv20");
			checkCodes[8] = (" ");
			checkCodes[9] = ("YZr");
			checkCodes[10] = ("YZx");

			if (!Z.isuint(v.Substring(0, 17)))
			{
				return false;
			}

			// The last character must be a digit, 'x' or 'X'.
			char last = v[v.Length - 1];
			if (last != 'x' && last != 'X' && !char.IsDigit(last))
			{
				return false;
			}

			id = id.ToLower();

			if (int.Parse(id.Substring(0, 2)) >= regionTable.Length)
			{
				return false;
			}
			if (regionTable[int.Parse(id.Substring(0, 2))] == null)
			{
				return false;
			}

			string[] birth = new string[5];
			birth[0] = id.Substring(6, 4);
			birth[1] = (" ");
			birth[2] = id.Substring(10, 2);
			birth[3] = (" ");
			birth[4] = id.Substring(12, 2);

			DateTime birthday;
			if (!DateTime.TryParse(string.Concat(birth), out birthday))
			{
				return false;
			}

			double sum = 0;
			for (int k = 17; k > 0; k--)
			{
				sum += Math.Pow(2, k) % 11 *
					int.Parse(id[17 - k].ToString(), NumberStyles.HexNumber);
			}

			if (id.Substring(17).ToUpper() != checkCodes[(int)(sum % 11)])
			{
				return false;
			}
			return true;
		}

		
		/// <summary>
		/// Expands the 15-character form with per15To18, then validates the result as an
		/// 18-character id.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IdentityCard15(string v)
		{
			v = per15To18(v);
			return IdentityCard18(v);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IdentityCard(string v)
		{
			string newSFZ = "";
			return IdentityCard(v, ref newSFZ);
		}

		
		/// <summary>
		/// Builds 17 characters: the first six of the input, "19", and input characters 6–14. The
		/// input therefore needs at least 15 characters, and each of the 17 built characters must
		/// be a digit, or int.Parse throws FormatException. The weighted sum modulo 11 then picks
		/// the appended character.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string per15To18(string perIDSrc)
		{
			int s = 0;
			int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };

			string est = ("+-");

			string xnf = perIDSrc.Substring(0, 6);

			xnf += ("19");

			xnf += perIDSrc.Substring(6, 9);

			for (int i = 0; i < 17; i++)
			{
				s += int.Parse(xnf.Substring(i, 1)) * weights[i];
			}

			int y = s % 11;

			xnf += est.Substring(y, 1);

			return xnf;
		}


		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Character(string v)
		{
			string a = ("YZ[a-zA-Z]$");
			return IsRegex(a, v);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ChineseChar(string v)
		{
			string a = ("YZ[\\u4e00-\\u9fa5]$");
			return IsRegex(a, v);
		}

		
		/// <summary>
		/// ws drops the two-character prefix and the final character, so "&lt;&lt;5e" gives "5",
		/// and the result is true when v has more than 5 characters. A non-numeric or overflowing
		/// ws, or a null v, throws inside the try and gives false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Greater(string v, string s)
		{
			string ws = s.Substring(2, s.Length - 3);
			try
			{
				Convert.ToInt32(ws);
				return (v.Length) > (int.Parse(ws));
			}
			catch (Exception)
			{

			}
			return false;
		}

		
		/// <summary>
		/// Same parsing as Greater; true when v has fewer characters than the number.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Less(string v, string s)
		{
			string ws = s.Substring(2, s.Length - 3);
			try
			{
				Convert.ToInt32(ws);
				return (v.Length) < (int.Parse(ws));
			}
			catch (Exception)
			{

			}
			return false;
		}

		
		/// <summary>
		/// Same parsing as Greater, but only int.Parse is used; true when v's length equals the
		/// number.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Equal(string v, string s)
		{
			string ws = s.Substring(2, s.Length - 3);
			try
			{
				return v.Length == int.Parse(ws);
			}
			catch (Exception)
			{

			}
			return false;
		}

		
		/// <summary>
		/// The third character of s chooses the pattern's start, and the last character chooses its
		/// end. middle is the text between the first two backticks, inserted without escaping, so
		/// regex metacharacters in it act as pattern syntax.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Like(string v, string s)
		{
			string pattern = ("");
			string first = s.Substring(2, 1);
			string last = s.Substring(s.Length - 1, 1);
			string middle = s.Split('`')[1];
			if (first == ("<"))
			{
				pattern += (".*YZ");
			}
			else
			{
				pattern += ("YZYZ");
			}
			pattern += middle;
			if (last == ("<"))
			{
				pattern += ("YZFF__YZ");
			}
			else
			{
				pattern += ("YZTYZ");
			}
			return IsRegex(pattern, v);
		}

		
		/// <summary>
		/// For "!`ab`ne`2`alp", target is "ab" and expected is 2. The test passes only when v
		/// contains exactly two occurrences.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Repeat(string v, string s)
		{
			string[] parts = s.Split('`');
			if (parts.Length < 4)
			{
				return false;
			}
			string target = parts[1];
			// The count field must pass Integer before parsing.
			if (!Integer(parts[3]))
			{
				return false;
			}
			int expected = int.Parse(parts[3]);
			int count = 0, index = 0;
			// After each hit, the search resumes past the match, so counts never overlap: "aaaa"
			// holds "aa" twice.
			while ((index = v.IndexOf(target, count == 0 ? index : index + target.Length)) != -1)
			{
				count++;
			}
			return count == expected;
		}

		
		/// <summary>
		/// Counts non-overlapping occurrences of the open and close strings in v. Both must appear
		/// at least once and in equal numbers. Their order is not checked, so "}{" passes for "{"
		/// and "}".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Pair(string v, string s)
		{
			if (v == null)
			{
				return false;
			}
			if (v == "")
			{
				return false;
			}
			string open = s.Split('`')[1];
			string close = s.Split('`')[3];
			int openCount = 0, closeCount = 0, openIndex = 0, closeIndex = 0;
			while ((openIndex = v.IndexOf(open, openCount == 0 ? openIndex : openIndex + open.Length)) != -1)
			{
				openCount++;
			}
			while ((closeIndex = v.IndexOf(close, closeCount == 0 ? closeIndex : closeIndex + close.Length)) != -1)
			{
				closeCount++;
			}
			if (openCount == 0)
			{
				return false;
			}
			if (closeCount == 0)
			{
				return false;
			}
			return openCount == closeCount;
		}
			
		

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Tel(string v)
		{
			if (IsRegex(("EP:YZ1\\d{10}$"), v))
			{
				return true;
			}
			// Accepts 3–4 digits, a hyphen and 6–9 digits, such as "0755-1234567", or 12 digits
			// not starting with 0.
			if (Regex.IsMatch(v, ("^([0-9]{3,4}-[0-9]{6,9}|[1-9]{1}[0-9]{11})$")))
			{
				return true;
			}
			return false;
		}

		
		/// <summary>
		/// Passes any input, including null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Optional(string v)
		{
			return true;
		}

		
		/// <summary>
		/// Empty or whitespace-only text fails; a null v makes Trim throw NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Required(string v)
		{
			switch (v.Trim() == (""))
			{ case true: { return false; } }
			return true;
		}
	}
}
