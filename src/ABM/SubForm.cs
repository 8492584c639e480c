/*
 * Provides an embeddable control that edits one child entity held in a list property of a parent
 * entity. On construction it raises InitializeSubForm, through OnInitializeSubForm, to learn the
 * child type, the parent and that property's metadata, and a missing type aborts construction. OK
 * writes the controls' values through the ControlManager into the current child, creating and
 * appending one on first use. The inner list view's columns and items are exposed for the host to
 * set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UIHelpers;
using JA.Framework.UIControls;
using JA.Framework.DTO;
using JA.Framework.DTO.Metadata;
using JA.Framework.Factory;

namespace TestUI.Main.ABM
{
    /// <summary>
    /// Formulario que se embebe en otro
    /// </summary>
    public class SubForm : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Binding between controls and entity fields; btnOK_Click saves through it, and the
        /// property below exposes it, hidden from designer serialization.
        /// </summary>
        private ControlManager _controlManager = new ControlManager();
        protected Button btnCancel;
        protected Button btnOK;
        private ListView lvw;

        /// <summary>
        /// Constructor
        /// </summary>
        public SubForm()
        {
            InitializeComponent();

            // This runs inside the constructor, before any caller can attach a handler to
            // InitializeSubForm. Only a subclass override of OnInitializeSubForm can supply
            // dtoType at this point; otherwise construction throws.
            ExecuteInitializeSubForm();
        }


        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Bindable( BindableSupport.Yes )]
        [Browsable( false )]
        public ControlManager ControlManager
        {
            get { return _controlManager; }
        }

        #region Dispose
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
                components.Dispose();
            base.Dispose( disposing );
        }
        #endregion

        #region Generated code
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lvw = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnCancel.Location = new System.Drawing.Point( 497, 228 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 84, 20 );
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler( this.btnCancel_Click );
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnOK.Location = new System.Drawing.Point( 405, 228 );
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size( 84, 20 );
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
            // 
            // lvw
            // 
            this.lvw.Dock = System.Windows.Forms.DockStyle.Top;
            this.lvw.Location = new System.Drawing.Point( 0, 0 );
            this.lvw.Name = "lvw";
            this.lvw.Size = new System.Drawing.Size( 587, 116 );
            this.lvw.TabIndex = 5;
            this.lvw.UseCompatibleStateImageBehavior = false;
            this.lvw.View = System.Windows.Forms.View.List;
            // 
            // SubForm
            // 
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOK );
            this.Controls.Add( this.lvw );
            this.Name = "SubForm";
            this.Size = new System.Drawing.Size( 587, 254 );
            this.ResumeLayout( false );
        }
        #endregion

        /// <summary>
        /// These properties pass straight through to the inner list view, so a host can set up its
        /// columns and items.
        /// </summary>
        [Browsable( true )]
        [Bindable( BindableSupport.Yes )]
        public ListView.ColumnHeaderCollection ListViewColumns
        {
            get { return lvw.Columns; }
        }

        [Browsable( true )]
        [Bindable( BindableSupport.Yes )]
        public ListView.ListViewItemCollection ListViewItems
        {
            get { return lvw.Items; }
        }

        /// <summary>
        /// Read-only; the view mode is List, fixed by the designer code.
        /// </summary>
        [Browsable( true )]
        [Bindable( BindableSupport.Yes )]
        public View ListViewView
        {
            get { return lvw.View; }
        }

        /// <summary>
        /// Filled by the handler or override. dtoType is required, while parentEntity and
        /// propertyMetadata are used by btnOK_Click when a new child is appended.
        /// </summary>
        public class EventInitializeSubFormArgs
        {
            public Type dtoType;
            public IPersistent parentEntity;
            public IDTOPropertyMetadata propertyMetadata;
        }

        public delegate void EventInitializeSubForm( object sender, EventInitializeSubFormArgs e );

        public event EventInitializeSubForm InitializeSubForm;

        private Type _dtoType;
        private IPersistent _parentEntity;
        private IDTOPropertyMetadata _propertyMetadata;
        private IPersistent _currentEntity;

        /// <summary>
        /// Hands out an empty args object and copies what comes back into the private fields; an
        /// unset dtoType throws InvalidReturnedValueException naming OnInitializeSubForm.
        /// </summary>
        private void ExecuteInitializeSubForm()
        {
            EventInitializeSubFormArgs args = new EventInitializeSubFormArgs();
            OnInitializeSubForm( args );

            if ( args.dtoType == null )
            {
                throw new InvalidReturnedValueException( this, "OnInitializeSubForm" );
            }

            _dtoType = args.dtoType;
            _parentEntity = args.parentEntity;
            _propertyMetadata = args.propertyMetadata;
        }

        /// <summary>
        /// Subclasses can override this to fill the args; without subscribers the base leaves them
        /// unchanged.
        /// </summary>
        protected virtual void OnInitializeSubForm( EventInitializeSubFormArgs e )
        {
            if ( InitializeSubForm != null )
            {
                InitializeSubForm( this, e );
            }
        }

        /// <summary>
        /// An entity already loaded is updated in place; otherwise a fresh instance of _dtoType is
        /// created, filled from the controls and added to the parent's list property, where
        /// storing the parent stores it.
        /// </summary>
        private void btnOK_Click( object sender, EventArgs e )
        {
            if ( _currentEntity != null )
            {
                _controlManager.SaveIntoDTO( _currentEntity );
            }
            else
            {
                // A null from the factory throws rather than appending nothing.
                IPersistent newEntity = (IPersistent)ObjectFactory.Instance.NewInstance( _dtoType );
                if ( newEntity == null )
                {
                    throw new InvalidReturnedValueException( ObjectFactory.Instance, "NewInstance" );
                }

                // Filled before it is added to the list read from the parent through
                // _propertyMetadata; that value must implement IList or the cast throws.
                _controlManager.SaveIntoDTO( newEntity );
                ( (System.Collections.IList)_propertyMetadata.GetValue( _parentEntity ) ).Add( newEntity );
                // Later OK clicks update this same child instead of appending another.
                _currentEntity = newEntity;
            }

        }
        private void btnCancel_Click( object sender, EventArgs e )
        {

        }
    }


}
