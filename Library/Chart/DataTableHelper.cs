using System;
using System.Data;

namespace EvreTix.Common
{
    public class DataTableHelper
    {
        /// <summary>The rows of page cpage (from 1) of dt, pageSize a page; a page past either end gives the nearest one.</summary>
        public DataTable PageDT(DataTable dt, int pageSize, int cpage)
        {
            DataTable page = dt.Clone();
            int pageCount = PageCommon.GetPageCount(pageSize, dt.Rows.Count);
            cpage = Math.Max(1, Math.Min(cpage, pageCount));
            for (int i = (cpage - 1) * pageSize; i < dt.Rows.Count && i < cpage * pageSize; i++)
            {
                page.ImportRow(dt.Rows[i]);
            }
            return page;
        }
    }
}
