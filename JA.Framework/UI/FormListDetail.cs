using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using JA.Framework.Authorizations;
using JA.Framework.BLL;
using JA.Framework.Controller;
using JA.Framework.DTO;
using JA.Framework.DTO.Metadata;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UI.FormListDetail.Base;
using JA.Framework.UI.Resources.Observer;
using JA.Framework.UIControls;
using JA.Framework.UIHelpers;

namespace JA.Framework.UI.FormListDetail.Base
{
    /// <summary>
    /// A list screen of one DTO type: the observer it tells what it stores or deletes and, for a
    /// list that belongs to another entity, that parent entity.
    /// </summary>
    public abstract class FormListDetailBase : Form
    {
        private readonly IObserver _observer;
        private readonly IEntity _parentDTO;

        protected FormListDetailBase()
            : this(null, null)
        {
        }

        protected FormListDetailBase(IObserver observer)
            : this(null, observer)
        {
        }

        /// <summary>A screen of parentDTO's list of the screen's DTO type; a null parent means no parent.</summary>
        protected FormListDetailBase(IEntity parentDTO, IObserver observer)
        {
            _parentDTO = parentDTO;
            _observer = observer;
        }

        /// <summary>Told what the screen stored or deleted; may be null.</summary>
        public IObserver Observer
        {
            get { return _observer; }
        }

        /// <summary>The entity whose list the screen shows, or null when it shows every stored entity.</summary>
        public IEntity ParentDTO
        {
            get { return _parentDTO; }
        }
    }

    /// <summary>Opens one list screen modally.</summary>
    public abstract class SingleABMCControllerBase
    {
        /// <summary>A new screen to show.</summary>
        protected abstract FormListDetailBase GetFormListDetailtBase();

        /// <summary>Shows a new screen modally and disposes it when it closes.</summary>
        public void ShowDialog()
        {
            using (FormListDetailBase form = GetFormListDetailtBase())
            {
                if (form == null)
                    throw new InvalidReturnedValueException(this, "GetFormListDetailtBase");
                form.ShowDialog();
            }
        }
    }
}

namespace JA.Framework.UI.FormListDetail.Classic
{
    /// <summary>
    /// List on the left (lvwData), the subclass's controls on the right (pnlDataControls), and the
    /// buttons Nuevo, Modificar, Eliminar, Guardar and Cancelar at the bottom. In view mode a row
    /// chosen in the list is shown; in edit mode the shown entity is edited and the list is locked.
    /// </summary>
    public class FormListDetailClassic : FormListDetailBase
    {
        private const int ButtonWidth = 75;
        private const int ButtonHeight = 24;
        private const int ButtonGap = 4;

        protected ListView lvwData;
        protected Panel pnlDataControls;
        protected Button btnNuevo;
        protected Button btnModificar;
        protected Button btnEliminar;
        protected Button btnGuardar;
        protected Button btnCancelar;
        private Panel pnlButtons;

        private readonly ControlManager _controlManager = new ControlManager();
        private IPersistent _currentDTO;
        private bool _isNew;
        private bool _editing;
        private bool _updatingList;
        private bool _handleException = true;

        public FormListDetailClassic()
            : base()
        {
            BuildControls();
        }

        public FormListDetailClassic(IObserver observer)
            : base(observer)
        {
            BuildControls();
        }

        public FormListDetailClassic(IEntity parentDTO, IObserver observer)
            : base(parentDTO, observer)
        {
            BuildControls();
        }

        /// <summary>Binds the properties the screen edits to its controls.</summary>
        public ControlManager ControlManager
        {
            get { return _controlManager; }
        }

        /// <summary>The entity shown or edited, or null.</summary>
        public IPersistent CurrentDTO
        {
            get { return _currentDTO; }
        }

        /// <summary>
        /// How errors of the screen's actions are reported: true (the default) shows them in a
        /// message box captioned with the form's Text; false passes them to UnhandledException.
        /// </summary>
        protected bool HandleException
        {
            get { return _handleException; }
            set { _handleException = value; }
        }

        /// <summary>
        /// The BLL of the screen's DTO type. Every screen names its own; the base, which has no DTO
        /// type, throws.
        /// </summary>
        protected virtual IBLLPersistent GetBLL()
        {
            throw new InvalidOperationException(string.Format("{0} does not name the BLL of its entities (GetBLL).", GetType().Name));
        }

