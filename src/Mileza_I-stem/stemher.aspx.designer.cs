namespace FenmeVan
{
    public partial class stemher
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ListParti;
        protected global::System.Web.UI.WebControls.Button ButtonVote;
        protected global::System.Web.UI.WebControls.Label lbl;
    }
}
