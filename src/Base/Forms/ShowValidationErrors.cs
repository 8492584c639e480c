/*
 * Lists validation failures in a modal dialog, one line per failing property, closed by the
 * Aceptar button.
 */
using System;
using System.Windows.Forms;
using JA.Framework.DTO.Metadata;
using JA.Framework.Resources.Exceptions;

namespace TestUI.Main.Base.Forms
{
    public class ShowValidationErrors : Form
    {
        private System.ComponentModel.IContainer components = null;

        public ShowValidationErrors()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null throws InvalidNullParameterException and an empty set throws
        /// InvalidParameterException. Each item becomes "PropName: cause", and ShowDialog blocks
        /// until the dialog closes. Lines are appended without clearing, so a second call on the
        /// same instance shows both sets.
        /// </summary>
        public void ShowErrors( IDTOPropertyMetadataValidations validations )
        {
            if ( validations == null )
            {
                throw new InvalidNullParameterException( "validations" );
            }

            if ( validations.Count == 0 )
            {
                throw new InvalidParameterException( "validations" );
            }

            foreach ( DTOPropertyMetadataValidationItem err in validations )
            {
                lbErrors.Items.Add( String.Format( "{0}: {1}", err.PropertyMetadata.PropName, err.InvalidationCause.ToString() ) );
            }

            ShowDialog();
        }

        private ListBox lbErrors;

        private Label lblMsgError;

        private Button btnOK;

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
            this.lbErrors = new System.Windows.Forms.ListBox();
            this.lblMsgError = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbErrors
            // 
            this.lbErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbErrors.FormattingEnabled = true;
            this.lbErrors.Location = new System.Drawing.Point(0, 32);
            this.lbErrors.Name = "lbErrors";
            this.lbErrors.Size = new System.Drawing.Size(292, 199);
            this.lbErrors.TabIndex = 0;
            // 
            // lblMsgError
            // 
            this.lblMsgError.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMsgError.Location = new System.Drawing.Point(0, 0);
            this.lblMsgError.Name = "lblMsgError";
            this.lblMsgError.Size = new System.Drawing.Size(292, 32);
            this.lblMsgError.TabIndex = 1;
            this.lblMsgError.Text = "Los datos son incorrectos. Debe corregir los siguientes problemas:";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnOK.Location = new System.Drawing.Point(0, 237);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(292, 36);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Aceptar";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // ShowValidationErrors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.ControlBox = false;
            this.Controls.Add(this.lbErrors);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMsgError);
            this.Name = "ShowValidationErrors";
            this.Text = "ShowValidationErrors";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
