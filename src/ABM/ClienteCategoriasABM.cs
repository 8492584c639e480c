/*
 * A list-and-detail form for ClienteCategorias records built on BaseABM. The designer code adds a
 * description text box and a default checkbox to the inherited data panel, and one column to the
 * inherited list view. The overrides plug these into the base flow: GetBLL supplies the
 * persistence object, and InitializeControlControllers binds each control to a metadata field so
 * the base can move values between the DTO and the controls. LoadMasterList_FillListViewItem
 * writes each row's text. A nested controller gives the framework a new instance of the form.
 */
#region Imports
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JA.Framework.DTO;
using JA.Framework.UI.Resources.Observer;
using JA.Framework.UI.FormListDetail.Base;
using JA.Framework.UIHelpers;
using JA.Framework.UIControls;
using JA.Framework.BLL;
using JA.Framework.Controller;
using JA.Framework.Resources.Utils;

using TestUI.DTO;
using TestUI.BLL;
using TestUI.Main;
using TestUI.Main.Properties;
using TestUI.Main.Base;
#endregion

namespace TestUI.Main.ABM
{
    /// <summary>
    /// Formulario del ABM de ClienteCategorias.
    /// </summary>
    public class ClienteCategoriasABM : BaseABM
    {
        #region Controles Visuales
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ColumnHeader lvwDataColEMail;
        private JA.Framework.UIControls.TextBoxLabel txtDescripcion;
        private JA.Framework.UIControls.CheckBox chkEsDefault;
        #endregion

        #region Constructores
        /// <summary>
        /// Constructor base para las subclases.
        /// No cargar values en los controles en el constructor de las sublcases,
        /// hacerlo en la implementación de InitializeData.
        /// </summary>
        public ClienteCategoriasABM()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The parent entity and observer go to BaseABM first. InitializeComponent then runs
        /// against the panel and list view that the base already created, and extends them.
        /// </summary>
        public ClienteCategoriasABM(IEntity parentDTO, IObserver observer)
            : base(parentDTO,observer)
        {
            InitializeComponent();
        }
        #endregion

        #region Métodos que deben implementar las subclases de BaseABM
        override protected IBLLPersistent GetBLL()
        {
            // Looks up the BLL registered for the ClienteCategorias type. The cast throws
            // InvalidCastException if that object does not implement IBLLPersistent.
            return (IBLLPersistent) BLLFactory.Instance.GetAssociated(typeof(ClienteCategorias));
        }

        override protected void InitializeControlControllers()
        {
            // Keeps the bindings the base class registers. The two lines below map the Descripcion
            // and EsDefault fields to their controls.
            base.InitializeControlControllers ();
            ControlManager.Add(ClienteCategorias.GetMetadata().Descripcion, txtDescripcion);
            ControlManager.Add(ClienteCategorias.GetMetadata().EsDefault, chkEsDefault);
        }

        override protected void InitializeData()
        {
        	base.InitializeData();
        }

        override protected bool LoadMasterList_FillListViewItem(IPersistent dto, ListViewItem lvi)
        {
            // The cast throws if the list is given any DTO that is not a ClienteCategorias.
            ClienteCategorias myDTO = (ClienteCategorias) dto;

            // Only Descripcion is written, and it becomes the row's first-column text.
            lvi.Text = myDTO.Descripcion;
            return true;
        }
        #endregion 

        #region Codigo generado por el diseñador
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // InitializeComponent never assigns components, so it stays null here and only
            // base.Dispose does any work.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvwDataColEMail = new System.Windows.Forms.ColumnHeader();
            this.txtDescripcion = new JA.Framework.UIControls.TextBoxLabel();
            this.chkEsDefault = new JA.Framework.UIControls.CheckBox();
            this.pnlDataControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwData
            // 
            this.lvwData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvwDataColEMail});
            // 
            // pnlDataControls
            // 
            this.pnlDataControls.Controls.Add(this.chkEsDefault);
            this.pnlDataControls.Controls.Add(this.txtDescripcion);
            // 
            // lvwDataColEMail
            // 
            this.lvwDataColEMail.Text = "EMail";
            this.lvwDataColEMail.Width = 180;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.Caption = "Descripción";
            this.txtDescripcion.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDescripcion.CaptionHeight = 20;
            this.txtDescripcion.HideSelection = true;
            this.txtDescripcion.Location = new System.Drawing.Point(16, 20);
            this.txtDescripcion.MaxLength = 32767;
            this.txtDescripcion.Multiline = false;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.PasswordChar = '\0';
            this.txtDescripcion.PercentageLabel = 30;
            this.txtDescripcion.Position = JA.Framework.UIControls.TextBoxPosition.Left;
            this.txtDescripcion.ReadOnly = false;
            this.txtDescripcion.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtDescripcion.Size = new System.Drawing.Size(368, 20);
            this.txtDescripcion.TabIndex = 0;
            this.txtDescripcion.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtDescripcion.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.String;
            this.txtDescripcion.UseSystemPasswordChar = false;
            this.txtDescripcion.WordWrap = true;
            // 
            // chkEsDefault
            // 
            this.chkEsDefault.AutoSize = true;
            this.chkEsDefault.Location = new System.Drawing.Point(16, 56);
            this.chkEsDefault.Name = "chkEsDefault";
            this.chkEsDefault.Size = new System.Drawing.Size(75, 17);
            this.chkEsDefault.TabIndex = 1;
            this.chkEsDefault.Text = "Es Default";
            this.chkEsDefault.UseVisualStyleBackColor = true;
            // 
            // ClienteCategoriasABM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 377);
            this.Name = "ClienteCategoriasABM";
            this.Text = "ClienteCategoriasABM";
            this.pnlDataControls.ResumeLayout(false);
            this.pnlDataControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Clases privadas de manejo de formularios
        /// <summary>
        /// The base single-ABM controller calls GetFormListDetailtBase to get its form. Each call
        /// builds a new form with the parameterless constructor, so that form has no parent entity
        /// or observer.
        /// </summary>
        public class ClienteCategoriasSingleABMCController : BaseABM.BaseSingleABMCController
        {
            override protected FormListDetailBase GetFormListDetailtBase()
            {
                return new ClienteCategoriasABM();
            }
        }

        #endregion
    }
}