        /// <summary>
        /// Fills lvi (its Tag is dto already) for dto; false leaves dto out of the list. Base: the
        /// row shows dto.ToString().
        /// </summary>
        protected virtual bool LoadMasterList_FillListViewItem(IPersistent dto, ListViewItem lvi)
        {
            lvi.Text = dto.ToString();
            return true;
        }

        /// <summary>Binds properties to controls through ControlManager. Base: forgets every earlier binding.</summary>
        protected virtual void InitializeControlControllers()
        {
            _controlManager.RemoveAll();
        }

        /// <summary>Fills the controls' choices (combos, lists). Base: forgets the shown entity, so the screen starts with none.</summary>
        protected virtual void InitializeData()
        {
            _currentDTO = null;
            _isNew = false;
        }

        /// <summary>Shows dto in the controls. Base: ControlManager.LoadFromDTO.</summary>
        protected virtual void LoadFromDTO(IEntity dto)
        {
            _controlManager.LoadFromDTO(dto);
        }

        /// <summary>Stores the controls' values in dto. Base: ControlManager.SaveIntoDTO.</summary>
        protected virtual void SaveIntoDTO(IPersistent dto)
        {
            _controlManager.SaveIntoDTO(dto);
        }

        /// <summary>
        /// Whether the logged user may do action on the screen's DTO type: nobody logged in may not;
        /// a type that belongs to no module is open to everyone; else the user's AuthController decides.
        /// </summary>
        protected virtual bool CanDoAction(AuthActions action)
        {
            ILoginController login = GlobalController.Instance.LoginController;
            IUserController user = login == null ? null : login.UserController;
            if (user == null)
                return false;
            IModule module = user.ModulesController == null ? null : user.ModulesController.GetModuleOf(GetBLL().DTOType);
            if (module == null)
                return true;
            return user.AuthController.CanDoAction(module, action);
        }

        /// <summary>Whether entity keeps the rules of the bound properties.</summary>
        protected virtual bool IsValidData(IPersistent entity)
        {
            IDTOPropertyMetadataValidations invalidInfo;
            return IsValidData(entity, out invalidInfo);
        }

        /// <summary>Whether entity keeps the rules of the bound properties; invalidInfo lists the broken ones.</summary>
        protected bool IsValidData(IPersistent entity, out IDTOPropertyMetadataValidations invalidInfo)
        {
            DTOPropertyMetadataValidations validations = DTOPropertyMetadataValidations.Validate(entity, _controlManager.Metadata);
            invalidInfo = validations;
            return validations.Count == 0;
        }

        /// <summary>Reports an error of the screen's actions when HandleException is false. Base: a message box.</summary>
        protected virtual void UnhandledException(Exception e)
        {
            MessageBox.Show(e.Message, Text);
        }

        protected override void OnLoad(EventArgs e)
        {
            Run(delegate
            {
                InitializeControlControllers();
                InitializeData();
                LoadMasterList();
                SetEditMode(false);
            });
            base.OnLoad(e);
        }

        #region Layout

        private void BuildControls()
        {
            lvwData = new ListView();
            pnlDataControls = new Panel();
            pnlButtons = new Panel();
            btnNuevo = NewButton("btnNuevo", "Nuevo", btnNuevo_Click);
            btnModificar = NewButton("btnModificar", "Modificar", btnModificar_Click);
            btnEliminar = NewButton("btnEliminar", "Eliminar", btnEliminar_Click);
            btnGuardar = NewButton("btnGuardar", "Guardar", btnGuardar_Click);
            btnCancelar = NewButton("btnCancelar", "Cancelar", btnCancelar_Click);

            SuspendLayout();

            lvwData.Name = "lvwData";
            lvwData.Dock = DockStyle.Left;
            lvwData.Width = 201;
            lvwData.View = View.Details;
            lvwData.FullRowSelect = true;
            lvwData.HideSelection = false;
            lvwData.MultiSelect = false;
            lvwData.TabIndex = 0;
            lvwData.SelectedIndexChanged += lvwData_SelectedIndexChanged;

            pnlDataControls.Name = "pnlDataControls";
            pnlDataControls.Dock = DockStyle.Fill;
            pnlDataControls.TabIndex = 1;

            pnlButtons.Name = "pnlButtons";
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = ButtonHeight + 2 * 6;
            pnlButtons.TabIndex = 2;
            pnlButtons.Controls.AddRange(new Control[] { btnNuevo, btnModificar, btnEliminar, btnGuardar, btnCancelar });
            pnlButtons.Layout += pnlButtons_Layout;

            // Docking takes the controls from the last added: the bar first, then the list, and the
            // data panel fills what is left.
            Controls.Add(pnlDataControls);
            Controls.Add(lvwData);
            Controls.Add(pnlButtons);
            ClientSize = new Size(604, 377);
            StartPosition = FormStartPosition.CenterScreen;

            ResumeLayout(false);
        }

