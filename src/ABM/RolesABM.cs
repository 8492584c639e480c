/*
 * Edits roles: the overrides map a role's description to a text box and its module relations to a
 * checked module list. Checking a module adds a relation to the current role, and unchecking
 * removes it. Selecting a module loads that relation's visible and read-only flags into two check
 * boxes, and their changes write straight back into the relation. All module state lives in the
 * RolesModulosRel list of CurrentDTO, so module edits go into that object directly rather than
 * through SaveIntoDTO, which writes only the description.
 */
using System;
using System.Collections.Generic;
using JA.Framework.UIControls;
using TestUI.DTO;
using JA.Framework.DTO;
using JA.Framework.UIHelpers;
using TestUI.Main.Base;
using JA.Framework.BLL;
using System.Windows.Forms;
using CheckBox = System.Windows.Forms.CheckBox;

namespace TestUI.Main.ABM
{
    public class RolesABM : BaseABM
    {
        private System.ComponentModel.IContainer components = null;
        private ColumnHeader lvwDataColDescripcion;
        private TextBoxLabel txtDescripcion;
        private GroupBox gbModuloAccess;
        private CheckBox chkModuloSoloLectura;
        private CheckBox chkModuloVisible;
        private CheckedListViewLabel clvModulos;

        public RolesABM()
        {
            InitializeComponent();
        }

        #region Dispose
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Generated code

