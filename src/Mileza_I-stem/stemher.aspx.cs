/*
 * Voting page: only a session with IsLoggedIn true gets in, the party dropdown is filled from
 * Parti, and a vote click inserts one Stemme row tagged with the voter's municipality id. The
 * voter's code comes from Session["@UID"], set by logginn.aspx. After the insert the user's stemt
 * is set to 1, which the logginn query then rejects, the flag is cleared and the browser goes to
 * harstemt.aspx.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace FenmeVan
{
    public partial class stemher : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Check if the user is logged in
            if (Session["IsLoggedIn"] != null && (bool)Session["IsLoggedIn"])
            {
                // Filling only on the first request keeps the dropdown's items and the chosen
                // party across the vote postback instead of adding the list again.
                if (!this.Page.IsPostBack)
                {
                    BindDropDownListParti();
                }
            }
            else
            {
                // Redirect to the login page
                Response.Redirect("logginn.aspx");
            }
        }

        private void BindDropDownListParti()
        {
            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            var coma = "SELECT * from Parti";
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(coma, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                var dr = cmd.ExecuteReader();
                dt.Load(dr);
                dr.Close();
                conn.Close();

            }


            foreach (DataRow row in dt.Rows)
            {
                // Text is the party name and value is Pid as a string; ButtonVote_Click parses the
                // value back with int.Parse.
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(row["PartiNavn"].ToString(), row["Pid"].ToString());
                ListParti.Items.Add(item);
            }
            ListParti.DataBind();
        }

        protected void ButtonVote_Click(object sender, EventArgs e)
        {
            // Index 0 is treated as no choice made: only the label is set and nothing is written.
            if (ListParti.SelectedIndex == 0)
            {
                lbl.Text = "Velg parti";
            }
            else
            {

                SqlParameter para;
                var connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;

                using (var conn = new SqlConnection(connString))
                {
                    conn.Open();
                    string uid = (string)Session["@UID"];
                    // Stays 0 when Users has no row for the code, and that 0 is then written as
                    // the vote's Kid.
                    int kid = 0;
                    string kidQuery = "SELECT Kid FROM Users WHERE UID = @UID";
                    using (SqlCommand kidCmd = new SqlCommand(kidQuery, conn))
                    {
                        kidCmd.Parameters.AddWithValue("@UID", uid);
                        object kidResult = kidCmd.ExecuteScalar();
                        if (kidResult != null)
                        {
                            kid = Convert.ToInt32(kidResult);
                        }
                    }

                    var coma = "INSERT INTO Stemme (Kid, Pid) VALUES (@kid, @pid)";
                    using (var cmd = new SqlCommand(coma, conn))
                    {
                        cmd.CommandType = System.Data.CommandType.Text;


                        para = new SqlParameter("@kid", System.Data.SqlDbType.Int);
                        para.Value = kid;
                        cmd.Parameters.Add(para);

                        para = new SqlParameter("@pid", System.Data.SqlDbType.Int);
                        para.Value = int.Parse(ListParti.SelectedValue);
                        cmd.Parameters.Add(para);

                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    ButtonVote.Enabled = false;
                }



                // Runs on a new connection with no transaction shared with the insert above, which
                // is already done by this point.
                using (SqlConnection conn = new SqlConnection(connString))
                {
                    // Prepare the SQL query to update the 'stemt' column for the specific UID
                    string updateQuery = "UPDATE Users SET stemt = 1 WHERE UID = @UID";

                    using (SqlCommand cmd = new SqlCommand(updateQuery, conn))
                    {
                        string brukeruid = (string)Session["@UID"];
                        cmd.Parameters.AddWithValue("@UID", brukeruid);
                        conn.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        
                        // Clearing the flag sends any later visit to this page back to the login
                        // page.
                        Session["IsLoggedIn"] = false;
                        Response.Redirect("harstemt.aspx");

                        
                    }
                }
            }
        }
    }
}
