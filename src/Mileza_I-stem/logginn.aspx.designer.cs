namespace FenmeVan
{
    public partial class logginn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox kodetxt;
        protected global::System.Web.UI.WebControls.Button loginbtn;
        protected global::System.Web.UI.WebControls.Label lblerror;
    }
}
