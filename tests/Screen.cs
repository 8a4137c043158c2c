using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Framework.SqlService;
using Xunit;

// The forms share the working folder (where users.db lies) and the message loop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalviVel.UserMgr.Tests
{
	/// <summary>
	/// Drives the screens as a user would: a new database for each test, controls found by name,
	/// and modal windows answered from a timer while they are open.
	/// </summary>
	static class Screen
	{
		public static void NewDatabase()
		{
			string dir = Path.Combine(Path.GetTempPath(), "usermgr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.sql")));
		}

		public static void Sql(string sql)
		{
			SQLService sqlService = new SQLService();
			sqlService.ExeNonQueryByParm(CommandType.Text, sql);
			sqlService.CloseConn();
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>Runs act, closing each message box that it shows; returns how many it showed.</summary>
		public static int Boxes(Action act)
		{
			int boxes = 0;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is fmUser) && !(f is fmUserMgr)).ToList())
				{
					boxes++;
					box.Close();
				}
			};
			timer.Start();
			act();
			timer.Dispose();
			return boxes;
		}

		/// <summary>Runs 查询 with the boxes given (null leaves a box unticked); returns the grid's table.</summary>
		public static DataTable Search(fmUserMgr mgr, string number, string name, string department = null)
		{
			Find<CheckBox>(mgr, "ckxNumber").Checked = number != null;
			Find<TextBox>(mgr, "tbxNumber").Text = number ?? "";
			Find<CheckBox>(mgr, "ckxName").Checked = name != null;
			Find<TextBox>(mgr, "tbxName").Text = name ?? "";
			Find<CheckBox>(mgr, "ckxArch").Checked = department != null;
			Find<TextBox>(mgr, "tbxArch").Text = department ?? "";
			Find<Button>(mgr, "btnSearch").PerformClick();
			return (DataTable)Find<DataGrid>(mgr, "dgUserMg").DataSource;
		}

		/// <summary>Clicks the grid menu's item, then hands the dialog it opens to act.</summary>
		public static void Menu(fmUserMgr mgr, string text, Action<fmUser> act)
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				fmUser dialog = Application.OpenForms.OfType<fmUser>().FirstOrDefault(f => f.Visible);
				if (dialog == null)
					return;
				timer.Stop();
				act(dialog);
			};
			timer.Start();
			Find<DataGrid>(mgr, "dgUserMg").ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();
			timer.Dispose();
		}

		public static void Fill(fmUser dialog, string userName, string displayName, string sex, bool enabled)
		{
			Find<TextBox>(dialog, "Users_UserName").Text = userName;
			Find<TextBox>(dialog, "Users_DisplayName").Text = displayName;
			Find<TextBox>(dialog, "Users_Des").Text = "描述" + userName;
			Find<TextBox>(dialog, "Users_PhoneNbr").Text = "010-" + userName;
			Find<TextBox>(dialog, "Users_Email").Text = userName + "@example.com";
			Find<TextBox>(dialog, "Users_fax").Text = "020-" + userName;
			Find<TextBox>(dialog, "Users_Password").Text = Find<TextBox>(dialog, "Unknow_Comfir").Text = "pw" + userName;
			Find<ComboBox>(dialog, "Users_Sex").SelectedItem = sex;
			Find<CheckBox>(dialog, "Users_userStatus").Checked = enabled;
		}

		public static void Save(fmUser dialog)
		{
			Find<Button>(dialog, "btnSave").PerformClick();
		}

		public static DataTable Users()
		{
			return SQLService.Query("select * from users order by userId", "users");
		}
	}
}
