/*
 * Runs the program's entry point and inspects the first window once the message loop goes idle.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace DalviVel.UserMgr.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartOpensUserManagementWithSearchPanelAndGrid()
		{
			Form shown = null;
			bool searchVisible = false, gridVisible = false;
			EventHandler look = null;
			look = (s, e) =>
			{
				// Unhooking first makes the check run only once; closing the main window ends
				// Application.Run, so Invoke returns.
				Application.Idle -= look;
				shown = Application.OpenForms[0];
				searchVisible = shown.Controls.Find("plLeft", true)[0].Visible;
				gridVisible = shown.Controls.Find("dgUserMg", true)[0].Visible;
				shown.Close();
			};
			Application.Idle += look;
			typeof(fmUserMgr).Assembly.EntryPoint.Invoke(null, null);

			Assert.IsType<fmUserMgr>(shown);
			Assert.Equal("用户管理", shown.Text);
			Assert.True(searchVisible && gridVisible);
		}
	}
}
