namespace TestUI.Main.ABM {
    partial class TelefonosABM {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.txtTelefono = new JA.Framework.UIControls.TextBoxLabel();
            this.lvwDataColTelefono = new System.Windows.Forms.ColumnHeader();
            this.pnlDataControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwData
            // 
            this.lvwData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvwDataColTelefono});
            // 
            // pnlDataControls
            // 
            this.pnlDataControls.Controls.Add(this.txtTelefono);
            // 
            // txtTelefono
            // 
            this.txtTelefono.Caption = "Teléfono";
            this.txtTelefono.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtTelefono.HideSelection = true;
            this.txtTelefono.Location = new System.Drawing.Point(16, 20);
            this.txtTelefono.MaxLength = 32767;
            this.txtTelefono.Multiline = false;
            this.txtTelefono.Name = "txtTelefono";
            this.txtTelefono.PasswordChar = '\0';
            this.txtTelefono.PercentageLabel = 30;
            this.txtTelefono.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtTelefono.ReadOnly = false;
            this.txtTelefono.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtTelefono.Size = new System.Drawing.Size(368, 20);
            this.txtTelefono.TabIndex = 1;
            this.txtTelefono.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtTelefono.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtTelefono.UseSystemPasswordChar = false;
            this.txtTelefono.WordWrap = true;
            // 
            // lvwDataColTelefono
            // 
            this.lvwDataColTelefono.Text = "Teléfono";
            this.lvwDataColTelefono.Width = 180;
            // 
            // TelefonosABM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 377);
            this.Name = "TelefonosABM";
            this.Text = "TelefonosABM";
            this.pnlDataControls.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private JA.Framework.UIControls.TextBoxLabel txtTelefono;
        private System.Windows.Forms.ColumnHeader lvwDataColTelefono;
    }
}
