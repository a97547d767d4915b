/*
 * Maximized form showing a fixed title and a caption label that Show(string) sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SmartCodeProSP {
	public class Splash : System.Windows.Forms.Form {
		
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label lblCaption;

		public Splash() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.lblCaption = new System.Windows.Forms.Label();

			this.label1.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
			this.label1.Location = new System.Drawing.Point(11, 32);
			this.label1.Size = new System.Drawing.Size(152, 22);
			this.label1.Text = "SmartCodePro";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCaption.Location = new System.Drawing.Point(8, 80);
			this.lblCaption.Size = new System.Drawing.Size(160, 22);
			this.lblCaption.Text = "Loading...";
			this.lblCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.ClientSize = new System.Drawing.Size(176, 220);
			
            this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.label1);
			this.Text = "Splash";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        }

		public void Show(string caption)
		{
			base.Show();
			this.lblCaption.Text = caption;
			// Refresh repaints immediately rather than waiting for the message loop, so the
			// caption appears before the caller continues.
			this.Refresh();
		}
    }
}
