/*
 * Voter login: looks up the typed code in Users and lets the voter in only if that row still has
 * stemt = 0. A match sets the IsLoggedIn session flag that stemher.aspx checks and redirects
 * there; stemher also reads the code back from Session["@UID"] to record the vote.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;

namespace FenmeVan
{
    public partial class logginn : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Check if the user is already logged in
            if (!IsPostBack)
            {
                if (Session["IsLoggedIn"] != null)
                {
                    bool isLoggedIn = (bool)Session["IsLoggedIn"];
                }
            }
        }

        protected void loginbtn_Click(object sender, EventArgs e)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                // A row comes back only for an existing code that has not voted, so an unknown
                // code and a used code get the same error.
                string query = "SELECT UID FROM Users WHERE UID = @UID AND stemt = 0";
                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    string brukerkodetxt = kodetxt.Text;
                    // Stored before the check, so a failed attempt still replaces any code kept
                    // from an earlier one.
                    Session["@UID"] = brukerkodetxt;
                    cmd.Parameters.AddWithValue("@UID", brukerkodetxt);
                    conn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        dr.Close();
                        Session["IsLoggedIn"] = true;
                        Response.Redirect("stemher.aspx");
                    }
                    else
                    {
                        lblerror.Text = "Feil kode eller du har stemt allerede";

                    }
                }
            }
        }

    }
}
