<%@ Page Language="C#" %>
<%@ Register Assembly="MidaDex" Namespace="MidaDex.DataMatrixServerControl" TagPrefix="dm" %>
<%@ Register Assembly="MidaDex" Namespace="MidaDex.DatabarServerControl" TagPrefix="db" %>
<script runat="server">
    // Default.aspx?data=...&mode=C40&size=C12X36 tries other data, encodations and sizes.
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["data"] != null)
            dataMatrix.DataToEncode = Request.QueryString["data"];
        if (Request.QueryString["mode"] != null)
            dataMatrix.EncodingMode = (EncodingModes)Enum.Parse(typeof(EncodingModes), Request.QueryString["mode"], true);
        if (Request.QueryString["size"] != null)
            dataMatrix.PreferredFormat = (PreferredFormats)Enum.Parse(typeof(PreferredFormats), Request.QueryString["size"], true);
    }
</script>
<!DOCTYPE html>
<html>
<head>
    <title>MidaDex server controls</title>
</head>
<body>
    <h1>MidaDex server controls</h1>
    <h2>Data Matrix</h2>
    <dm:DataMatrixBarcode ID="dataMatrix" runat="server" DataToEncode="MidaDex Data Matrix 0123456789" />
    <h3>Streamed by Stream.aspx</h3>
    <img src="Stream.aspx?data=MidaDex+streamed" alt="Data Matrix streamed" />
    <h2>DataBar control: UPC/EAN and Code 128</h2>
    <db:DatabarBarcode ID="upcA" runat="server" SymbologyID="UPCa" DataToEncode="0360002914512" />
    <db:DatabarBarcode ID="upcE" runat="server" SymbologyID="UPCe" DataToEncode="012345612345" />
    <db:DatabarBarcode ID="ean13" runat="server" SymbologyID="Ean13" DataToEncode="59012341234599" />
    <db:DatabarBarcode ID="ean8" runat="server" SymbologyID="Ean8" DataToEncode="963850754321" />
    <db:DatabarBarcode ID="code128" runat="server" SymbologyID="Code128" DataToEncode="MidaDex 128" />
    <h3>Streamed by DatabarStream.aspx</h3>
    <img src="DatabarStream.aspx?data=MidaDex+streamed+128" alt="Code 128 streamed" />
</body>
</html>
