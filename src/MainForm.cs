/*
 * Main window of the program: a text box and a 查询 menu whose seven items each pass the box's text,
 * as typed, to one SearchEngin lookup, which shows its own result. dbPath and splash are static
 * and shared with SearchEngin.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SmartCodeProSP
{
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 数据库文件所在的文件夹，以分隔符结尾，SearchEngin在其后直接接文件名
		/// </summary>
		public static string dbPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db") + Path.DirectorySeparatorChar;

		/// <summary>
		/// 查找时SearchEngin显示和隐藏的提示窗体
		/// </summary>
		public static Splash splash = new Splash();

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuMobile;
		private System.Windows.Forms.MenuItem menuCity;
		private System.Windows.Forms.MenuItem menuProvince;
		private System.Windows.Forms.MenuItem menuPhone;
		private System.Windows.Forms.MenuItem menuPost;
		private System.Windows.Forms.MenuItem menuSFZ;
		private System.Windows.Forms.MenuItem menuIP;
		private System.Windows.Forms.TextBox txtInput;

		public MainForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// The order given to AddRange fixes each item's index under 查询, and SearchEnginTests picks
		/// items by that index.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtInput = new System.Windows.Forms.TextBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuMobile = new System.Windows.Forms.MenuItem();
			this.menuCity = new System.Windows.Forms.MenuItem();
			this.menuProvince = new System.Windows.Forms.MenuItem();
			this.menuPhone = new System.Windows.Forms.MenuItem();
			this.menuPost = new System.Windows.Forms.MenuItem();
			this.menuSFZ = new System.Windows.Forms.MenuItem();
			this.menuIP = new System.Windows.Forms.MenuItem();

			this.txtInput.Location = new System.Drawing.Point(8, 32);
			this.txtInput.Size = new System.Drawing.Size(160, 22);
			this.txtInput.Text = "";
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.menuItem1.Text = "查询";
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuMobile, this.menuCity, this.menuProvince, this.menuPhone,
				this.menuPost, this.menuSFZ, this.menuIP });
			this.menuMobile.Text = "手机号码";
			this.menuMobile.Click += new System.EventHandler(this.menuMobile_Click);
			this.menuCity.Text = "城市";
			this.menuCity.Click += new System.EventHandler(this.menuCity_Click);
			this.menuProvince.Text = "省份";
			this.menuProvince.Click += new System.EventHandler(this.menuProvince_Click);
			this.menuPhone.Text = "电话区号";
			this.menuPhone.Click += new System.EventHandler(this.menuPhone_Click);
			this.menuPost.Text = "邮政编码";
			this.menuPost.Click += new System.EventHandler(this.menuPost_Click);
			this.menuSFZ.Text = "身份证";
			this.menuSFZ.Click += new System.EventHandler(this.menuSFZ_Click);
			this.menuIP.Text = "IP地址";
			this.menuIP.Click += new System.EventHandler(this.menuIP_Click);
			this.ClientSize = new System.Drawing.Size(176, 220);
			this.Controls.Add(this.txtInput);
			this.Menu = this.mainMenu1;
			this.Text = "SmartCodePro";
		}

		/// <summary>
		/// Windows Forms needs its UI thread to be a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}

		#region 查询菜单
		private void menuMobile_Click(object sender, System.EventArgs e)
		{
			// The text goes over untrimmed and unchecked; refusing bad input happens inside
			// SearchEngin.
			SearchEngin.SearchMobile(txtInput.Text);
		}

		private void menuCity_Click(object sender, System.EventArgs e)
		{
			SearchEngin.SearchCity(txtInput.Text);
		}

		private void menuProvince_Click(object sender, System.EventArgs e)
		{
			SearchEngin.SearchProvince(txtInput.Text);
		}

		private void menuPhone_Click(object sender, System.EventArgs e)
		{
			SearchEngin.SearchPhone(txtInput.Text);
		}

		private void menuPost_Click(object sender, System.EventArgs e)
		{
			SearchEngin.SearchPost(txtInput.Text);
		}

		private void menuSFZ_Click(object sender, System.EventArgs e)
		{
			SearchEngin.SearchSFZ(txtInput.Text);
		}

		private void menuIP_Click(object sender, System.EventArgs e)
		{
			SearchEngin.SearchIP(txtInput.Text);
		}
		#endregion
	}
}
