/*
 * Lays out a 50-pixel bottom bar under a filling panel, centred on the parent window.
 */
using System;
using System.Windows.Forms;

namespace DalviVel.BaseFormLibrary
{
	/// <summary>
	/// Base of the single-record dialogs: the fields go in plclassFill, and plclassBottom holds
	/// the 保存 and 关闭 buttons, whose Click the dialog wires itself.
	/// </summary>
	public class BaseForm_Single : Form
	{
		protected System.Windows.Forms.Panel plclassFill;
		protected System.Windows.Forms.Panel plclassBottom;
		protected System.Windows.Forms.Button btnSave;
		protected System.Windows.Forms.Button btnClose;

		public BaseForm_Single()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// Added last, the bottom bar docks first, so the fill panel gets only the space above it.
		/// </summary>
		private void InitializeComponent()
		{
			this.plclassFill = new System.Windows.Forms.Panel();
			this.plclassBottom = new System.Windows.Forms.Panel();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.plclassBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// plclassFill
			// 
			this.plclassFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plclassFill.Name = "plclassFill";
			this.plclassFill.TabIndex = 0;
			// 
			// plclassBottom
			// 
			this.plclassBottom.Controls.Add(this.btnSave);
			this.plclassBottom.Controls.Add(this.btnClose);
			this.plclassBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.plclassBottom.Name = "plclassBottom";
			this.plclassBottom.Size = new System.Drawing.Size(292, 50);
			this.plclassBottom.TabIndex = 1;
			// 
			// btnSave
			// 
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = "保存";
			// 
			// btnClose
			// 
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "关闭";
			// 
			// BaseForm_Single
			// 
			this.Controls.Add(this.plclassFill);
			this.Controls.Add(this.plclassBottom);
			this.Name = "BaseForm_Single";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.plclassBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
