using System.Collections.Generic;

namespace JalvaTor.Framework.util
{
    /// <summary>
    /// One page of a list: its rows, the page size, the selected page (from 1) and the number of
    /// rows in the whole list.
    /// </summary>
    public class Scroller<T>
    {
        private int selectPos = 1;

        public IList<T> RetList { get; set; }

        /// <summary>Rows on a page; 0 or less means all rows on one page.</summary>
        public int RowCount { get; set; }

        /// <summary>Whether the next query also counts the rows of the whole list.</summary>
        public bool GetAllRowCount { get; set; }

        public int AllRowCount { get; set; }

        /// <summary>The selected page, from 1.</summary>
        public int SelectPos
        {
            get { return selectPos; }
            set { selectPos = value < 1 ? 1 : value; }
        }

        /// <summary>Index of the page's first row in the whole list.</summary>
        public int StartPos
        {
            get { return RowCount > 0 ? (SelectPos - 1) * RowCount : 0; }
            set { SelectPos = RowCount > 0 ? value / RowCount + 1 : 1; }
        }

        public Scroller()
        {
            RetList = new List<T>();
            GetAllRowCount = true;
        }

        public Scroller(int rowCount) : this()
        {
            RowCount = rowCount;
        }

        public bool hasNext()
        {
            return RowCount > 0 && SelectPos * RowCount < AllRowCount;
        }

        public bool hasPrev()
        {
            return SelectPos > 1;
        }
    }

    /// <summary>A field a list is sorted by, and the direction.</summary>
    public class SortField
    {
        public enum Order
        {
            ASC,
            DESC
        }

        public string FieldName { get; set; }

        public Order Orders { get; set; }

        public SortField(string fieldName, Order order)
        {
            FieldName = fieldName;
            Orders = order;
        }

        public bool isAsc()
        {
            return Orders == Order.ASC;
        }
    }
}
