using System;
using System.Windows.Forms;

namespace DalviVel.UserMgr
{
	/// <summary>
	/// Starts the program on the user management screen. The login that gives its user is not
	/// part of this program, so the screen gets empty values for it.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new fmUserMgr("", "", ""));
		}
	}
}
