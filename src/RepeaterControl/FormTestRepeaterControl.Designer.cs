using System;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.UIControls;

namespace TestUI.Main.RepeaterControl
{
    public partial class FormTestRepeaterControl : Form
    {
        private Repeater repeater1;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.repeater1 = new JA.Framework.UIControls.Repeater();
            this.SuspendLayout();
            // 
            // repeater1
            // 
            this.repeater1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.repeater1.Location = new System.Drawing.Point(0, 0);
            this.repeater1.Name = "repeater1";
            this.repeater1.Size = new System.Drawing.Size(617, 253);
            this.repeater1.TabIndex = 0;
            // 
            // FormTestRepeaterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 253);
            this.Controls.Add(this.repeater1);
            this.Name = "FormTestRepeaterControl";
            this.Text = "TestRepeaterControl";
            this.Load += new System.EventHandler(this.FormTestRepeaterControl_Load);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
