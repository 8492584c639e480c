using System;
using System.Collections;
using System.Collections.Generic;
using JA.Framework.BLL;
using JA.Framework.DTO;
using JA.Framework.Resources.Exceptions;
using JA.Framework.UIControls;
using JA.Framework.UIHelpers.Support;

namespace JA.Framework.UIHelpers
{
    /// <summary>Fills combos and checked lists with stored entities and moves choices between them and entities.</summary>
    public class ItemSelectorHelper
    {
        public delegate string FillGetDescription<T>(T dto);

        public delegate Guid FillGetID<T>(T dto);

        /// <summary>
        /// Fills combo with every stored T, as fill describes them; the ones fill marks as selected
        /// become the default item, which the combo then shows.
        /// </summary>
        public void FillAndSelect<T>(ComboBoxLabel combo, IItemSelectorFill<T> fill) where T : IEntity
        {
            if (combo == null)
                throw new InvalidNullParameterException("combo");
            if (fill == null)
                throw new InvalidNullParameterException("fill");
            combo.ClearItems();
            foreach (T entity in ListAll<T>())
                combo.AddItem(fill.GetId(entity), fill.GetDescription(entity), fill.GetIsSelected(entity));
            combo.SelectedID = Guid.Empty;
        }

        /// <summary>Fills combo with every stored T by Id and getDescription's text; nothing is chosen.</summary>
        public void Fill<T>(FillGetDescription<T> getDescription, ComboBoxLabel combo) where T : IEntity
        {
            if (getDescription == null)
                throw new InvalidNullParameterException("getDescription");
            if (combo == null)
                throw new InvalidNullParameterException("combo");
            combo.ClearItems();
            foreach (T entity in ListAll<T>())
                combo.AddItem(entity.Id, getDescription(entity), false);
            combo.SelectedID = Guid.Empty;
        }

        /// <summary>Fills clv with every stored T by Id and getDescription's text, all unchecked.</summary>
        public void Fill<T>(FillGetDescription<T> getDescription, CheckedListViewLabel clv) where T : IEntity
        {
            if (getDescription == null)
                throw new InvalidNullParameterException("getDescription");
            if (clv == null)
                throw new InvalidNullParameterException("clv");
            clv.ClearItems();
            foreach (T entity in ListAll<T>())
                clv.AddItem(entity.Id, getDescription(entity), false);
        }

        /// <summary>Checks exactly the items of clv whose id is the Id of an entity in list.</summary>
        public void EntityListToUI<T>(IList list, CheckedListViewLabel clv) where T : IEntity
        {
            EntityListToUI<T>(list, delegate(T dto) { return dto.Id; }, clv);
        }

        /// <summary>
        /// Shows another entity's list in clv: checks exactly the items whose id getId gives for an
        /// entity in list, and leaves no item selected.
        /// </summary>
        public void EntityListToUI<T>(IList list, FillGetID<T> getId, CheckedListViewLabel clv) where T : IEntity
        {
            if (list == null)
                throw new InvalidNullParameterException("list");
            if (getId == null)
                throw new InvalidNullParameterException("getId");
            if (clv == null)
                throw new InvalidNullParameterException("clv");
            HashSet<Guid> ids = new HashSet<Guid>();
            foreach (object item in list)
                ids.Add(getId((T)item));
            foreach (Guid id in clv.ItemIDs)
                clv.SetChecked(id, ids.Contains(id));
            clv.SelectedID = Guid.Empty;
        }

        /// <summary>
        /// Makes list hold exactly the checked entities of clv: unchecked ones are removed, newly
        /// checked ones are loaded through the BLL of dtoType and added.
        /// </summary>
        public void UIToEntityList(Type dtoType, CheckedListViewLabel clv, IList list)
        {
            if (dtoType == null)
                throw new InvalidNullParameterException("dtoType");
            if (clv == null)
                throw new InvalidNullParameterException("clv");
            if (list == null)
                throw new InvalidNullParameterException("list");
            HashSet<Guid> checkedIds = new HashSet<Guid>(clv.CheckedIDs);
            HashSet<Guid> present = new HashSet<Guid>();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                IEntity entity = list[i] as IEntity;
                if (entity == null || !checkedIds.Contains(entity.Id))
                    list.RemoveAt(i);
                else
                    present.Add(entity.Id);
            }
            IBLLEntity bll = BLLFactory.Instance.GetAssociated(dtoType);
            foreach (Guid id in clv.CheckedIDs)
            {
                if (present.Contains(id))
                    continue;
                IEntity entity = bll.GetDTO(id);
                if (entity != null)
                    list.Add(entity);
            }
        }

        private static List<T> ListAll<T>() where T : IEntity
        {
            List<T> result = new List<T>();
            foreach (object item in BLLFactory.Instance.GetAssociated(typeof(T)).List())
                result.Add((T)item);
            return result;
        }
    }
}
