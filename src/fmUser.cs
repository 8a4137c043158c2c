/*
 * Shows a dialog for adding or editing one row of the users table. The caller sets amState to
 * "State_Add" or "State_Mod", and SelfId when editing, before the form loads. On Load,
 * InitializeUIData either clears SelfId or reads that user's row into the fields. Save checks that
 * the two password boxes match, then gives the plclassFill panel to SqlCommandService to build an
 * insert, or an update limited to that userid. It runs the statement through SQLService with
 * IsTrans set and closes the form; an exception is shown in a message box and leaves the form
 * open.
 */
namespace DalviVel.UserMgr
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using Framework.SqlService;
    using DalviVel.SqlUIService;

	/// <summary>
	/// fmUser 的摘要说明。
	/// </summary>
	public class fmUser : DalviVel.BaseFormLibrary.BaseForm_Single
	{
		/// <summary>
		/// Chooses the mode, "State_Add" or "State_Mod". Any other value, including the empty
		/// default, loads nothing, and Save then does nothing after the password check. It must be
		/// set before the form is shown, because Load reads it.
		/// </summary>
		public string amState ="";
        /// <summary>
        /// userId of the row to edit. Null is treated as empty, and single quotes are doubled
        /// before the value is placed in SQL text.
        /// </summary>
        public string SelfId = "";
		private System.Windows.Forms.MenuItem miDelete;
		private System.Windows.Forms.ContextMenu cmArchit;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox Users_Sex;
		private System.Windows.Forms.TextBox Users_fax;
		private System.Windows.Forms.TextBox Users_DisplayName;
		private System.Windows.Forms.TextBox Users_Password;
		private System.Windows.Forms.TextBox Unknow_Comfir;
		private System.Windows.Forms.TextBox Users_Email;
		private System.Windows.Forms.TextBox Users_Des;
		private System.Windows.Forms.CheckBox Users_userStatus;
		private System.Windows.Forms.TextBox Users_UserName;
		private System.Windows.Forms.TextBox Users_PhoneNbr;

		private System.ComponentModel.IContainer components = null;
	
		public fmUser()
		{
				InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	
		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.miDelete = new System.Windows.Forms.MenuItem();
            this.cmArchit = new System.Windows.Forms.ContextMenu();
            this.Users_UserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Users_DisplayName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.Users_Password = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.Unknow_Comfir = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.Users_PhoneNbr = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Users_Email = new System.Windows.Forms.TextBox();
            this.Users_fax = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.Users_Sex = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.Users_Des = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Users_userStatus = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.plclassFill.SuspendLayout();
            this.plclassBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(344, 16);
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(240, 16);
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // plclassFill
            // 
            this.plclassFill.Controls.Add(this.Users_userStatus);
            this.plclassFill.Controls.Add(this.groupBox2);
            this.plclassFill.Controls.Add(this.groupBox1);
            this.plclassFill.Controls.Add(this.Users_Des);
            this.plclassFill.Controls.Add(this.label10);
            this.plclassFill.Controls.Add(this.Users_Sex);
            this.plclassFill.Controls.Add(this.Users_UserName);
            this.plclassFill.Controls.Add(this.label3);
            this.plclassFill.Controls.Add(this.label2);
            this.plclassFill.Controls.Add(this.Users_DisplayName);
            this.plclassFill.Controls.Add(this.label4);
            this.plclassFill.Controls.Add(this.Users_Password);
            this.plclassFill.Controls.Add(this.label5);
            this.plclassFill.Controls.Add(this.Unknow_Comfir);
            this.plclassFill.Controls.Add(this.label16);
            this.plclassFill.Controls.Add(this.Users_PhoneNbr);
            this.plclassFill.Controls.Add(this.Users_Email);
            this.plclassFill.Controls.Add(this.Users_fax);
            this.plclassFill.Controls.Add(this.label9);
            this.plclassFill.Controls.Add(this.label6);
            this.plclassFill.Controls.Add(this.label15);
            this.plclassFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plclassFill.Name = "plclassFill";
            this.plclassFill.Size = new System.Drawing.Size(434, 360);
            // 
            // plclassBottom
            // 
            this.plclassBottom.Controls.Add(this.groupBox3);
            this.plclassBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plclassBottom.Location = new System.Drawing.Point(0, 360);
            this.plclassBottom.Name = "plclassBottom";
            this.plclassBottom.Size = new System.Drawing.Size(434, 50);
            this.plclassBottom.Controls.SetChildIndex(this.btnSave, 0);
            this.plclassBottom.Controls.SetChildIndex(this.btnClose, 0);
            this.plclassBottom.Controls.SetChildIndex(this.groupBox3, 0);
            // 
            // miDelete
            // 
            this.miDelete.Index = 0;
            this.miDelete.Text = "删除";
            // 
            // cmArchit
            // 
            this.cmArchit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDelete});
            // 
            // Users_UserName
            // 
            this.Users_UserName.Location = new System.Drawing.Point(96, 11);
            this.Users_UserName.MaxLength = 64;
            this.Users_UserName.Name = "Users_UserName";
            this.Users_UserName.Size = new System.Drawing.Size(160, 21);
            this.Users_UserName.TabIndex = 48;
            this.Users_UserName.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 20);
            this.label3.TabIndex = 51;
            this.label3.Text = "工号：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 23);
            this.label2.TabIndex = 49;
            this.label2.Text = "姓名：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Users_DisplayName
            // 
            this.Users_DisplayName.Location = new System.Drawing.Point(96, 44);
            this.Users_DisplayName.MaxLength = 128;
            this.Users_DisplayName.Name = "Users_DisplayName";
            this.Users_DisplayName.Size = new System.Drawing.Size(160, 21);
            this.Users_DisplayName.TabIndex = 50;
            this.Users_DisplayName.Text = "";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 240);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 23);
            this.label4.TabIndex = 53;
            this.label4.Text = "密码：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Users_Password
            // 
            this.Users_Password.Location = new System.Drawing.Point(96, 240);
            this.Users_Password.MaxLength = 40;
            this.Users_Password.Name = "Users_Password";
            this.Users_Password.PasswordChar = '*';
            this.Users_Password.Size = new System.Drawing.Size(320, 21);
            this.Users_Password.TabIndex = 54;
            this.Users_Password.Text = "";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 268);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 23);
            this.label5.TabIndex = 55;
            this.label5.Text = "确认密码：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Unknow_Comfir
            // 
            this.Unknow_Comfir.Location = new System.Drawing.Point(96, 270);
            this.Unknow_Comfir.MaxLength = 40;
            this.Unknow_Comfir.Name = "Unknow_Comfir";
            this.Unknow_Comfir.PasswordChar = '*';
            this.Unknow_Comfir.Size = new System.Drawing.Size(320, 21);
            this.Unknow_Comfir.TabIndex = 56;
            this.Unknow_Comfir.Text = "";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(16, 128);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 23);
            this.label16.TabIndex = 65;
            this.label16.Text = "联系电话：";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Users_PhoneNbr
            // 
            this.Users_PhoneNbr.Location = new System.Drawing.Point(96, 128);
            this.Users_PhoneNbr.MaxLength = 32;
            this.Users_PhoneNbr.Name = "Users_PhoneNbr";
            this.Users_PhoneNbr.Size = new System.Drawing.Size(320, 21);
            this.Users_PhoneNbr.TabIndex = 64;
            this.Users_PhoneNbr.Text = "";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(16, 192);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(80, 23);
            this.label15.TabIndex = 63;
            this.label15.Text = "用户传真：";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 160);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 23);
            this.label6.TabIndex = 57;
            this.label6.Text = "Email地址：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Users_Email
            // 
            this.Users_Email.Location = new System.Drawing.Point(96, 160);
            this.Users_Email.MaxLength = 64;
            this.Users_Email.Name = "Users_Email";
            this.Users_Email.Size = new System.Drawing.Size(320, 21);
            this.Users_Email.TabIndex = 58;
            this.Users_Email.Text = "";
            // 
            // Users_fax
            // 
            this.Users_fax.Location = new System.Drawing.Point(96, 192);
            this.Users_fax.MaxLength = 128;
            this.Users_fax.Name = "Users_fax";
            this.Users_fax.Size = new System.Drawing.Size(320, 21);
            this.Users_fax.TabIndex = 60;
            this.Users_fax.Text = "";
            this.Users_fax.TextChanged += new System.EventHandler(this.Users_fax_TextChanged);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 72);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 23);
            this.label9.TabIndex = 61;
            this.label9.Text = "描述：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Users_Sex
            // 
            this.Users_Sex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Users_Sex.Items.AddRange(new object[] {
            "男",
            "女"});
            this.Users_Sex.Location = new System.Drawing.Point(328, 12);
            this.Users_Sex.Name = "Users_Sex";
            this.Users_Sex.Size = new System.Drawing.Size(80, 20);
            this.Users_Sex.TabIndex = 69;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(272, 12);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 20);
            this.label10.TabIndex = 70;
            this.label10.Text = "性别：";
            // 
            // Users_Des
            // 
            this.Users_Des.Location = new System.Drawing.Point(96, 72);
            this.Users_Des.MaxLength = 128;
            this.Users_Des.Name = "Users_Des";
            this.Users_Des.Size = new System.Drawing.Size(320, 21);
            this.Users_Des.TabIndex = 71;
            this.Users_Des.Text = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(16, 104);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 8);
            this.groupBox1.TabIndex = 72;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(16, 224);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(400, 8);
            this.groupBox2.TabIndex = 73;
            this.groupBox2.TabStop = false;
            // 
            // Users_userStatus
            // 
            this.Users_userStatus.Location = new System.Drawing.Point(24, 312);
            this.Users_userStatus.Name = "Users_userStatus";
            this.Users_userStatus.TabIndex = 74;
            this.Users_userStatus.Text = "启用";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(29, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(400, 8);
            this.groupBox3.TabIndex = 76;
            this.groupBox3.TabStop = false;
            // 
            // fmUser
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(434, 410);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmUser";
            this.Load += new System.EventHandler(this.fmUser_Load);
            this.plclassFill.ResumeLayout(false);
            this.plclassBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void StateAddUI()
		{
            // Add mode starts with blank fields, so only the key is cleared.
            SelfId = "";
		}

        private void StateModUI()
        {
            // Doubling single quotes turns, for example, O'Neil into O''Neil inside the literal.
            // If no row matches, every field stays blank.
            DataTable dtTemp = SQLService.Query("select * from users  where userId='" + (SelfId ?? "").Replace("'", "''") + "'", "Users");
            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                Users_UserName.Text = dtTemp.Rows[0]["UserName"].ToString();
                Users_DisplayName.Text = dtTemp.Rows[0]["DisplayName"].ToString();
                Users_Des.Text = dtTemp.Rows[0]["Des"].ToString();
                    Users_PhoneNbr.Text = dtTemp.Rows[0]["PhoneNbr"].ToString();
                Users_Email.Text = dtTemp.Rows[0]["Email"].ToString();							//电子邮件
                Users_fax.Text = dtTemp.Rows[0]["fax"].ToString();									//Fax
                // The stored password fills both boxes, so an edit that leaves it unchanged passes
                // the match check in btnSave_Click.
                Users_Password.Text = Unknow_Comfir.Text = dtTemp.Rows[0]["Password"].ToString();
                // IndexOf returns -1 when the stored sex is neither "男" nor "女", and SelectedIndex -1
                // clears the selection rather than throwing.
                Users_Sex.SelectedIndex = Users_Sex.Items.IndexOf(dtTemp.Rows[0]["sex"].ToString());
                // Only the text "1" checks the box; any other value, including a null column,
                // leaves it unchecked.
                Users_userStatus.Checked = dtTemp.Rows[0]["userStatus"].ToString() == "1";
            }
        }
        /// <summary>
        /// 初始化界面数据
        /// </summary>
        private void InitializeUIData(string iamState)
        {
            // Any other state leaves the form as the designer built it.
            if (iamState == "State_Add")
                StateAddUI();
            else if (iamState == "State_Mod")
                StateModUI();
        }
   
        //修改状态更新
        private void UpdateStateMod()
        {
            {
                // The builder is given the panel that holds the Users_ fields, and the WHERE text
                // limits the update to the row loaded in StateModUI.
                SqlCommandService sqlCommandService = new SqlCommandService(plclassFill);
                sqlCommandService.sqlWhereStr = "userid='" + (SelfId ?? "").Replace("'", "''") + "'";
                sqlCommandService.cmdType = "update";
                sqlCommandService.tableName = "users";
                sqlCommandService.SetSqlCommand();

                SQLService sqlService = new SQLService();
                sqlService.IsTrans = true;
                sqlService.ExeNonQueryByParm(CommandType.Text, sqlCommandService.sqlStr, sqlCommandService.sqlPara);
                sqlService.CloseConn();
            }
            // Reached only when the statement ran without throwing; otherwise btnSave_Click
            // reports the error and the form stays open.
            this.Close();
        }
        //添加
        private void UpdateStateAdd()
        {
            {
                SqlCommandService sqlCommandService = new SqlCommandService(plclassFill);
                // An insert needs no WHERE clause, so it is set empty.
                sqlCommandService.sqlWhereStr = "";
                sqlCommandService.cmdType = "Insert";
                sqlCommandService.tableName = "users";
                sqlCommandService.SetSqlCommand();

                SQLService sqlService = new SQLService();
                sqlService.IsTrans = true;
                sqlService.ExeNonQueryByParm(CommandType.Text, sqlCommandService.sqlStr, sqlCommandService.sqlPara);
                sqlService.CloseConn();
            }
            this.Close();
        }
		private void Users_fax_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
            try
            {
                // The match check runs before the mode is tested, so a mismatch saves nothing in
                // either mode.
                if (Users_Password.Text != Unknow_Comfir.Text)
                    MessageBox.Show("两次输入的密码不一致！");
                else if (amState == "State_Add")
                    UpdateStateAdd();
                else if (amState == "State_Mod")
                    UpdateStateMod();
            }
            catch(Exception Expt)
            {
                MessageBox.Show("保存失败！"+Expt.Message);
            }
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}


        private void fmUser_Load(object sender, System.EventArgs e)
        {
            // By the time Load runs, the caller has already set amState and SelfId.
            InitializeUIData( amState);
        }
	}
}
