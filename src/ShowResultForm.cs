/*
 * Shows a formatted result string in a disabled multiline text box inside a form whose single 确定
 * menu item closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmartCodeProSP
{
	public class ShowResultForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		public System.Windows.Forms.TextBox txtShow;
		
		public ShowResultForm()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Chains to the parameterless constructor first, so txtShow exists before its Text is set.
		/// </summary>
		public ShowResultForm(string result) : this()
		{
			txtShow.Text = result;
		}
		
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.txtShow = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();

            this.txtShow.Enabled = false;
            this.txtShow.Multiline = true;
            this.txtShow.Size = new System.Drawing.Size(175, 180);
            this.txtShow.Text = "";
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.menuItem1.Text = "确定";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            this.Controls.Add(this.txtShow);
            this.Menu = this.mainMenu1;
            this.Text = "结果显示";

		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
