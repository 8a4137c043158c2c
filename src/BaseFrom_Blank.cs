/*
 * Lays out a 48-pixel title bar, titled in bold 14-point type, over a panel filling the rest.
 */
using System;
using System.Windows.Forms;

namespace DalviVel.BaseFormLibrary
{
	/// <summary>
	/// Base of the blank screens: plbaseTop holds the title label lbbaseTitile, and plbaseFill
	/// takes the rest of the window for the screen's own controls.
	/// </summary>
	public class BaseFrom_Blank : Form
	{
		protected System.Windows.Forms.Panel plbaseTop;
		protected System.Windows.Forms.Panel plbaseFill;
		protected System.Windows.Forms.Label lbbaseTitile;

		public BaseFrom_Blank()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// plbaseTop is added last, so it docks first and plbaseFill fills the space below it.
		/// </summary>
		private void InitializeComponent()
		{
			this.plbaseTop = new System.Windows.Forms.Panel();
			this.plbaseFill = new System.Windows.Forms.Panel();
			this.lbbaseTitile = new System.Windows.Forms.Label();
			this.plbaseTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// plbaseTop
			// 
			this.plbaseTop.Controls.Add(this.lbbaseTitile);
			this.plbaseTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.plbaseTop.Name = "plbaseTop";
			this.plbaseTop.Size = new System.Drawing.Size(292, 48);
			this.plbaseTop.TabIndex = 0;
			// 
			// plbaseFill
			// 
			this.plbaseFill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plbaseFill.Name = "plbaseFill";
			this.plbaseFill.TabIndex = 1;
			// 
			// lbbaseTitile
			// 
			this.lbbaseTitile.AutoSize = true;
			this.lbbaseTitile.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 14F, System.Drawing.FontStyle.Bold);
			this.lbbaseTitile.Name = "lbbaseTitile";
			// 
			// BaseFrom_Blank
			// 
			this.Controls.Add(this.plbaseFill);
			this.Controls.Add(this.plbaseTop);
			this.Name = "BaseFrom_Blank";
			this.plbaseTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
