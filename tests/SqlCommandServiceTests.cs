/*
 * Checks which controls SetSqlCommand turns into columns, and the SQL text and parameters it
 * builds from them for insert and update.
 */
using System.Linq;
using System.Windows.Forms;
using DalviVel.SqlUIService;
using Xunit;

namespace DalviVel.UserMgr.Tests
{
	public class SqlCommandServiceTests
	{
		[Fact]
		public void ColumnsComeFromTheFieldsNamedAfterTheTableDirectlyInTheContainer()
		{
			// This TextBox carries the prefix but sits inside the group rather than directly in
			// the panel, so it must give no column.
			GroupBox group = new GroupBox();
			group.Controls.Add(new TextBox { Name = "Users_fax", Text = "inside a group" });
			Panel panel = new Panel();
			// users_UserName still matches because the prefix ignores case; the Label has the
			// prefix but is no field type, and Unknow_Comfir lacks the prefix.
			panel.Controls.AddRange(new Control[] {
				new TextBox { Name = "users_UserName", Text = "1001" },
				new ComboBox { Name = "Users_Sex", Text = "女" },
				new CheckBox { Name = "Users_userStatus", Checked = true },
				new Label { Name = "Users_Title", Text = "a label" },
				new TextBox { Name = "Unknow_Comfir", Text = "secret" },
				group });

			SqlCommandService insert = new SqlCommandService(panel) { cmdType = "Insert", tableName = "users" };
			insert.SetSqlCommand();
			SqlCommandService update = new SqlCommandService(panel) { cmdType = "UPDATE", tableName = "users", sqlWhereStr = "userid='7'" };
			update.SetSqlCommand();

			Assert.Equal("insert into users (UserName, Sex, userStatus) values (@UserName, @Sex, @userStatus)", insert.sqlStr);
			Assert.Equal("update users set UserName=@UserName, Sex=@Sex, userStatus=@userStatus where userid='7'", update.sqlStr);
			Assert.Equal(new[] { "@UserName=1001", "@Sex=女", "@userStatus=1" }, update.sqlPara.Select(p => p.ParameterName + "=" + p.Value));
		}
	}
}
