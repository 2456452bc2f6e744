/*
 * Results page: draws a column chart of votes per party, either over all votes or for one
 * municipality chosen in ListKommune, as raw counts or as percentages. Each query helper returns a
 * DataTable with PartiNavn plus either AntallStemmer or Prosent, and BindChart picks the helper
 * and points the series at the matching column. The buttonClicked field carries which button was
 * pressed from Prosent_Click into BindChart within the same request.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace FenmeVan
{
    public partial class stemmestatus : System.Web.UI.Page
    {
        /// <summary>
        /// Set only by Prosent_Click; ASP.NET builds a new page object per request, so it is null
        /// again on every other postback.
        /// </summary>
        protected string buttonClicked;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only on the first request: later postbacks keep the dropdown items and selection
                // from view state, and the button handlers redraw the chart.
                BindDropDownListKommune();
                BindChart("AntallStemmer");


            }
        }
        private void BindDropDownListKommune()
        {
            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            var coma = "SELECT * from Kommuner";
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
                // Text is the municipality name and value its Kid; BindChart passes the text, not
                // the value, to the per-municipality queries.
                System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem(row["KommuneNavn"].ToString(), row["Kid"].ToString());
                ListKommune.Items.Add(item);
            }
            ListKommune.DataBind();
        }
    


    
    private DataTable GetStemmeCount()
        {
            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                // Counts start from Stemme and join Parti, so only parties with at least one vote
                // get a row; grouping by name merges parties that share a name.
                string query = @"SELECT p.PartiNavn, COUNT(s.Sid) as AntallStemmer
                        FROM Stemme s
                        JOIN Parti p ON s.Pid = p.Pid
                        GROUP BY p.PartiNavn;";

                var cmd = new SqlCommand(query, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                var dr = cmd.ExecuteReader();
                dt.Load(dr);
                dr.Close();
                conn.Close();
            }
            return dt;
        }

        private void BindChart(string yValueMember)
        {
            
            

            // YValueMembers has to equal a column name in the table bound below: AntallStemmer or
            // Prosent.
            Chart1.Series[0].XValueMember = "PartiNavn"; // X-asse verdien er partinavnet
            Chart1.Series[0].YValueMembers = yValueMember; // Y-asse verdien er CountField (AntallStemmer, Prosent eller Antall per Kommune)
            Chart1.Series[0].ChartType = System.Web.UI.DataVisualization.Charting.SeriesChartType.Column;

            // Branch trace: with Prosent pressed, value "2.2" gives all-vote percentages and any
            // other item past index 0 gives that municipality's percentages; without it, "2.2" and
            // index 0 give all-vote counts and any other item gives that municipality's counts.
            DataTable chartDataTable;

            // Check which button is clicked and the selected value in ListKommune dropdown list
            if (buttonClicked == "ProsentButton" && ListKommune.SelectedValue == "2.2")
            {
                chartDataTable = GetProsentCount(); // Call the method to get the percentage values for each party
            }
            else if (buttonClicked == "ProsentButton" && ListKommune.SelectedIndex != 0)
            {
                chartDataTable = GetKommuneProsent(ListKommune.SelectedItem.Text);
            }

            else if (ListKommune.SelectedValue == "2.2")
            {
                chartDataTable = GetStemmeCount();// Call the method to get the vote count for each party
                
            }

            else if (ListKommune.SelectedIndex != 0)
            {
                chartDataTable = GetKommuneStemmeCount(ListKommune.SelectedItem.Text);// Call the method to get the vote count for a specific region
            }

            else
            {

                chartDataTable = GetStemmeCount();
            }

            // Bind the data source to the chart control and render the chart
            Chart1.DataSource = chartDataTable;
            Chart1.DataBind();
        }


        private DataTable GetKommuneStemmeCount(string selectedKommune)
        {
            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();

                // Filters by municipality name, so all Kommuner rows with that name count
                // together; a name with no votes yields an empty table.
                string query = @"SELECT p.PartiNavn, COUNT(s.Sid) as AntallStemmer
                        FROM Stemme s
                        JOIN Parti p ON s.Pid = p.Pid
                        JOIN Kommuner k ON s.Kid = k.Kid
                        WHERE k.KommuneNavn = @kommune
                        GROUP BY p.PartiNavn;";

                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    cmd.Parameters.Add("@kommune", SqlDbType.NVarChar).Value = selectedKommune;
                    cmd.CommandType = System.Data.CommandType.Text;
                    var dr = cmd.ExecuteReader();
                    dt.Load(dr);
                    dr.Close();
                }

                conn.Close();
            }
            return dt;
        }

        /// <summary>
        /// Leaves buttonClicked null, so BindChart takes one of the count branches.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Handle button1 click event
            BindChart("AntallStemmer");
        }

        /// <summary>
        /// Records the percentage button in buttonClicked before calling BindChart, which reads it
        /// in this same request.
        /// </summary>
        protected void Prosent_Click(object sender, EventArgs e)
        {
            // Handle button2 click event
            buttonClicked = "ProsentButton";
            BindChart("Prosent");
        }
        private DataTable GetProsentCount()
        {
            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                // The third ROUND argument 1 truncates instead of rounding: with 3 votes, a party
                // with 2 gets 66.666…, shown as 66.6, not 66.7. The divisor is every Stemme row;
                // with none, no group exists and the table is empty.
                string query = @"SELECT p.PartiNavn, ROUND(COUNT(v.Kid) * 100.0 / (SELECT COUNT(*) FROM Stemme), 1, 1) AS Prosent
                        FROM Stemme v
                        JOIN Parti p ON v.Pid = p.Pid
                        GROUP BY p.PartiNavn;";

                var cmd = new SqlCommand(query, conn);
                cmd.CommandType = System.Data.CommandType.Text;
                var dr = cmd.ExecuteReader();
                dt.Load(dr);
                dr.Close();
                conn.Close();
            }
            return dt;
        }

        private DataTable GetKommuneProsent(string selectedKommune)
        {
            string connString = ConfigurationManager.ConnectionStrings["ConnCms"].ConnectionString;
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                // The divisor counts only votes whose Kid belongs to a municipality of that name;
                // NULLIF turns a zero divisor into NULL so the division yields NULL instead of a
                // divide-by-zero error. Example: 4 votes there, 1 for a party, gives 25.0.
                using (SqlCommand cmd = new SqlCommand(@"SELECT p.PartiNavn, 
                    ROUND(COUNT(v.Kid) * 100.0 / NULLIF((SELECT COUNT(*) FROM Stemme WHERE Kid IN (SELECT Kid FROM Kommuner WHERE KommuneNavn = @kommune )), 0), 1, 1) AS Prosent
                    FROM Stemme v
                    JOIN Parti p ON v.Pid = p.Pid
                    WHERE v.Kid IN (SELECT Kid FROM Kommuner WHERE KommuneNavn = @kommune)
                    GROUP BY p.PartiNavn;", conn))
                {
                    // One parameter serves both @kommune references in the query.
                    cmd.Parameters.Add("@kommune", SqlDbType.NVarChar).Value = selectedKommune;
                    cmd.CommandType = System.Data.CommandType.Text;
                    var dr = cmd.ExecuteReader();
                    dt.Load(dr);
                    dr.Close();
                }
                conn.Close();
            }
            return dt;
        }
    }

}
