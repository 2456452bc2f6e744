/*
 * Admin page for the Kommuner and Parti tables: each click handler opens its own connection, runs
 * one statement, loads the table into a DataTable and binds it to GridView1 (municipalities) or
 * GridView2 (parties). Page_Load first sends any session without the IsAdminLoggedIn flag, which
 * adminlogginn.aspx sets, to the login page. Add, delete and rename reselect the whole table on
 * the same connection after the change, so the grid shows the table as it stands afterwards. The
 * search handlers bind only exact name matches.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI.DataVisualization;
namespace webapptest
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Bare en admin som har logget inn får se og endre kommuner og partier
            if (Session["IsAdminLoggedIn"] == null)
            {
                // Redirect ends the response, so no click handler on this page runs for a session
                // without the flag; the check is only that the key exists, not what value it
                // holds.
                Response.Redirect("adminlogginn.aspx");
            }
        }


        //KNAPP ÅPNE/LUKKE TABLE GRIDVIEW1 - (KOMMUNER)
        protected void GetAllKommuner_Click(object sender, EventArgs e)
        {
            // Each handler reads the ConnCms connection string again and opens a fresh connection
            // that the using block disposes, so no connection is held between clicks.
            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                // SELECT * means the DataTable gets whatever columns Kommuner has, since Load
                // builds its columns from the reader's schema.
                var cmd = new SqlCommand("SELECT * from Kommuner", conn);
                cmd.CommandType = System.Data.CommandType.Text;
                var dr = cmd.ExecuteReader();
                dt.Load(dr);
                dr.Close();
                conn.Close();

            }
            this.GridView1.DataSource = dt;
            GridView1.DataBind();
        }

        //KNAPP ÅPNE/LUKKE TABLE GRIDVIEW2 - (PARTIER)
        protected void OversiktPartier_Click(object sender, EventArgs e)
        {
            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand("SELECT * from Parti", conn);
                cmd.CommandType = System.Data.CommandType.Text;
                var dr = cmd.ExecuteReader();
                dt.Load(dr);
                dr.Close();
                conn.Close();

            }
            // Parti rows go to the second grid; every party handler below rebinds GridView2 the
            // same way.
            this.GridView2.DataSource = dt;
            GridView2.DataBind();
        }

        //KOMMUNER-BUTTON LEGG TIL
        protected void ButtonLeggTil_Click(object sender, EventArgs e)
        {
            var connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;



            // Both values come straight from the text boxes as NChar parameters; if the insert
            // fails, ExecuteNonQuery throws before the reselect, so GridView1 is not rebound.
            var coma = "INSERT into Kommuner(KommuneNavn, Kid) VALUES (@KommuneNavn, @Kid)";
            DataTable dt = new DataTable();
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(coma, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                SqlParameter para;
                para = new SqlParameter("@KommuneNavn", System.Data.SqlDbType.NChar);
                para.Value = TextBoxLeggTilKommune.Text;
                cmd.Parameters.Add(para);

                // The Kid typed here is what stemmestatus joins Stemme.Kid against, so it has to
                // match the Kid values stored for voters in Users.
                para = new SqlParameter("@Kid", System.Data.SqlDbType.NChar);
                para.Value = TextBoxLeggTilKid.Text;
                cmd.Parameters.Add(para);

                cmd.ExecuteNonQuery();
                // Reselects on the still-open connection so the grid reflects the insert, e.g. 5
                // rows before a successful insert give 6 rows bound.
                cmd = new SqlCommand("SELECT * from Kommuner", conn);
                dt.Load(cmd.ExecuteReader());
                conn.Close();

            }


            // Binding happens after the using block has closed the connection; the DataTable
            // already holds the rows.
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }

        //KOMMUNE-BUTTON SLETT
        protected void ButtonSlettKommune_Click(object sender, EventArgs e)
        {
            var connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;



            // Deletes every row whose name equals the text; if none match, nothing is removed and
            // the grid still reloads unchanged.
            var coma = "DELETE FROM Kommuner WHERE KommuneNavn = @kona";

            DataTable dt = new DataTable();
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(coma, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                SqlParameter para;
                para = new SqlParameter("@kona", System.Data.SqlDbType.NChar);
                // The typed name travels as a parameter value, not as part of the SQL text.
                para.Value = SlettKommuneTextBox.Text;
                cmd.Parameters.Add(para);
                cmd.ExecuteNonQuery();
                cmd = new SqlCommand("SELECT * from Kommuner", conn);
                dt.Load(cmd.ExecuteReader());
                conn.Close();

            }


            GridView1.DataSource = dt;
            GridView1.DataBind();
        }

        //KOMMUNER-BUTTON OPPDATER
        protected void OppdaterKommuneButton_Click(object sender, EventArgs e)
        {


            var connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;



            // Renames every row with the old name to the new one; @komnav is the old name and
            // @komnavn the new, and SqlClient matches parameters by name, not by the order they
            // are added.
            var coma = "UPDATE Kommuner SET KommuneNavn = @komnavn WHERE KommuneNavn = @komnav";
            DataTable dt = new DataTable();
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(coma, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                SqlParameter para;
                para = new SqlParameter("@komnav", System.Data.SqlDbType.NChar);
                para.Value = KommuneGammelTextBox.Text;
                cmd.Parameters.Add(para);

                para = new SqlParameter("@komnavn", System.Data.SqlDbType.NChar);
                para.Value = KommuneNyTextBox.Text;
                cmd.Parameters.Add(para);

                // If no row has the old name, zero rows change and the reload shows the table as
                // before.
                cmd.ExecuteNonQuery();
                cmd = new SqlCommand("SELECT * from Kommuner", conn);
                dt.Load(cmd.ExecuteReader());
                conn.Close();

            }


            GridView1.DataSource = dt;
            GridView1.DataBind();
        }

        //KOMMUNER-BUTTON SØK
        protected void SøkKommuneButton_Click(object sender, EventArgs e)
        {

            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            DataTable dt = new DataTable();
            // Exact match only: a partial name returns no rows, and an empty result binds an empty
            // table to GridView1.
            string SQL = "SELECT * from Kommuner where KommuneNavn = @KommuneNavn";
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(SQL, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                SqlParameter para;
                para = new SqlParameter("@KommuneNavn", System.Data.SqlDbType.NChar);
                para.Value = SøkKommuneTekst.Text;
                cmd.Parameters.Add(para);
                var dr = cmd.ExecuteReader();
                dt.Load(dr);
                dr.Close();
                conn.Close();


            }
            // The search result replaces whatever GridView1 showed before, including the table
            // left by an add or delete.
            this.GridView1.DataSource = dt;
            GridView1.DataBind();
        }

        //PARTIER-BUTTON LEGG TIL
        protected void ButtonLeggTilParti_Click(object sender, EventArgs e)
        {
            var connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;



            // Same pattern as the municipality insert: PartiNavn and Pid from the text boxes, then
            // the whole Parti table is reselected for GridView2.
            var coma = "INSERT into Parti(PartiNavn, Pid) VALUES (@PartiNavn, @pid)";

            DataTable dt = new DataTable();
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(coma, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                SqlParameter para;
                para = new SqlParameter("@PartiNavn", System.Data.SqlDbType.NChar);
                para.Value = TextBoxLeggTilPartiNavn.Text;
                cmd.Parameters.Add(para);

                // Pid must be digits: stemher.aspx turns the party's Pid back into an int with
                // int.Parse when a vote is cast.
                para = new SqlParameter("@pid", System.Data.SqlDbType.NChar);
                para.Value = TextBoxLeggTilPid.Text;
                cmd.Parameters.Add(para);
                // A failed insert throws here, before the reselect, leaving GridView2 as it was.
                cmd.ExecuteNonQuery();
                cmd = new SqlCommand("SELECT * from Parti", conn);
                dt.Load(cmd.ExecuteReader());

                conn.Close();

            }


            GridView2.DataSource = dt;
            GridView2.DataBind();
        }

        //PARTI-BUTTON SLETT
        protected void ButtonSlettParti_Click(object sender, EventArgs e)
        {

            var connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;



            // Removes every Parti row with this exact name, then reloads GridView2.
            var coma = "DELETE FROM Parti WHERE PartiNavn = @pana";

            DataTable dt = new DataTable();
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(coma, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                SqlParameter para;
                para = new SqlParameter("@pana", System.Data.SqlDbType.NChar);
                para.Value = SlettPartiTextBox.Text;
                cmd.Parameters.Add(para);
                cmd.ExecuteNonQuery();
                cmd = new SqlCommand("SELECT * from Parti", conn);
                dt.Load(cmd.ExecuteReader());
                conn.Close();

            }


            GridView2.DataSource = dt;
            GridView2.DataBind();
        }

        //PARTI-BUTTON OPPDATER
        protected void OppdaterPartiButton_Click(object sender, EventArgs e)
        {

            var connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;



            // @parnav holds the old name and @parnavn the new; every row with the old name is
            // renamed.
            var coma = "UPDATE Parti SET PartiNavn = @parnavn WHERE PartiNavn = @parnav";
            DataTable dt = new DataTable();
            using (var conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(coma, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                SqlParameter para;
                para = new SqlParameter("@parnav", System.Data.SqlDbType.NChar);
                para.Value = PartiGammelTextBox.Text;
                cmd.Parameters.Add(para);

                para = new SqlParameter("@parnavn", System.Data.SqlDbType.NChar);
                para.Value = PartiNyTextBox.Text;
                cmd.Parameters.Add(para);

                cmd.ExecuteNonQuery();
                cmd = new SqlCommand("SELECT * from Parti", conn);
                dt.Load(cmd.ExecuteReader());
                conn.Close();

            }


            GridView2.DataSource = dt;
            GridView2.DataBind();
        }

        //PARTI-BUTTON SØK
        protected void SøkPartiButton_Click(object sender, EventArgs e)
        {

            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            DataTable dt = new DataTable();
            // Exact-name lookup bound to GridView2; no match gives an empty grid.
            string SQL = "SELECT * from Parti where PartiNavn = @partnavn";
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                var cmd = new SqlCommand(SQL, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                SqlParameter para;
                para = new SqlParameter("@partnavn", System.Data.SqlDbType.NChar);
                para.Value = SøkPartiTekst.Text;
                cmd.Parameters.Add(para);
                var dr = cmd.ExecuteReader();
                dt.Load(dr);
                dr.Close();
                conn.Close();


            }
            this.GridView2.DataSource = dt;
            GridView2.DataBind();
        }
    }
}
