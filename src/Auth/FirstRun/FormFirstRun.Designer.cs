using System;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.UIControls;

namespace TestUI.Main.Auth.FirstRun
{
    public partial class FormFirstRun : Form
    {
        private TextBoxLabel txtCompanyName;
        private Button btnCancel;
        private Button btnOK;
        private TextBoxLabel txtCompanyAddress;
        private TextBoxLabel txtCompanyPhone;
        private TextBoxLabel txtCompanyFax;
        private TextBoxLabel txtCompanyWeb;
        private TextBoxLabel txtCompanyEMail;

        #region Designer Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        /// <summary>
        ///IDE DESIGNER</summary>
        private void InitializeComponent()
        {
            this.txtCompanyName = new JA.Framework.UIControls.TextBoxLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtCompanyAddress = new JA.Framework.UIControls.TextBoxLabel();
            this.txtCompanyPhone = new JA.Framework.UIControls.TextBoxLabel();
            this.txtCompanyFax = new JA.Framework.UIControls.TextBoxLabel();
            this.txtCompanyWeb = new JA.Framework.UIControls.TextBoxLabel();
            this.txtCompanyEMail = new JA.Framework.UIControls.TextBoxLabel();
            this.SuspendLayout();
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Caption = "Nombre";
            this.txtCompanyName.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCompanyName.HideSelection = true;
            this.txtCompanyName.Location = new System.Drawing.Point(16, 16);
            this.txtCompanyName.MaxLength = 32767;
            this.txtCompanyName.Multiline = false;
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.PasswordChar = '\0';
            this.txtCompanyName.PercentageLabel = 30;
            this.txtCompanyName.Position = JA.Framework.UIControls.TextBoxPosition.Top;
            this.txtCompanyName.ReadOnly = false;
            this.txtCompanyName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCompanyName.Size = new System.Drawing.Size(284, 36);
            this.txtCompanyName.TabIndex = 0;
            this.txtCompanyName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCompanyName.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCompanyName.UseSystemPasswordChar = false;
            this.txtCompanyName.WordWrap = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(228, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 28);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(144, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 28);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // txtCompanyAddress
            // 
            this.txtCompanyAddress.Caption = "Dirección";
            this.txtCompanyAddress.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCompanyAddress.HideSelection = true;
            this.txtCompanyAddress.Location = new System.Drawing.Point(15, 60);
            this.txtCompanyAddress.MaxLength = 32767;
            this.txtCompanyAddress.Multiline = false;
            this.txtCompanyAddress.Name = "txtCompanyAddress";
            this.txtCompanyAddress.PasswordChar = '\0';
            this.txtCompanyAddress.PercentageLabel = 30;
            this.txtCompanyAddress.Position = JA.Framework.UIControls.TextBoxPosition.Top;
            this.txtCompanyAddress.ReadOnly = false;
            this.txtCompanyAddress.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCompanyAddress.Size = new System.Drawing.Size(284, 36);
            this.txtCompanyAddress.TabIndex = 1;
            this.txtCompanyAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCompanyAddress.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCompanyAddress.UseSystemPasswordChar = false;
            this.txtCompanyAddress.WordWrap = true;
            // 
            // txtCompanyPhone
            // 
            this.txtCompanyPhone.Caption = "Teléfono";
            this.txtCompanyPhone.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCompanyPhone.HideSelection = true;
            this.txtCompanyPhone.Location = new System.Drawing.Point(15, 104);
            this.txtCompanyPhone.MaxLength = 32767;
            this.txtCompanyPhone.Multiline = false;
            this.txtCompanyPhone.Name = "txtCompanyPhone";
            this.txtCompanyPhone.PasswordChar = '\0';
            this.txtCompanyPhone.PercentageLabel = 30;
            this.txtCompanyPhone.Position = JA.Framework.UIControls.TextBoxPosition.Top;
            this.txtCompanyPhone.ReadOnly = false;
            this.txtCompanyPhone.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCompanyPhone.Size = new System.Drawing.Size(284, 36);
            this.txtCompanyPhone.TabIndex = 2;
            this.txtCompanyPhone.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCompanyPhone.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCompanyPhone.UseSystemPasswordChar = false;
            this.txtCompanyPhone.WordWrap = true;
            // 
            // txtCompanyFax
            // 
            this.txtCompanyFax.Caption = "Fax";
            this.txtCompanyFax.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCompanyFax.HideSelection = true;
            this.txtCompanyFax.Location = new System.Drawing.Point(15, 148);
            this.txtCompanyFax.MaxLength = 32767;
            this.txtCompanyFax.Multiline = false;
            this.txtCompanyFax.Name = "txtCompanyFax";
            this.txtCompanyFax.PasswordChar = '\0';
            this.txtCompanyFax.PercentageLabel = 30;
            this.txtCompanyFax.Position = JA.Framework.UIControls.TextBoxPosition.Top;
            this.txtCompanyFax.ReadOnly = false;
            this.txtCompanyFax.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCompanyFax.Size = new System.Drawing.Size(284, 36);
            this.txtCompanyFax.TabIndex = 3;
            this.txtCompanyFax.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCompanyFax.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCompanyFax.UseSystemPasswordChar = false;
            this.txtCompanyFax.WordWrap = true;
            // 
            // txtCompanyWeb
            // 
            this.txtCompanyWeb.Caption = "Página Web";
            this.txtCompanyWeb.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCompanyWeb.HideSelection = true;
            this.txtCompanyWeb.Location = new System.Drawing.Point(15, 192);
            this.txtCompanyWeb.MaxLength = 32767;
            this.txtCompanyWeb.Multiline = false;
            this.txtCompanyWeb.Name = "txtCompanyWeb";
            this.txtCompanyWeb.PasswordChar = '\0';
            this.txtCompanyWeb.PercentageLabel = 30;
            this.txtCompanyWeb.Position = JA.Framework.UIControls.TextBoxPosition.Top;
            this.txtCompanyWeb.ReadOnly = false;
            this.txtCompanyWeb.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCompanyWeb.Size = new System.Drawing.Size(284, 36);
            this.txtCompanyWeb.TabIndex = 4;
            this.txtCompanyWeb.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCompanyWeb.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCompanyWeb.UseSystemPasswordChar = false;
            this.txtCompanyWeb.WordWrap = true;
            // 
            // txtCompanyEMail
            // 
            this.txtCompanyEMail.Caption = "EMail";
            this.txtCompanyEMail.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCompanyEMail.HideSelection = true;
            this.txtCompanyEMail.Location = new System.Drawing.Point(15, 236);
            this.txtCompanyEMail.MaxLength = 32767;
            this.txtCompanyEMail.Multiline = false;
            this.txtCompanyEMail.Name = "txtCompanyEMail";
            this.txtCompanyEMail.PasswordChar = '\0';
            this.txtCompanyEMail.PercentageLabel = 30;
            this.txtCompanyEMail.Position = JA.Framework.UIControls.TextBoxPosition.Top;
            this.txtCompanyEMail.ReadOnly = false;
            this.txtCompanyEMail.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtCompanyEMail.Size = new System.Drawing.Size(284, 36);
            this.txtCompanyEMail.TabIndex = 5;
            this.txtCompanyEMail.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtCompanyEMail.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtCompanyEMail.UseSystemPasswordChar = false;
            this.txtCompanyEMail.WordWrap = true;
            // 
            // FormFirstRun
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(315, 339);
            this.ControlBox = false;
            this.Controls.Add(this.txtCompanyEMail);
            this.Controls.Add(this.txtCompanyWeb);
            this.Controls.Add(this.txtCompanyFax);
            this.Controls.Add(this.txtCompanyPhone);
            this.Controls.Add(this.txtCompanyAddress);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtCompanyName);
            this.Name = "FormFirstRun";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Datos de la Compañía";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
