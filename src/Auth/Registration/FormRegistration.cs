/*
 * Shows a dialog with the licence controller's installation code, read-only, and a box for the
 * serial. OK and Cancel close it with their DialogResult, also reached with Enter and Escape, and
 * the caller reads Serial afterwards.
 */
using System.Windows.Forms;
using JA.Framework.Controller;

namespace TestUI.Main.Auth.Registration
{
    public class FormRegistration : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private Button btnOK;
        private JA.Framework.UIControls.TextBoxLabel txtSerial;
        private JA.Framework.UIControls.TextBoxLabel txtInstallCode;

        public FormRegistration()
        {
            InitializeComponent();
            
            // Set after InitializeComponent has created the box.
            txtInstallCode.Text = GlobalController.Instance.LicenceController.InstallationCode;
        }

        /// <summary>
        /// Reads or presets the serial box; nothing here checks its value.
        /// </summary>
        public string Serial
        {
            get
            {
                return txtSerial.Text;
            }
            set
            {
                txtSerial.Text = value;
            }
        }

        #region Dispose
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtSerial = new JA.Framework.UIControls.TextBoxLabel();
            this.txtInstallCode = new JA.Framework.UIControls.TextBoxLabel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(356, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 28);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(272, 116);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 28);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // txtSerial
            // 
            this.txtSerial.Caption = "Ingrese su número de registro";
            this.txtSerial.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSerial.HideSelection = true;
            this.txtSerial.Location = new System.Drawing.Point(12, 60);
            this.txtSerial.MaxLength = 32767;
            this.txtSerial.Multiline = false;
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.PasswordChar = '\0';
            this.txtSerial.PercentageLabel = 30;
            this.txtSerial.Position = JA.Framework.UIControls.TextBoxPosition.Vertical;
            this.txtSerial.ReadOnly = false;
            this.txtSerial.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtSerial.Size = new System.Drawing.Size(416, 36);
            this.txtSerial.TabIndex = 4;
            this.txtSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtSerial.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.StringVarChar;
            this.txtSerial.UseSystemPasswordChar = false;
            this.txtSerial.WordWrap = true;
            // 
            // txtInstallCode
            // 
            this.txtInstallCode.Caption = "Código de Instalación";
            this.txtInstallCode.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstallCode.HideSelection = true;
            this.txtInstallCode.Location = new System.Drawing.Point(12, 12);
            this.txtInstallCode.MaxLength = 32767;
            this.txtInstallCode.Multiline = false;
            this.txtInstallCode.Name = "txtInstallCode";
            this.txtInstallCode.PasswordChar = '\0';
            this.txtInstallCode.PercentageLabel = 30;
            this.txtInstallCode.Position = JA.Framework.UIControls.TextBoxPosition.Horizontal;
            this.txtInstallCode.ReadOnly = true;
            this.txtInstallCode.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtInstallCode.Size = new System.Drawing.Size(416, 20);
            this.txtInstallCode.TabIndex = 7;
            this.txtInstallCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtInstallCode.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.StringVarChar;
            this.txtInstallCode.UseSystemPasswordChar = false;
            this.txtInstallCode.WordWrap = true;
            // 
            // FormRegistration
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 151);
            this.ControlBox = false;
            this.Controls.Add(this.txtInstallCode);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtSerial);
            this.Name = "FormRegistration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Registración";
            this.ResumeLayout(false);
        }
        #endregion

    }
}
