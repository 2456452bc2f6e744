namespace FenmeVan
{
    public partial class harstemt
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
