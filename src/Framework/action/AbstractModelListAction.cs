using System.Collections.Generic;
using System.Reflection;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.attribute;

namespace JalvaTor.Framework.action
{
    /// <summary>
    /// What a list form does with one kind of model: a page of the models that pass its filters,
    /// in its sort order, and the current model it creates, updates or erases.
    /// The filters are keyed by name: one per model property marked [CriterionElement], inactive
    /// while its value is null, and any added with AddExpression.
    /// Pages are counted from 1. setPage, find and sort select the page they load; first, prev,
    /// next and last load the page beside it and leave the selected page (Scroller.SelectPos) to
    /// the caller, which moves it by the same step.
    /// </summary>
    public abstract class AbstractModelListAction<MODEL> where MODEL : class
    {
        protected MODEL model;

        private readonly Scroller<MODEL> scroller = new Scroller<MODEL>();
        private readonly Dictionary<string, Expression> expressions = new Dictionary<string, Expression>();
        private readonly List<SortField> sorts = new List<SortField>();
        private bool loaded;

        protected AbstractModelListAction()
        {
            foreach (PropertyInfo property in typeof(MODEL).GetProperties())
            {
                CriterionElementAttribute criterion = property.GetCustomAttribute<CriterionElementAttribute>();
                if (criterion != null)
                {
                    AddExpression(property.Name, new Expression(criterion.value, property.Name, false, false, null, null));
                }
            }
        }

        public abstract MODEL getNewModel();

        protected abstract IModelManager<MODEL> getModelManager();

        /// <summary>The loaded page; the first page is loaded when no search has run yet.</summary>
        public IList<MODEL> List
        {
            get
            {
                if (!loaded)
                {
                    find();
                }
                return scroller.RetList;
            }
        }

        /// <summary>Rows on a page; 0 loads every row on one page.</summary>
        public int RowCount
        {
            set { scroller.RowCount = value; }
        }

        public Scroller<MODEL> getScroller()
        {
            return scroller;
        }

        public int getPage()
        {
            return scroller.SelectPos;
        }

        public int getPageAmount()
        {
            return scroller.RowCount > 0 ? (scroller.AllRowCount + scroller.RowCount - 1) / scroller.RowCount : 1;
        }

        /// <summary>Index of the page's first row in the whole list, from 0.</summary>
        public int getFirst()
        {
            return scroller.StartPos;
        }

        /// <summary>Index of the page's last row in the whole list, from 1.</summary>
        public int getLast()
        {
            return scroller.StartPos + List.Count;
        }

        public int getAllRowCount()
        {
            return scroller.AllRowCount;
        }

        public Expression getExpression(string key)
        {
            Expression expression;
            return expressions.TryGetValue(key, out expression) ? expression : null;
        }

        /// <summary>Adds the filter under the key, in place of one already there.</summary>
        public void AddExpression(string key, Expression expression)
        {
            expressions[key] = expression;
        }

        public void RemoveExpression(string key)
        {
            expressions.Remove(key);
        }

        public SortField getSortField(string fieldName)
        {
            return sorts.Find(s => s.FieldName == fieldName);
        }

        /// <summary>
        /// Sorts by the field in the order: alone when clear is set, otherwise with the sort fields
        /// already set, first of them or last.
        /// </summary>
        protected void setSort(string fieldName, bool clear, bool first, SortField.Order order)
        {
            if (clear)
            {
                sorts.Clear();
            }
            sorts.RemoveAll(s => s.FieldName == fieldName);
            sorts.Insert(first ? 0 : sorts.Count, new SortField(fieldName, order));
        }

        /// <summary>
        /// Sorts the whole list by the field alone, the other way round when it is sorted by it
        /// already, and loads the first page.
        /// </summary>
        public void sort(string fieldName)
        {
            SortField sorted = getSortField(fieldName);
            setSort(fieldName, true, true, sorted != null && sorted == sorts[0] && sorted.isAsc() ? SortField.Order.DESC : SortField.Order.ASC);
            setPage(1);
        }

        /// <summary>Loads the first page of the models that pass the filters.</summary>
        public void find()
        {
            setPage(1);
        }

        public void setPage(int page)
        {
            scroller.SelectPos = page;
            getModelManager().getList(scroller, expressions.Values, sorts);
            loaded = true;
        }

        public void first()
        {
            Load(1);
        }

        public void prev()
        {
            Load(scroller.SelectPos - 1);
        }

        public void next()
        {
            Load(scroller.SelectPos + 1);
        }

        public void last()
        {
            Load(getPageAmount());
        }

        private void Load(int page)
        {
            int selected = scroller.SelectPos;
            setPage(page);
            scroller.SelectPos = selected;
        }

        /// <summary>Every model that passes the filters, in the sort order, on no page.</summary>
        public IList<MODEL> getList()
        {
            return getModelManager().getList(null, expressions.Values, sorts).RetList;
        }

        public MODEL getModel()
        {
            return model;
        }

        public void setModel(MODEL model)
        {
            this.model = model;
        }

        /// <summary>Makes the stored model of the id the current one, null when there is none.</summary>
        public void setModelById(object id)
        {
            model = getModelManager().findModelById(id);
        }

        public void createModel()
        {
            getModelManager().createModel(model);
        }

        public void updateModel()
        {
            getModelManager().updateModel(model);
        }

        public void eraseModel()
        {
            getModelManager().eraseModel(model);
        }
    }
}
