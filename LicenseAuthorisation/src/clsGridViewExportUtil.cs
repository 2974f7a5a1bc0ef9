using System.Web.UI.WebControls;

/// <summary>
/// Exports a grid as an Excel (HTML) file: its header and rows are moved into a plain table, which
/// renders outside the page's form, and written out by clsCommon.ExportPanelToExcel.
/// </summary>
public class clsGridViewExportUtil
{
    public static void Export(string fileName, GridView gv)
    {
        Table table = new Table();
        if (gv.HeaderRow != null)
        {
            table.Rows.Add(gv.HeaderRow);
        }
        foreach (GridViewRow row in gv.Rows)
        {
            table.Rows.Add(row);
        }
        Panel panel = new Panel();
        panel.Controls.Add(table);
        clsCommon.ExportPanelToExcel(panel, fileName);
    }
}
