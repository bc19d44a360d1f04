<%@ Page Language="C#" %>
<%@ Import Namespace="System.Drawing.Imaging" %>
<%@ Import Namespace="System.IO" %>
<script runat="server">
    // Streaming: writes the symbol as a PNG and no file; point an <img src="Stream.aspx?data=..."> here.
    protected void Page_Load(object sender, EventArgs e)
    {
        var barcode = new DataMatrixBarcode();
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
