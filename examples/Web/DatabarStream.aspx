<%@ Page Language="C#" %>
<%@ Import Namespace="System.Drawing.Imaging" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="MidaDex.DatabarServerControl" %>
<script runat="server">
    // Streaming: writes a DataBar control's symbol (Code 128 unless symbology=... says otherwise) as a
    // PNG and no file; point an <img src="DatabarStream.aspx?data=..."> here.
    protected void Page_Load(object sender, EventArgs e)
    {
        var barcode = new DatabarBarcode();
        barcode.SymbologyID = (DatabarBarcode.Symbologies)Enum.Parse(typeof(DatabarBarcode.Symbologies), Request.QueryString["symbology"] ?? "Code128", true);
        barcode.DataToEncode = Request.QueryString["data"] ?? "MidaDex streamed";
        using (var image = barcode.GetBitmapImageForBinaryStream())
        using (var png = new MemoryStream())
        {
            image.Save(png, ImageFormat.Png);
            Response.ContentType = "image/png";
            Response.BinaryWrite(png.ToArray());
        }
        Response.End();
    }
</script>
