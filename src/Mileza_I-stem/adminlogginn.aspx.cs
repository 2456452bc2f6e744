/*
 * Checks a typed admin code against the AdminPassord app setting and, on a match, sets the session
 * flag that adminside.aspx requires before redirecting there.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
namespace FenmeVan
{
    public partial class adminlogginn : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void loginbtn_Click(object sender, EventArgs e)
        {
            string brukerkodetxt = kodetxt.Text;

            // Exact, case-sensitive string equality; a wrong code only shows the error label and
            // sets no flag.
            if (brukerkodetxt == ConfigurationManager.AppSettings["AdminPassord"])
            {
                Session["IsAdminLoggedIn"] = true;
                Response.Redirect("adminside.aspx");
            }
            else
            {
                lblerror.Text = "Feil passord";
            }
        }
    }
}
