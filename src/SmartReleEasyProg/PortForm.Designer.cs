namespace SmartReleEasyProg
{
  partial class PortForm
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
      this.PortComboBox = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.OkButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // PortComboBox
      // 
      this.PortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.PortComboBox.FormattingEnabled = true;
      this.PortComboBox.Location = new System.Drawing.Point(51, 39);
      this.PortComboBox.Name = "PortComboBox";
      this.PortComboBox.Size = new System.Drawing.Size(75, 21);
      this.PortComboBox.TabIndex = 0;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(55, 18);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(66, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Sériový port:";
      // 
      // OkButton
      // 
      this.OkButton.Location = new System.Drawing.Point(51, 77);
      this.OkButton.Name = "OkButton";
      this.OkButton.Size = new System.Drawing.Size(75, 23);
      this.OkButton.TabIndex = 3;
      this.OkButton.Text = "OK";
      this.OkButton.UseVisualStyleBackColor = true;
      this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
      // 
      // PortForm
      // 
      this.AcceptButton = this.OkButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(173, 112);
      this.Controls.Add(this.OkButton);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.PortComboBox);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PortForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Výběr sériového portu";
      this.Shown += new System.EventHandler(this.PortForm_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button OkButton;
    public System.Windows.Forms.ComboBox PortComboBox;
  }
}
