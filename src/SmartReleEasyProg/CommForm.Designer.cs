namespace SmartReleEasyProg
{
  partial class CommForm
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

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.MainLabel = new System.Windows.Forms.Label();
      this.MainProgressBar = new System.Windows.Forms.ProgressBar();
      this.serialPort = new System.IO.Ports.SerialPort(this.components);
      this.SuspendLayout();
      // 
      // MainLabel
      // 
      this.MainLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.MainLabel.Location = new System.Drawing.Point(12, 10);
      this.MainLabel.Name = "MainLabel";
      this.MainLabel.Size = new System.Drawing.Size(290, 13);
      this.MainLabel.TabIndex = 5;
      this.MainLabel.Text = "Zápis";
      this.MainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // MainProgressBar
      // 
      this.MainProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.MainProgressBar.Location = new System.Drawing.Point(12, 37);
      this.MainProgressBar.Name = "MainProgressBar";
      this.MainProgressBar.Size = new System.Drawing.Size(290, 23);
      this.MainProgressBar.Step = 5;
      this.MainProgressBar.TabIndex = 6;
      this.MainProgressBar.Value = 100;
      // 
      // CommForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(314, 72);
      this.Controls.Add(this.MainProgressBar);
      this.Controls.Add(this.MainLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CommForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Průběh komunikace";
      this.Shown += new System.EventHandler(this.CommForm_Shown);
      this.ResumeLayout(false);
    }

    public System.Windows.Forms.ProgressBar MainProgressBar;
    public System.Windows.Forms.Label MainLabel;
    public System.IO.Ports.SerialPort serialPort;
  }
}
