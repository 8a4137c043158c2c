/*
 * A Windows Forms screen that searches the users table and lets the operator create, edit or
 * delete users from a result grid. The search handler builds a parameterized query from whichever
 * checkboxes are ticked, runs it through the shared SQL service, drops the Password column and
 * binds the table to the read-only grid. The edit and delete menu handlers read that bound
 * DataTable back from the grid to find the selected user. Delete then reruns the search with the
 * current filters to refresh the grid.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace DalviVel.UserMgr
{
	public class fmUserMgr : DalviVel.BaseFormLibrary.BaseFrom_Blank
	{
        private System.Windows.Forms.Panel plLeft;
        private System.Windows.Forms.CheckBox ckxArch;
        private System.Windows.Forms.CheckBox ckxName;
        private System.Windows.Forms.CheckBox ckxNumber;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox tbxArch;
        private System.Windows.Forms.TextBox tbxName;
        private System.Windows.Forms.TextBox tbxNumber;
        private System.Windows.Forms.DataGrid dgUserMg;
        private System.Windows.Forms.ContextMenu cmUser;
        private System.Windows.Forms.MenuItem miNew;
        private System.Windows.Forms.MenuItem miChange;
        private System.Windows.Forms.MenuItem miDelete;
        private System.Windows.Forms.MenuItem miChangePassword;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public string UserCode = "";
        public string UserId = "";
        public string UserName = "";

        /// <summary>
        /// The identity values are stored only after the designer controls are built.
        /// </summary>
        public fmUserMgr(string userCode, string userId, string userName)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            UserCode = userCode;
            UserId = userId;
            UserName = userName;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null) components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此
        /// 方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            plLeft = new System.Windows.Forms.Panel();
            ckxArch = new System.Windows.Forms.CheckBox();
            ckxName = new System.Windows.Forms.CheckBox();
            ckxNumber = new System.Windows.Forms.CheckBox();
            btnSearch = new System.Windows.Forms.Button();
            tbxArch = new System.Windows.Forms.TextBox();
            tbxName = new System.Windows.Forms.TextBox();
            tbxNumber = new System.Windows.Forms.TextBox();
            dgUserMg = new System.Windows.Forms.DataGrid();
            cmUser = new System.Windows.Forms.ContextMenu();
            miNew = new System.Windows.Forms.MenuItem();
            miChange = new System.Windows.Forms.MenuItem();
            miDelete = new System.Windows.Forms.MenuItem();
            miChangePassword = new System.Windows.Forms.MenuItem();
            plbaseTop.SuspendLayout();
            plbaseFill.SuspendLayout();
            plLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dgUserMg)).BeginInit();
            SuspendLayout();
            // 
            // plbaseTop
            // 
            plbaseTop.Name = "plbaseTop";
            // 
            // plbaseFill
            // 
            plbaseFill.Controls.Add(dgUserMg);
            plbaseFill.Controls.Add(plLeft);
            plbaseFill.Name = "plbaseFill";
            // 
            // lbbaseTitile
            // 
            lbbaseTitile.Location = new System.Drawing.Point(32, 16);
            lbbaseTitile.Name = "lbbaseTitile";
            lbbaseTitile.Text = "用户管理";
            // 
            // plLeft
            // 
            plLeft.Controls.Add(ckxArch);
            plLeft.Controls.Add(ckxName);
            plLeft.Controls.Add(ckxNumber);
            plLeft.Controls.Add(btnSearch);
            plLeft.Controls.Add(tbxArch);
            plLeft.Controls.Add(tbxName);
            plLeft.Controls.Add(tbxNumber);
            plLeft.Dock = System.Windows.Forms.DockStyle.Left;
            plLeft.Location = new System.Drawing.Point(0, 0);
            plLeft.Name = "plLeft";
            plLeft.Size = new System.Drawing.Size(152, 397);
            plLeft.TabIndex = 1;
            // 
            // ckxArch
            // 
            ckxArch.Location = new System.Drawing.Point(8, 120);
            ckxArch.Name = "ckxArch";
            ckxArch.TabIndex = 9;
            ckxArch.Text = "部门";
            // 
            // ckxName
            // 
            ckxName.Location = new System.Drawing.Point(8, 64);
            ckxName.Name = "ckxName";
            ckxName.TabIndex = 8;
            ckxName.Text = "姓名";
            // 
            // ckxNumber
            // 
            ckxNumber.Location = new System.Drawing.Point(8, 8);
            ckxNumber.Name = "ckxNumber";
            ckxNumber.TabIndex = 7;
            ckxNumber.Text = "工号：";
            // 
            // btnSearch
            // 
            btnSearch.Location = new System.Drawing.Point(32, 352);
            btnSearch.Name = "btnSearch";
            btnSearch.TabIndex = 6;
            btnSearch.Text = "查询";
            btnSearch.Click += new System.EventHandler(btnSearch_Click);
            // 
            // tbxArch
            // 
            tbxArch.Location = new System.Drawing.Point(8, 152);
            tbxArch.Name = "tbxArch";
            tbxArch.Size = new System.Drawing.Size(128, 21);
            tbxArch.TabIndex = 4;
            tbxArch.Text = "";
            // 
            // tbxName
            // 
            tbxName.Location = new System.Drawing.Point(8, 96);
            tbxName.Name = "tbxName";
            tbxName.Size = new System.Drawing.Size(128, 21);
            tbxName.TabIndex = 2;
            tbxName.Text = "";
            // 
            // tbxNumber
            // 
            tbxNumber.Location = new System.Drawing.Point(8, 40);
            tbxNumber.Name = "tbxNumber";
            tbxNumber.Size = new System.Drawing.Size(128, 21);
            tbxNumber.TabIndex = 0;
            tbxNumber.Text = "";
            // 
            // dgUserMg
            // 
            dgUserMg.CaptionVisible = false;
            dgUserMg.ContextMenu = cmUser;
            dgUserMg.DataMember = "";
            dgUserMg.Dock = System.Windows.Forms.DockStyle.Fill;
            dgUserMg.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            dgUserMg.Location = new System.Drawing.Point(152, 0);
            dgUserMg.Name = "dgUserMg";
            dgUserMg.ReadOnly = true;
            dgUserMg.Size = new System.Drawing.Size(480, 397);
            dgUserMg.TabIndex = 2;
            // 
            // cmUser
            // 
            cmUser.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                              miNew,
                                                                              miChange,
                                                                              miDelete,
                                                                              miChangePassword});
            // 
            // miNew
            // 
            miNew.Index = 0;
            miNew.Text = "新建";
            miNew.Click += new System.EventHandler(miNew_Click);
            // 
            // miChange
            // 
            miChange.Index = 1;
            miChange.Text = "修改资料";
            miChange.Click += new System.EventHandler(miChange_Click);
            // 
            // miDelete
            // 
            miDelete.Index = 2;
            miDelete.Text = "删除";
            miDelete.Click += new System.EventHandler(miDelete_Click);
            // 
            // miChangePassword
            // 
            miChangePassword.Index = 3;
            miChangePassword.Text = "修改密码";
            // 
            // fmUserMgr
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(632, 445);
            Name = "fmUserMgr";
            Text = "用户管理";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            plbaseTop.ResumeLayout(false);
            plbaseFill.ResumeLayout(false);
            plLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dgUserMg)).EndInit();
            ResumeLayout(false);

        }
		#endregion

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            ArrayList arrList = new ArrayList();
            // The "1=1" lets each optional filter be appended with a leading " and " whichever
            // boxes are ticked. With no box ticked, every user is returned.
            string strSql = "select * from users where 1=1 ";
            if (ckxNumber.Checked)
            {
                // The number checkbox matches the UserName column exactly.
                strSql += " and UserName=@username " ;
                arrList.Add(new SqlParameter("@username",tbxNumber .Text ));
            }
            if (ckxName .Checked )
            {
                strSql += " and DisplayName like @displayname " ;
                // The name filter is a substring match: typing "li" binds "%li%", so any display
                // name containing "li" qualifies.
                arrList.Add(new SqlParameter("@displayname", "%" +tbxName .Text + "%"));
            }
            if (ckxArch.Checked)
            {
                strSql += " and Department=@department ";
                arrList.Add(new SqlParameter("@department", tbxArch.Text));
            }
            Framework.SqlService.SQLService mSqlService = new Framework.SqlService.SQLService();
            // Values travel as bound parameters alongside the SQL text rather than being spliced
            // into it.
            DataTable dtUsers = mSqlService.ExeQueryByParm(CommandType.Text, strSql, mSqlService.GetParameter(arrList));
            // The grid shows every column but the passwords.
            dtUsers.Columns.Remove("Password");
            // Binding replaces any earlier result, and the menu handlers depend on DataSource
            // being this DataTable.
            this.dgUserMg.DataSource = dtUsers;
        }

        private void miNew_Click(object sender, System.EventArgs e)
        {
            fmUser f = new fmUser();
            f.amState = "State_Add";
            f.Text = "新建用户";
            // ShowDialog blocks until the dialog closes, so Dispose runs only after the user is
            // finished with it.
            f.ShowDialog();
            f.Dispose();
        }

        private void miChange_Click(object sender, System.EventArgs e)
        {
            // Before any search DataSource is null, so the as-cast gives null and nothing happens.
            // An empty result is skipped the same way.
            DataTable dt = this.dgUserMg.DataSource as DataTable;
            if (dt != null && dt.Rows.Count > 0)
            {
                // CurrentRowIndex counts rows as the grid shows them, which follows any header
                // sort. Going through DefaultView maps that position to the right underlying
                // DataRow.
                DataRow dr = dt.DefaultView[dgUserMg.CurrentRowIndex].Row;
                fmUser f = new fmUser();
                f.Text = "修改用户";
                f.amState = "State_Mod";
                // The dialog gets only the userid, and "State_Mod" makes it edit instead of
                // create.
                f.SelfId = dr["userid"].ToString();
                f.ShowDialog();
                f.Dispose();
            }
        }

        private void miDelete_Click(object sender, System.EventArgs e)
        {
            DataTable dt = this.dgUserMg.DataSource as DataTable;
            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow dr = dt.DefaultView[dgUserMg.CurrentRowIndex].Row;
                Framework.SqlService.SQLService mSqlService = new Framework.SqlService.SQLService();
                mSqlService.ExeNonQueryByParm(CommandType.Text, "delete from users where userid=@userid", new SqlParameter("@userid", dr["userid"]));
                mSqlService.CloseConn();
                // Rerunning the search with the same filters reloads the grid without the deleted
                // user.
                btnSearch_Click(sender, e);
            }
        }
	}
}
