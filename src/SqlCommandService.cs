using System;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DalviVel.SqlUIService
{
	/// <summary>
	/// Builds an insert or update of tableName from the controls directly inside a container:
	/// a control named tableName + "_" + column (the prefix in any case) gives that column, a
	/// TextBox or ComboBox its Text and a CheckBox "1" or "0"; any other control gives none.
	/// </summary>
	public class SqlCommandService
	{
		public string sqlWhereStr = "";
		public string cmdType = "";
		public string tableName = "";
		public string sqlStr = "";
		public SqlParameter[] sqlPara = new SqlParameter[0];

		private Control container;

		public SqlCommandService(Control container)
		{
			this.container = container;
		}

		public void SetSqlCommand()
		{
			ArrayList columns = new ArrayList();
			ArrayList parms = new ArrayList();
			foreach (Control ctl in container.Controls)
			{
				if (!ctl.Name.StartsWith(tableName + "_", StringComparison.OrdinalIgnoreCase))
					continue;
				string value;
				if (ctl is CheckBox)
					value = ((CheckBox)ctl).Checked ? "1" : "0";
				else if (ctl is TextBox || ctl is ComboBox)
					value = ctl.Text;
				else
					continue;
				string column = ctl.Name.Substring(tableName.Length + 1);
				columns.Add(column);
				parms.Add(new SqlParameter("@" + column, value));
			}
			string[] names = (string[])columns.ToArray(typeof(string));
			if (string.Compare(cmdType, "insert", true) == 0)
				sqlStr = "insert into " + tableName + " (" + string.Join(", ", names) + ") values (@" + string.Join(", @", names) + ")";
			else if (string.Compare(cmdType, "update", true) == 0)
			{
				for (int i = 0; i < names.Length; i++)
					names[i] = names[i] + "=@" + names[i];
				sqlStr = "update " + tableName + " set " + string.Join(", ", names) + " where " + sqlWhereStr;
			}
			sqlPara = (SqlParameter[])parms.ToArray(typeof(SqlParameter));
		}
	}
}
