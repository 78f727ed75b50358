using System;
using System.Windows.Forms;
using MySqlConnector;

namespace Shared
{
	/// <summary>
	/// Screen permissions: disables the controls of a form that SCREEN_PERMISSION denies the login.
	/// </summary>
	public class CWEIManager
	{
		private Tools oTools;

		public CWEIManager(ref Tools roTools)
		{
			oTools = roTools;
		}

		/// <summary>
		/// Disables each control of the form named in SCREEN_PERMISSION with CAN_USE 0 for the
		/// login, the module and the form. Returns SUCCESS, or FAILURE with rsErr set.
		/// </summary>
		public int Initialise(string vsModuleName, string vsFormName, ref object roForm, ref string rsErr)
		{
			MySqlConnection oConn = oTools.Native;
			try
			{
				Control oForm = (Control)roForm;
				oConn.Open();
				MySqlCommand oCmd = new MySqlCommand("SELECT CONTROL_NAME FROM SCREEN_PERMISSION WHERE LOGIN_NAME = @login "
					+ "AND MODULE_NAME = @module AND FORM_NAME = @form AND CAN_USE = 0", oConn);
				oCmd.Parameters.AddWithValue("@login", oTools.LoginName);
				oCmd.Parameters.AddWithValue("@module", vsModuleName);
				oCmd.Parameters.AddWithValue("@form", vsFormName);
				using (MySqlDataReader oRdr = oCmd.ExecuteReader())
				{
					while (oRdr.Read())
						foreach (Control oControl in oForm.Controls.Find(oRdr.GetString(0), true))
							oControl.Enabled = false;
				}
				return (int)Constants.FunctionReturn.SUCCESS;
			}
			catch (Exception ex)
			{
				rsErr = ex.Message;
				return (int)Constants.FunctionReturn.FAILURE;
			}
			finally
			{
				oConn.Close();
			}
		}
	}
}
