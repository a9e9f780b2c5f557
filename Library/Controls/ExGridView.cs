using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Controls
{
    /// <summary>A GridView whose pager offers a page-size box; a changed size is handed to txtFunc.</summary>
    public class ExGridView : GridView
    {
        public delegate void TxtPageSizeChange(string size);

        public TxtPageSizeChange txtFunc;

        private string SizeFieldName
        {
            get { return UniqueID + "$txtPageSize"; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string size = Page.IsPostBack ? Page.Request.Form[SizeFieldName] : null;
            if (txtFunc != null && !string.IsNullOrEmpty(size) && size != PageSize.ToString())
                txtFunc(size);
        }

        protected override void InitializePager(GridViewRow row, int columnSpan, PagedDataSource pagedDataSource)
        {
            base.InitializePager(row, columnSpan, pagedDataSource);
            row.Cells[0].Controls.Add(new LiteralControl("<span class='pagesize'>共" + pagedDataSource.DataSourceCount + "条记录 每页<input type='text' name='"
                + SizeFieldName + "' value='" + PageSize + "' size='3' onchange='this.form.submit();' />条</span>"));
        }
    }
}
