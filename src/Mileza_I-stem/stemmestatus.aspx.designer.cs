namespace FenmeVan
{
    public partial class stemmestatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ListKommune;
        protected global::System.Web.UI.WebControls.Label lbl;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Prosent;
        protected global::System.Web.UI.DataVisualization.Charting.Chart Chart1;
    }
}
