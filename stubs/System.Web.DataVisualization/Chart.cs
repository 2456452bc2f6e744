// STAND-IN (stubs/): erstatter Chart-kontrollen i System.Web.DataVisualization, som Mono ikke har og intet
// register leverer. Den tegner ikke noe bilde: ved DataBind leser den X- og Y-kolonnen som hver serie navngir
// fra hver bundet rad, og viser dem som en HTML-tabell (en rad per punkt, med etikett og verdi).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace System.Web.UI.DataVisualization.Charting
{
    public enum SeriesChartType { Column }

    public class Series
    {
        public string Name { get; set; }
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }
        /// <summary>
        /// ChartType is stored but never used when rendering, unlike Chart, where it decides how
        /// the series is drawn.
        /// </summary>
        public SeriesChartType ChartType { get; set; }
        internal readonly List<object[]> Punkter = new List<object[]>();
    }

    public class SeriesCollection : List<Series> { }

    [ParseChildren(true)]
    public class Chart : WebControls.WebControl
    {
        public Chart() : base(HtmlTextWriterTag.Table) { }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get; } = new SeriesCollection();

        public object DataSource { get; set; }

        public override void DataBind()
        {
            base.DataBind();
            var rader = DataSource is IListSource liste ? liste.GetList() : DataSource as IEnumerable;
            foreach (var serie in Series)
            {
                serie.Punkter.Clear();
                foreach (var rad in rader ?? new object[0])
                    serie.Punkter.Add(new[] { DataBinder.GetPropertyValue(rad, serie.XValueMember), DataBinder.GetPropertyValue(rad, serie.YValueMembers) });
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (var serie in Series)
                foreach (var punkt in serie.Punkter)
                    writer.Write("<tr><th>{0}</th><td>{1}</td></tr>", HttpUtility.HtmlEncode(punkt[0]), HttpUtility.HtmlEncode(punkt[1]));
        }
    }
}
