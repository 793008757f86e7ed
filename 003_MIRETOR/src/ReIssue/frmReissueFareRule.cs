/*
 * Shows, in a fixed-size read-only dialog centred on its parent, one grid row per fare passed in,
 * with the fare basis in the first column and its fare display command filling the rest of the
 * width.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MIRETOR;

namespace ReIssue
{
    /// <summary>
    /// Lists the fare rules the change-fee search found: each fare basis with the fare display
    /// command that found its rule.
    /// </summary>
    public partial class frmReissueFareRule : Form
    {
        /// <summary>
        /// Rows keep the order of the list. An empty list leaves the grid empty, and because
        /// AllowUserToAddRows is off, no blank entry row is shown.
        /// </summary>
        public frmReissueFareRule(List<FareDspl> lstFareDspl)
        {
            InitializeComponent();
            // Rows are filled by hand: bound by name, the column would show fdCommand, not FDCommand.
            foreach (FareDspl fare in lstFareDspl)
                grdFareRule.Rows.Add(fare.FB, fare.FDCommand);
        }

        private System.ComponentModel.IContainer components = null;
        private DataGridView grdFareRule;
        private DataGridViewTextBoxColumn colFB;
        private DataGridViewTextBoxColumn colFDCommand;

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
            this.grdFareRule = new System.Windows.Forms.DataGridView();
            this.colFB = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFDCommand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdFareRule)).BeginInit();
            this.SuspendLayout();
            // 
            // grdFareRule
            // 
            this.grdFareRule.AllowUserToAddRows = false;
            this.grdFareRule.AllowUserToDeleteRows = false;
            this.grdFareRule.AutoGenerateColumns = false;
            this.grdFareRule.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdFareRule.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFB,
            this.colFDCommand});
            this.grdFareRule.Location = new System.Drawing.Point(12, 12);
            this.grdFareRule.Name = "grdFareRule";
            this.grdFareRule.ReadOnly = true;
            this.grdFareRule.RowHeadersVisible = false;
            this.grdFareRule.Size = new System.Drawing.Size(660, 300);
            this.grdFareRule.TabIndex = 0;
            // 
            // colFB
            // 
            this.colFB.HeaderText = "Fare Basis";
            this.colFB.Name = "colFB";
            this.colFB.ReadOnly = true;
            this.colFB.Width = 150;
            // 
            // colFDCommand
            // 
            this.colFDCommand.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFDCommand.HeaderText = "Fare Rule Command";
            this.colFDCommand.Name = "colFDCommand";
            this.colFDCommand.ReadOnly = true;
            // 
            // frmReissueFareRule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 324);
            this.Controls.Add(this.grdFareRule);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmReissueFareRule";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fare Rules";
            ((System.ComponentModel.ISupportInitialize)(this.grdFareRule)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
