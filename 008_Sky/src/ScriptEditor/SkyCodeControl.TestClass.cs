using System.Windows.Forms;

namespace ScriptEditor
{
	/// <summary>
	/// UserControl that provides IntelliPrompt.
	/// </summary>
	public partial class SkyCodeControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 代码
		/// </summary>
		public class testClass
		{
		}
	}
}
