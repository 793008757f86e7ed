namespace MIRETOR
{
    partial class frmOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnReissue = new System.Windows.Forms.Button();
            this.btnRevalidation = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnReissue
            // 
            this.btnReissue.Location = new System.Drawing.Point(24, 20);
            this.btnReissue.Name = "btnReissue";
            this.btnReissue.Size = new System.Drawing.Size(220, 32);
            this.btnReissue.TabIndex = 0;
            this.btnReissue.Text = "Ticket ReIssue";
            this.btnReissue.UseVisualStyleBackColor = true;
            this.btnReissue.Click += new System.EventHandler(this.btnReissue_Click);
            // 
            // btnRevalidation
            // 
            this.btnRevalidation.Location = new System.Drawing.Point(24, 62);
            this.btnRevalidation.Name = "btnRevalidation";
            this.btnRevalidation.Size = new System.Drawing.Size(220, 32);
            this.btnRevalidation.TabIndex = 1;
            this.btnRevalidation.Text = "Ticket Revalidation";
            this.btnRevalidation.UseVisualStyleBackColor = true;
            this.btnRevalidation.Click += new System.EventHandler(this.btnRevalidation_Click);
            // 
            // frmOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 114);
            this.Controls.Add(this.btnReissue);
            this.Controls.Add(this.btnRevalidation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MIRETOR";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnReissue;
        private System.Windows.Forms.Button btnRevalidation;
    }
}