        private Button NewButton(string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Size = new Size(ButtonWidth, ButtonHeight);
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            return button;
        }

        /// <summary>Lines the buttons up at the right of the bottom bar, in tab order.</summary>
        private void pnlButtons_Layout(object sender, LayoutEventArgs e)
        {
            Button[] buttons = { btnNuevo, btnModificar, btnEliminar, btnGuardar, btnCancelar };
            int x = pnlButtons.ClientSize.Width - buttons.Length * (ButtonWidth + ButtonGap);
            int y = (pnlButtons.ClientSize.Height - ButtonHeight) / 2;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].TabIndex = i;
                buttons[i].SetBounds(Math.Max(0, x) + i * (ButtonWidth + ButtonGap), y, ButtonWidth, ButtonHeight);
            }
        }

        #endregion

        #region Modes and list

        /// <summary>
        /// Edit mode locks the list and Nuevo/Modificar/Eliminar and opens Guardar/Cancelar and the
        /// data controls; view mode does the reverse. Buttons of the data panel (child screens) are
        /// usable in both, but only while a stored entity is shown.
        /// </summary>
        private void SetEditMode(bool editing)
        {
            _editing = editing;
            lvwData.Enabled = !editing;
            btnNuevo.Enabled = !editing;
            btnModificar.Enabled = !editing;
            btnEliminar.Enabled = !editing;
            btnGuardar.Enabled = editing;
            btnCancelar.Enabled = editing;
            foreach (Control control in pnlDataControls.Controls)
                control.Enabled = control is Button ? _currentDTO != null && !_isNew : editing;
        }

        /// <summary>Fills lvwData with the entities of the screen, one row each, Tag = entity.</summary>
        private void LoadMasterList()
        {
            IList entities = ParentDTO == null ? GetBLL().List() : GetParentList();
            _updatingList = true;
            lvwData.BeginUpdate();
            try
            {
                lvwData.Items.Clear();
                foreach (object item in entities)
                {
                    IPersistent dto = item as IPersistent;
                    if (dto == null)
                        continue;
                    ListViewItem lvi = new ListViewItem();
                    lvi.Tag = dto;
                    if (LoadMasterList_FillListViewItem(dto, lvi))
                        lvwData.Items.Add(lvi);
                }
            }
            finally
            {
                lvwData.EndUpdate();
                _updatingList = false;
            }
        }

        /// <summary>The parent's list property whose items are of the screen's DTO type.</summary>
        private EntityList GetParentList()
        {
            Type dtoType = GetBLL().DTOType;
            foreach (PropertyInfo property in EntityProperties.Of(ParentDTO.GetType()).Lists)
            {
                EntityList list = property.GetValue(ParentDTO, null) as EntityList;
                if (list != null && list.ItemType.IsAssignableFrom(dtoType))
                    return list;
            }
            throw new InvalidParameterException("parentDTO");
        }

        /// <summary>Selects the row of dto, when there is one, and shows the entity of that row (else dto itself).</summary>
        private void ShowInList(IPersistent dto)
        {
            IPersistent shown = dto;
            _updatingList = true;
            try
            {
                foreach (ListViewItem lvi in lvwData.Items)
                {
                    bool match = dto != null && dto.Equals(lvi.Tag);
                    lvi.Selected = match;
                    if (match)
                    {
                        shown = (IPersistent)lvi.Tag;
                        lvi.EnsureVisible();
                    }
                }
            }
            finally
            {
                _updatingList = false;
            }
            ShowEntity(shown);
        }

        /// <summary>Selects the row of dto, as a click on it does; a loaded screen only.</summary>
        public void SelectDTO(IPersistent dto)
        {
            Run(delegate { ShowInList(dto); });
        }

        /// <summary>Makes dto the current entity and shows it; null shows every field blank.</summary>
        private void ShowEntity(IPersistent dto)
        {
            _currentDTO = dto;
            _isNew = false;
            LoadFromDTO(dto == null ? GetBLL().GetDTO() : dto);
            SetEditMode(_editing);
        }

        private void lvwData_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_updatingList || _editing || lvwData.SelectedItems.Count == 0)
                return;
            IPersistent dto = lvwData.SelectedItems[0].Tag as IPersistent;
            if (dto != null)
                Run(delegate { ShowEntity(dto); });
        }

        #endregion

        #region Buttons

        private void btnNuevo_Click(object sender, EventArgs e)
        {
            Run(delegate
            {
                if (!CanDoAction(AuthActions.Add))
                    return;
                _currentDTO = (IPersistent)GetBLL().GetDTO();
                _isNew = true;
                _controlManager.Clear();
                LoadFromDTO(_currentDTO);
                SetEditMode(true);
            });
        }

        private void btnModificar_Click(object sender, EventArgs e)
        {
            Run(delegate
            {
                if (!CanDoAction(AuthActions.Edit) || _currentDTO == null)
                    return;
                SetEditMode(true);
            });
        }

        /// <summary>
        /// Stores the edited entity. With a parent, a new entity joins the parent's list and the
        /// parent is stored (its list links and the new item with it). When the licence refuses,
        /// nothing changes and the screen stays in edit mode.
        /// </summary>
        private void btnGuardar_Click(object sender, EventArgs e)
        {
            Run(delegate
            {
                if (!CanDoAction(AuthActions.Update) || _currentDTO == null)
                    return;
                SaveIntoDTO(_currentDTO);
                if (!IsValidData(_currentDTO))
                    return;

                bool isNew = _isNew;
                IPersistent dto = _currentDTO;
                EntityList parentList = ParentDTO == null ? null : GetParentList();
                bool added = false;
                if (parentList != null && isNew && !parentList.Contains(dto))
                {
                    parentList.Add(dto);
                    added = true;
                }

                bool stored;
                try
                {
                    stored = parentList == null ? GetBLL().Persist(dto) : PersistParent();
                }
                catch
                {
                    if (added)
                        parentList.Remove(dto);
                    throw;
                }
                if (!stored)
                {
                    if (added)
                        parentList.Remove(dto);
                    return;
                }

                SetEditMode(false);
                LoadMasterList();
                ShowInList(dto);
                if (Observer != null)
                    Observer.Notify(dto, isNew ? EnumRepeaterAction.Add : EnumRepeaterAction.Update);
            });
        }

        /// <summary>Drops the changes: shows the entity as stored (none for a new one).</summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Run(delegate
            {
                IPersistent stored = null;
                if (_currentDTO != null && !_isNew)
                    stored = GetBLL().GetDTO(_currentDTO.Id) as IPersistent;
                if (ParentDTO != null && _currentDTO != null && !_isNew)
                {
                    EntityList parentList = GetParentList();
                    int index = parentList.IndexOf(_currentDTO);
                    if (index >= 0)
                    {
                        if (stored == null)
                            parentList.RemoveAt(index);
                        else
                            parentList[index] = stored;
                    }
                }
                SetEditMode(false);
                LoadMasterList();
                ShowInList(stored);
            });
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            Run(delegate
            {
                if (!CanDoAction(AuthActions.Delete) || _currentDTO == null)
                    return;
                IPersistent dto = _currentDTO;
                if (ParentDTO != null)
                    GetParentList().Remove(dto);
                GetBLL().Delete(dto);
                SetEditMode(false);
                LoadMasterList();
                ShowEntity(null);
                if (Observer != null)
                    Observer.Notify(dto, EnumRepeaterAction.Delete);
            });
        }

        #endregion

        /// <summary>Stores the parent entity through its own BLL.</summary>
        private bool PersistParent()
        {
            IPersistent parent = ParentDTO as IPersistent;
            if (parent == null)
                throw new InvalidParameterException("parentDTO");
            IBLLPersistent bll = BLLFactory.Instance.GetAssociated(parent.GetType()) as IBLLPersistent;
            if (bll == null)
                throw new InvalidParameterException("parentDTO");
            return bll.Persist(parent);
        }

        /// <summary>Runs a screen action, reporting its errors as HandleException says.</summary>
        private void Run(MethodInvoker action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (HandleException)
                    MessageBox.Show(e.Message, Text);
                else
                    UnhandledException(e);
            }
        }
    }
}
