using System.Collections.Generic;

namespace WMsg
{
	/// <summary>
	/// The product's user messages, by code.
	/// </summary>
	public class MsgManager
	{
		private static readonly Dictionary<string, string> oMessages = new Dictionary<string, string>
		{
			{ "M_6268", "The order details are missing or not valid." },
			{ "M_2129", "There are no lines to generate a document number for." },
			{ "M_2765", "Select a line first." },
			{ "M_1387", "The details of the selected line were not found." },
			{ "M_1386", "The document number separator is not configured." },
			{ "M_2235", "The serial number range of this line is used up." }
		};

		/// <summary>
		/// The text of the message; an unknown code gives the code back.
		/// </summary>
		public static string GetMessage(string vsCode)
		{
			string sText;
			return oMessages.TryGetValue(vsCode, out sText) ? sText : vsCode;
		}
	}
}
