namespace webapptest
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TextBoxLeggTilKommune;
        protected global::System.Web.UI.WebControls.TextBox TextBoxLeggTilKid;
        protected global::System.Web.UI.WebControls.Button ButtonLeggTil;
        protected global::System.Web.UI.WebControls.TextBox SlettKommuneTextBox;
        protected global::System.Web.UI.WebControls.Button ButtonSlettKommune;
        protected global::System.Web.UI.WebControls.TextBox KommuneGammelTextBox;
        protected global::System.Web.UI.WebControls.TextBox KommuneNyTextBox;
        protected global::System.Web.UI.WebControls.Button OppdaterKommuneButton;
        protected global::System.Web.UI.WebControls.TextBox SøkKommuneTekst;
        protected global::System.Web.UI.WebControls.Button SøkKommuneButton;
        protected global::System.Web.UI.WebControls.Button OversiktKommunerButton;
        protected global::System.Web.UI.WebControls.TextBox TextBoxLeggTilPartiNavn;
        protected global::System.Web.UI.WebControls.TextBox TextBoxLeggTilPid;
        protected global::System.Web.UI.WebControls.Button ButtonLeggTilParti;
        protected global::System.Web.UI.WebControls.TextBox SlettPartiTextBox;
        protected global::System.Web.UI.WebControls.Button ButtonSlettParti;
        protected global::System.Web.UI.WebControls.TextBox PartiGammelTextBox;
        protected global::System.Web.UI.WebControls.TextBox PartiNyTextBox;
        protected global::System.Web.UI.WebControls.Button OppdaterPartiButton;
        protected global::System.Web.UI.WebControls.TextBox SøkPartiTekst;
        protected global::System.Web.UI.WebControls.Button SøkPartiButton;
        protected global::System.Web.UI.WebControls.Button OversiktPartier;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.GridView GridView2;
    }
}
