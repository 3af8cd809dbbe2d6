using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Web.Generic.DataGridTools
{
    /// <summary>
    /// Sends the grid to the browser as an Excel (.xls) download: the grid's HTML table, its cell
    /// text encoded by CellFormater.
    /// </summary>
    public class DataGridExcelExporter : DataGridExporterBase
    {
        public DataGridExcelExporter(System.Web.UI.WebControls.DataGrid dg)
            : base(dg)
        {
        }

        public override void Export()
        {
            Export("export.xls");
        }

        public void Export(string fileName)
        {
            HttpResponse response = CurrentPage.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", "attachment;filename=" + fileName);

            CellFormater formater = new CellFormater();
            foreach (DataGridItem item in MyDataGrid.Items)
                formater.AdHocHTMLEncode(item);

            StringWriter text = new StringWriter();
            MyDataGrid.RenderControl(new HtmlTextWriter(text));
            response.Write(text.ToString());
            response.End();
        }
    } //Class Stops
} //Namespace Stops
