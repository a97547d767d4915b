/*
 * Read-only, full-window grid showing a DataTable passed in by the caller, closed through its
 * single 确定 menu item.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SmartCodeProSP
{
	public class RegionListForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.DataGrid dgRegion;

		/// <summary>
		/// 列出找到的地区：省名、县市名、区号、邮编
		/// </summary>
		public RegionListForm(DataTable regions)
		{
			InitializeComponent();
			// The grid binds to the caller's table itself, so it shows that table's columns and
			// rows as they stand.
			dgRegion.DataSource = regions;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.dgRegion = new System.Windows.Forms.DataGrid();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();

			this.dgRegion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgRegion.ReadOnly = true;
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.menuItem1.Text = "确定";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			this.ClientSize = new System.Drawing.Size(176, 220);
			this.Controls.Add(this.dgRegion);
			this.Menu = this.mainMenu1;
			this.Text = "地区列表";
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
