/*
 * Drives the user management screen end to end. Each test gets a fresh database and a shown
 * fmUserMgr, seeds rows by SQL or through the 新建 dialog, and then checks the grid and the users
 * table.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DalviVel.UserMgr.Tests
{
	public class UserJobsTests : IDisposable
	{
		private fmUserMgr mgr;

		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts on its own empty
		/// database and its own screen.
		/// </summary>
		public UserJobsTests()
		{
			Screen.NewDatabase();
			mgr = new fmUserMgr("", "", "");
			mgr.Show();
		}

		public void Dispose()
		{
			mgr.Close();
		}

		private void New(string userName, string displayName, string sex, bool enabled)
		{
			// The dialog is modal, so the click does not return until it closes; Fill and Save run
			// from Menu's timer in the meantime.
			Screen.Menu(mgr, "新建", dialog => { Screen.Fill(dialog, userName, displayName, sex, enabled); Screen.Save(dialog); });
		}

		private static string[] Names(DataTable dt)
		{
			return dt.Rows.Cast<DataRow>().Select(r => r["UserName"].ToString()).ToArray();
		}

		[Fact]
		public void SearchFiltersByNumberAndDepartmentExactlyAndByPartOfTheName()
		{
			// '10011' and '销售部' contain '1001' and '销售' but must not match, while '张三丰' must match
			// '张三', so these rows separate exact from partial matching.
			Screen.Sql("insert into users (UserName, DisplayName, Department) values ('1001', '张三', '销售'), ('10011', '李四', '销售部'), ('1002', '张三丰', '财务')");

			DataTable all = Screen.Search(mgr, null, null);
			Assert.Equal(new[] { "1001", "10011", "1002" }, Names(all));
			Assert.False(all.Columns.Contains("Password"));
			Assert.Equal(new[] { "1001" }, Names(Screen.Search(mgr, "1001", null)));
			Assert.Equal(new[] { "1001", "1002" }, Names(Screen.Search(mgr, null, "张三")));
			// Ticked boxes combine: 1002 with a name containing 三 finds one row, and 1001 with 李
			// finds none.
			Assert.Equal(new[] { "1002" }, Names(Screen.Search(mgr, "1002", "三")));
			Assert.Empty(Names(Screen.Search(mgr, "1001", "李")));
			Assert.Equal(new[] { "1001" }, Names(Screen.Search(mgr, null, null, "销售")));
			Assert.Equal(new[] { "1002" }, Names(Screen.Search(mgr, null, "张三", "财务")));
		}

		[Fact]
		public void NewSavesEveryField()
		{
			New("1001", "张三", "女", true);
			New("1002", "李四", "男", false);

			DataTable users = Screen.Users();
			Assert.Equal(2, users.Rows.Count);
			DataRow first = users.Rows[0];
			// Fill derives each field from the user name, and a ticked status is stored as 1.
			Assert.Equal(new object[] { "1001", "张三", "描述1001", "010-1001", "1001@example.com", "020-1001", "女", "1", "pw1001" },
				new[] { "UserName", "DisplayName", "Des", "PhoneNbr", "Email", "fax", "Sex", "userStatus", "Password" }.Select(c => first[c]).ToArray());
			Assert.Equal("0", users.Rows[1]["userStatus"]);
		}

		[Fact]
		public void ChangeShowsTheSavedUserAndSavesThatUserAlone()
		{
			New("1001", "张三", "女", true);
			New("1002", "李四", "男", false);
			DataTable grid = Screen.Search(mgr, "1002", null);
			Screen.Find<DataGrid>(mgr, "dgUserMg").CurrentRowIndex = 0;

			string[] shown = null;
			bool enabled = true;
			Screen.Menu(mgr, "修改资料", dialog =>
			{
				shown = new[] { "Users_UserName", "Users_DisplayName", "Users_Des", "Users_PhoneNbr", "Users_Email", "Users_fax", "Users_Sex", "Users_Password" }
					.Select(n => Screen.Find<Control>(dialog, n).Text).ToArray();
				enabled = Screen.Find<CheckBox>(dialog, "Users_userStatus").Checked;
				Screen.Fill(dialog, "1003", "王五", "女", true);
				Screen.Save(dialog);
			});

			Assert.Equal(new[] { "1002", "李四", "描述1002", "010-1002", "1002@example.com", "020-1002", "男", "pw1002" }, shown);
			Assert.False(enabled);
			DataTable users = Screen.Users();
			// 1002 is replaced by 1003 in its own row, while 1001 keeps its name and status.
			Assert.Equal(new[] { "1001", "1003" }, Names(users));
			Assert.Equal(new object[] { "张三", "1", "王五", "1", "pw1003" },
				new[] { users.Rows[0]["DisplayName"], users.Rows[0]["userStatus"], users.Rows[1]["DisplayName"], users.Rows[1]["userStatus"], users.Rows[1]["Password"] });
		}

		[Fact]
		public void ChangeAndDeleteTakeTheSelectedLineOfTheSortedGrid()
		{
			Screen.Sql("insert into users (UserName, DisplayName) values ('1001', '张三'), ('1002', '李四'), ('1003', '王五')");
			// Sorting the view reverses the shown order without reordering the table: row 0 shows
			// 1003 and row 1 shows 1002, so the menu items must follow the shown lines.
			Screen.Search(mgr, null, null).DefaultView.Sort = "UserName desc";
			DataGrid grid = Screen.Find<DataGrid>(mgr, "dgUserMg");

			grid.CurrentRowIndex = 0;
			string opened = null;
			Screen.Menu(mgr, "修改资料", dialog =>
			{
				opened = Screen.Find<TextBox>(dialog, "Users_UserName").Text;
				Screen.Find<Button>(dialog, "btnClose").PerformClick();
			});
			grid.CurrentRowIndex = 1;
			Screen.Menu(mgr, "删除", null);

			Assert.Equal("1003", opened);
			Assert.Equal(new[] { "1001", "1003" }, Names(Screen.Users()));
			Assert.Equal(new[] { "1001", "1003" }, Names((DataTable)grid.DataSource));
		}

		[Fact]
		public void FailedSaveKeepsTheDialogOpenAndTheDatabaseFree()
		{
			// The trigger makes the database itself reject an insert whose DisplayName is 失败, so
			// the first save fails there.
			Screen.Sql("create trigger refuse before insert on users when new.DisplayName = '失败' begin select raise(abort, 'refused'); end");
			bool openAfterFailure = false, openAfterMismatch = false;
			int failures = 0;

			Screen.Menu(mgr, "新建", dialog =>
			{
				Screen.Fill(dialog, "1001", "失败", "男", true);
				failures += Screen.Boxes(() => Screen.Save(dialog));
				openAfterFailure = dialog.Visible;
				Screen.Find<TextBox>(dialog, "Users_DisplayName").Text = "张三";
				Screen.Find<TextBox>(dialog, "Unknow_Comfir").Text = "pw";
				// The password and its confirmation now differ, which must also be refused with a
				// message.
				failures += Screen.Boxes(() => Screen.Save(dialog));
				openAfterMismatch = dialog.Visible;
				Screen.Find<TextBox>(dialog, "Unknow_Comfir").Text = "pw1001";
				failures += Screen.Boxes(() => Screen.Save(dialog));
				if (dialog.Visible)
					dialog.Close();
			});

			// Expecting 2 means that the first two saves each show one box and that the third,
			// with matching passwords, shows none.
			Assert.Equal(2, failures);
			Assert.True(openAfterFailure && openAfterMismatch);
			// The later insert of 1001 succeeds, which shows that the rejected insert left no open
			// transaction or lock behind.
			Assert.Equal(new[] { "1001" }, Names(Screen.Users()));
		}
	}
}