        /// <summary>
        /// Designer layout: adds the Descripcion column to the inherited master list, and places
        /// the description box, the module list and the access group on the inherited data panel.
        /// It also wires the two checkbox events and the two module-list events handled below.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvwDataColDescripcion = new System.Windows.Forms.ColumnHeader();
            this.txtDescripcion = new JA.Framework.UIControls.TextBoxLabel();
            this.gbModuloAccess = new System.Windows.Forms.GroupBox();
            this.chkModuloSoloLectura = new System.Windows.Forms.CheckBox();
            this.chkModuloVisible = new System.Windows.Forms.CheckBox();
            this.clvModulos = new JA.Framework.UIControls.CheckedListViewLabel();
            this.pnlDataControls.SuspendLayout();
            this.gbModuloAccess.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwData
            // 
            this.lvwData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvwDataColDescripcion});
            // 
            // pnlDataControls
            // 
            this.pnlDataControls.Controls.Add(this.clvModulos);
            this.pnlDataControls.Controls.Add(this.gbModuloAccess);
            this.pnlDataControls.Controls.Add(this.txtDescripcion);
            // 
            // lvwDataColDescripcion
            // 
            this.lvwDataColDescripcion.Text = "Descripcion";
            this.lvwDataColDescripcion.Width = 150;
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.Caption = "Descripción";
            this.txtDescripcion.CaptionAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtDescripcion.HideSelection = true;
            this.txtDescripcion.Location = new System.Drawing.Point(12, 12);
            this.txtDescripcion.MaxLength = 32767;
            this.txtDescripcion.Multiline = false;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.PasswordChar = '\0';
            this.txtDescripcion.PercentageLabel = 30;
            this.txtDescripcion.Position = JA.Framework.UIControls.TextBoxPosition.Horizontal;
            this.txtDescripcion.ReadOnly = false;
            this.txtDescripcion.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtDescripcion.Size = new System.Drawing.Size(376, 20);
            this.txtDescripcion.TabIndex = 0;
            this.txtDescripcion.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtDescripcion.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.StringVarChar;
            this.txtDescripcion.UseSystemPasswordChar = false;
            this.txtDescripcion.WordWrap = true;
            // 
            // gbModuloAccess
            // 
            this.gbModuloAccess.Controls.Add(this.chkModuloSoloLectura);
            this.gbModuloAccess.Controls.Add(this.chkModuloVisible);
            this.gbModuloAccess.Location = new System.Drawing.Point(116, 172);
            this.gbModuloAccess.Name = "gbModuloAccess";
            this.gbModuloAccess.Size = new System.Drawing.Size(172, 104);
            this.gbModuloAccess.TabIndex = 3;
            this.gbModuloAccess.TabStop = false;
            this.gbModuloAccess.Text = "Acceso";
            // 
            // chkModuloSoloLectura
            // 
            this.chkModuloSoloLectura.AutoSize = true;
            this.chkModuloSoloLectura.Location = new System.Drawing.Point(8, 64);
            this.chkModuloSoloLectura.Name = "chkModuloSoloLectura";
            this.chkModuloSoloLectura.Size = new System.Drawing.Size(86, 17);
            this.chkModuloSoloLectura.TabIndex = 1;
            this.chkModuloSoloLectura.Text = "Sólo Lectura";
            this.chkModuloSoloLectura.UseVisualStyleBackColor = true;
            this.chkModuloSoloLectura.CheckedChanged += new System.EventHandler(this.chkModuloSoloLectura_CheckedChanged);
            // 
            // chkModuloVisible
            // 
            this.chkModuloVisible.AutoSize = true;
            this.chkModuloVisible.Location = new System.Drawing.Point(8, 32);
            this.chkModuloVisible.Name = "chkModuloVisible";
            this.chkModuloVisible.Size = new System.Drawing.Size(56, 17);
            this.chkModuloVisible.TabIndex = 0;
            this.chkModuloVisible.Text = "Visible";
            this.chkModuloVisible.UseVisualStyleBackColor = true;
            this.chkModuloVisible.CheckedChanged += new System.EventHandler(this.chkModuloVisible_CheckedChanged);
            // 
            // clvModulos
            // 
            this.clvModulos.Caption = "Módulos";
            this.clvModulos.CaptionAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.clvModulos.Location = new System.Drawing.Point(12, 44);
            this.clvModulos.Name = "clvModulos";
            this.clvModulos.PercentageLabel = 30;
            this.clvModulos.Position = JA.Framework.UIControls.CheckedListViewPosition.Vertical;
            this.clvModulos.ReadOnly = false;
            this.clvModulos.SelectedID = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.clvModulos.Size = new System.Drawing.Size(376, 112);
            this.clvModulos.TabIndex = 4;
            this.clvModulos.TypeValue = JA.Framework.Resources.Utils.StringTypeCast.EnumTypeValue.StringVarChar;
            this.clvModulos.OnItemCheckChanged += new JA.Framework.UIControls.CheckedListViewItemCheckChangedDelegate(this.clvModulos_OnItemCheckChanged);
            this.clvModulos.OnItemSelected += new JA.Framework.UIControls.CheckedListViewItemSelectedDelegate(this.clvModulos_OnItemSelected);
            // 
            // RolesABM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 377);
            this.Name = "RolesABM";
            this.Text = "RolesABM";
            this.pnlDataControls.ResumeLayout(false);
            this.gbModuloAccess.ResumeLayout(false);
            this.gbModuloAccess.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Overrides
        /// <summary>
        /// Business-logic object associated with the SysRoles type, cast to the persistent
        /// interface this form works with.
        /// </summary>
        protected override IBLLPersistent GetBLL()
        {
            return (IBLLPersistent)BLLFactory.Instance.GetAssociated(typeof(SysRoles));
        }

        /// <summary>
        /// Base setup runs first, then the module list is filled from SysModulos entries, each
        /// captioned by GetDTODescription.
        /// </summary>
        protected override void InitializeData()
        {
            base.InitializeData();

            UIHelper helper = new UIHelper();

            helper.ItemSelectorHelper.Fill<SysModulos>(
                new ItemSelectorHelper.FillGetDescription<SysModulos>(GetDTODescription)
                , clvModulos);
        }

        private string GetDTODescription(TestUI.DTO.SysModulos dto)
        {
            return dto.Descripcion;
        }

        /// <summary>
        /// Shows the description, then hands the role's relations to the module list, each
        /// identified by its module's id through GetDTOID, so a relation lines up with its module
        /// item.
        /// </summary>
        protected override void LoadFromDTO(IEntity dto)
        {
            SysRoles rol = (SysRoles)dto;
            UIHelper helper = new UIHelper();

            txtDescripcion.Text = helper.ValueInputHelper.TextToUI(rol.Descripcion);

            helper.ItemSelectorHelper.EntityListToUI<TestUI.DTO.SysRolesModulosRel>(
                rol.RolesModulosRel
                , new ItemSelectorHelper.FillGetID<TestUI.DTO.SysRolesModulosRel>(GetDTOID)
                , clvModulos);
        }

        private Guid GetDTOID(TestUI.DTO.SysRolesModulosRel dto)
        {
            return dto.Modulo.Id;
        }

        /// <summary>
        /// Only the description is written here; relations and their access flags were already
        /// changed in place on CurrentDTO by the handlers below.
        /// </summary>
        protected override void SaveIntoDTO(IPersistent dto)
        {
            SysRoles rol = (SysRoles)dto;
            UIHelper helper = new UIHelper();

            rol.Descripcion = helper.ValueInputHelper.UIToText(txtDescripcion);
        }

        /// <summary>
        /// Master list row text is the role's description; true is returned for every role.
        /// </summary>
        protected override bool LoadMasterList_FillListViewItem(IPersistent dto, ListViewItem lvi)
        {
            SysRoles rol = (SysRoles)dto;

            lvi.Text = rol.Descripcion;

            return true;
        }
        #endregion

        /// <summary>
        /// Keeps the role's relation list in step with the module checkboxes; Indeterminate matches
        /// no case and changes nothing.
        /// </summary>
        private void clvModulos_OnItemCheckChanged( object sender, Guid itemId, CheckState itemOldCheckState, CheckState itemNewCheckState )
        {

            switch ( itemNewCheckState )
            {
                case CheckState.Checked:
                    // The new relation is linked both ways to the current role, with Rol set and
                    // then added to its list, before it gets the module loaded by the item's id.
                    SysRolesModulosRel rel = ( SysRolesModulosRel)EntityFactory.Instance.Get( typeof( SysRolesModulosRel ) );
                    rel.Rol = (SysRoles)CurrentDTO;
                    rel.Rol.RolesModulosRel.Add( rel );

                    IBLLEntity bll = BLLFactory.Instance.GetAssociated( typeof( SysModulos ) );
                    rel.Modulo = ( SysModulos )bll.GetDTO( itemId );

                    break;

                case CheckState.Unchecked:
                    SysRoles rol = ( SysRoles )CurrentDTO;

                    // The list is searched with the module item's id, the same id GetDTOID yields
                    // per relation; with no match nothing is removed.
                    if ( rol.RolesModulosRel.Contains( itemId ) )
                    {
                        rel = rol.RolesModulosRel[rol.RolesModulosRel.IndexOf( itemId )] as SysRolesModulosRel;
                        if ( rel != null )
                        {
                            rol.RolesModulosRel.Remove( rel );
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// A module with a relation enables the access group and shows that relation's flags;
        /// without one the boxes are cleared and disabled.
        /// </summary>
        private void clvModulos_OnItemSelected( object sender, Guid itemOldId, Guid itemNewId )
        {
            SysRolesModulosRel rel = GetSelectedSysRolesModulosRel( itemNewId );
            if ( rel != null )
            {
                gbModuloAccess.Enabled = true;
                LoadAccessValuesFrom( rel );
            }
            else
            {
                // Cleared before the group is disabled.
                ResetAccessValues();
                gbModuloAccess.Enabled = false;
            }
        }

        /// <summary>
        /// Any change, including ones set in code by LoadAccessValuesFrom or ResetAccessValues,
        /// writes both boxes into the selected relation.
        /// </summary>
        private void chkModuloVisible_CheckedChanged( object sender, EventArgs e )
        {
            SaveAccessValues();
        }

        private void chkModuloSoloLectura_CheckedChanged( object sender, EventArgs e )
        {
            SaveAccessValues();
        }

        #region Access helper functions

        private SysRolesModulosRel GetSelectedSysRolesModulosRel()
        {
            return GetSelectedSysRolesModulosRel( clvModulos.SelectedID );
        }

        /// <summary>
        /// Returns the relation at the position IndexOf gives for the id, or null when IndexOf
        /// returns a negative index, e.g. -1 for a module not linked to the role.
        /// </summary>
        private SysRolesModulosRel GetSelectedSysRolesModulosRel( Guid selectedID )
        {
            SysRoles rol = ( SysRoles )CurrentDTO;

            int index = rol.RolesModulosRel.IndexOf( selectedID );
            if ( index >= 0 )
            {
                return (SysRolesModulosRel)rol.RolesModulosRel[index];
            }

            return null;
        }

        /// <summary>
        /// With no relation for the current selection the boxes are cleared instead. Setting
        /// Checked to the value it already has raises no CheckedChanged, so the reset doesn't call
        /// back into itself forever.
        /// </summary>
        private void SaveAccessValues()
        {
            SysRolesModulosRel rel = GetSelectedSysRolesModulosRel();
            if ( rel != null )
            {
                SaveAccessValuesFrom( rel );
            }
            else
            {
                ResetAccessValues();
            }
        }

        private void ResetAccessValues()
        {
            chkModuloSoloLectura.Checked = false;
            chkModuloVisible.Checked = false;
        }

        private void LoadAccessValuesFrom( SysRolesModulosRel rel )
        {
            // Both values are read first: the first box's CheckedChanged writes both boxes into rel.
            bool esVisible = rel.EsVisible;
            chkModuloSoloLectura.Checked = rel.EsSoloLectura;
            chkModuloVisible.Checked = esVisible;
        }

        /// <summary>
        /// Copies both boxes, so a change to one also stores the other's current state.
        /// </summary>
        private void SaveAccessValuesFrom( SysRolesModulosRel rel )
        {
            rel.EsSoloLectura = chkModuloSoloLectura.Checked;
            rel.EsVisible = chkModuloVisible.Checked;
        }
        #endregion
    }
}
