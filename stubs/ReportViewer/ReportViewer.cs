// STAND-IN for ReportViewer's Microsoft.Reporting.WebForms (the library can't be had here), written
// for this project; it is not the real library and reads no .rdlc. The report viewer shows the
// parameters and the rows of each data source it was handed as plain tables, and Render returns
// those same rows as plain text in the format's place, with the format's mime type and extension.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public enum ProcessingMode { Local, Remote }

    public class ReportViewer : WebControl, IPostBackEventHandler
    {
        /// <summary>Raised by the viewer's Refresh link.</summary>
        public event System.ComponentModel.CancelEventHandler ReportRefresh;
        private readonly LocalReport localReport = new LocalReport();
        public LocalReport LocalReport { get { return localReport; } }
        public ProcessingMode ProcessingMode { get; set; }
        public bool ShowExportControls { get; set; }
        /// <summary>
        /// Ignored here; the real viewer paints its splitter bar in this colour.
        /// </summary>
        public System.Drawing.Color SplitterBackColor { get; set; }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (ReportRefresh != null) ReportRefresh(this, new System.ComponentModel.CancelEventArgs());
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (ReportRefresh != null)
                writer.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, "Refresh") + "\">Refresh</a>");
            if (localReport.DataSources.Count == 0) return;
            var parameters = new DataTable("Parameters");
            parameters.Columns.Add("Parameter");
            parameters.Columns.Add("Value");
            foreach (ReportParameter parameter in localReport.Parameters)
                parameters.Rows.Add(parameter.Name, string.Join(", ", parameter.Values));
            WriteTable(writer, parameters);
            foreach (var source in localReport.DataSources)
            {
                var table = LocalReport.ToTable(source.Value);
                writer.Write("<h4>" + HttpUtility.HtmlEncode(source.Name) + "</h4>");
                WriteTable(writer, table);
                foreach (DataRow row in table.Rows)
                    foreach (var sub in localReport.SubreportSources(row))
                    {
                        writer.Write("<h5>" + HttpUtility.HtmlEncode(sub.Name) + "</h5>");
                        WriteTable(writer, LocalReport.ToTable(sub.Value));
                    }
            }
        }

        private static void WriteTable(HtmlTextWriter writer, DataTable table)
        {
            writer.Write("<table border=\"1\" class=\"report\"><tr>");
            foreach (DataColumn column in table.Columns)
                writer.Write("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
            writer.Write("</tr>");
            foreach (DataRow row in table.Rows)
                writer.Write("<tr>" + string.Concat(row.ItemArray.Select(v => "<td>" + HttpUtility.HtmlEncode(Convert.ToString(v)) + "</td>")) + "</tr>");
            writer.Write("</table>");
        }
    }

    public class LocalReport
    {
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        public string ReportPath { get; set; }
        public ReportDataSourceCollection DataSources { get { return dataSources; } }
        public IList<ReportParameter> Parameters { get { return parameters; } }
        public event SubreportProcessingEventHandler SubreportProcessing;

        public void SetParameters(ReportParameter parameter)
        {
            parameters.RemoveAll(p => p.Name == parameter.Name);
            parameters.Add(parameter);
        }

        /// <summary>Asks for a subreport's data for one row, handing its columns as the subreport's parameters.</summary>
        internal IList<ReportDataSource> SubreportSources(DataRow row)
        {
            var args = new SubreportProcessingEventArgs();
            if (SubreportProcessing == null) return args.DataSources;
            foreach (DataColumn column in row.Table.Columns)
                args.Parameters.Add(new ReportParameter(column.ColumnName, Convert.ToString(row[column])));
            SubreportProcessing(this, args);
            return args.DataSources;
        }

        internal static DataTable ToTable(object value)
        {
            if (value is DataTable) return (DataTable)value;
            if (value is DataView) return ((DataView)value).ToTable();
            return new DataTable();
        }

        /// <summary>Writes the parameters, then each data source's columns and rows (subreport rows under their row), tab separated.</summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            // deviceInfo is ignored here, where the real LocalReport reads rendering settings from
            // it, and only these three format names are accepted, where the real one also takes
            // others such as IMAGE.
            switch ((format ?? "").ToUpperInvariant())
            {
                case "EXCEL": mimeType = "application/vnd.ms-excel"; fileNameExtension = "xls"; break;
                case "WORD": mimeType = "application/msword"; fileNameExtension = "doc"; break;
                case "PDF": mimeType = "application/pdf"; fileNameExtension = "pdf"; break;
                default: throw new ArgumentException("The rendering extension '" + format + "' is not supported.");
            }
            encoding = "utf-8";
            streams = new string[0];
            warnings = new Warning[0];
            var text = new StringBuilder();
            foreach (var parameter in parameters)
                text.Append(parameter.Name + ": " + string.Join(", ", parameter.Values) + "\r\n");
            foreach (var source in dataSources)
            {
                text.Append("\r\n" + source.Name + "\r\n");
                WriteRows(text, LocalReport.ToTable(source.Value), "", true);
            }
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        private void WriteRows(StringBuilder text, DataTable table, string indent, bool withSubreports)
        {
            text.Append(indent + string.Join("\t", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) + "\r\n");
            foreach (DataRow row in table.Rows)
            {
                text.Append(indent + string.Join("\t", row.ItemArray.Select(Convert.ToString)) + "\r\n");
                if (withSubreports)
                    foreach (var sub in SubreportSources(row))
                        WriteRows(text, ToTable(sub.Value), indent + "\t", false);
            }
        }
    }

    public class ReportDataSourceCollection : List<ReportDataSource> { }

    public class ReportDataSource
    {
        public ReportDataSource() { }
        public ReportDataSource(string name, object dataSourceValue) { Name = name; Value = dataSourceValue; }
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value) { Name = name; Values = new List<string> { value }; }
        public string Name { get; set; }
        public IList<string> Values { get; private set; }
    }

    public class ReportParameterCollection : List<ReportParameter>
    {
        public ReportParameter this[string name] { get { return Find(p => p.Name == name); } }
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class SubreportProcessingEventArgs : EventArgs
    {
        private readonly ReportParameterCollection parameters = new ReportParameterCollection();
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        public ReportParameterCollection Parameters { get { return parameters; } }
        public ReportDataSourceCollection DataSources { get { return dataSources; } }
    }

    public class Warning { }
}
