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
        // DataBarSuggestedHeight acts when SymbologyID is set after it, and Mono's page parser sets
        // a tag's attributes in no fixed order: the Truncated symbols set SymbologyID again here.
        truncated.SymbologyID = MidaDex.DatabarServerControl.DatabarBarcode.Symbologies.DatabarTruncated;
        ccTruncated.SymbologyID = MidaDex.DatabarServerControl.DatabarBarcode.Symbologies.DatabarTruncated;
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
    <h2>DataBar control: GS1 DataBar, PDF417 and MicroPDF417</h2>
    <db:DatabarBarcode ID="databar" runat="server" SymbologyID="Databar" DataToEncode="(01)20012345678909" />
    <db:DatabarBarcode ID="truncated" runat="server" DataBarSuggestedHeight="true" SymbologyID="DatabarTruncated" DataToEncode="(01)20012345678909" />
    <db:DatabarBarcode ID="stacked" runat="server" SymbologyID="DatabarStacked" DataToEncode="(01)00012345678905" />
    <db:DatabarBarcode ID="stackedOmni" runat="server" SymbologyID="DatabarStackedOmnidirectional" DataToEncode="(01)00034567890125" />
    <db:DatabarBarcode ID="limited" runat="server" SymbologyID="DatabarLimited" DataToEncode="(01)15012345678907" />
    <db:DatabarBarcode ID="expanded" runat="server" SymbologyID="DatabarExpanded" DataToEncode="(01)98898765432106(3202)012345(15)991231" />
    <db:DatabarBarcode ID="expandedStacked" runat="server" SymbologyID="DatabarExpanded" ExpandedStackedSegments="4" DataToEncode="(01)98898765432106(3202)012345(15)991231" />
    <db:DatabarBarcode ID="pdf417" runat="server" SymbologyID="PDF417" DataToEncode="MidaDex PDF417 0123456789" />
    <db:DatabarBarcode ID="microPdf417" runat="server" SymbologyID="MicroPDF417" DataToEncode="MidaDex MicroPDF417" />
    <h3>Composite symbols: the 2D component from CompositeData over each linear symbology</h3>
    <db:DatabarBarcode ID="ccUpcA" runat="server" SymbologyID="UPCa" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="03600029145" />
    <db:DatabarBarcode ID="ccUpcE" runat="server" SymbologyID="UPCe" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="0123456" />
    <db:DatabarBarcode ID="ccEan13" runat="server" SymbologyID="Ean13" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="590123412345" />
    <db:DatabarBarcode ID="ccEan8" runat="server" SymbologyID="Ean8" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="9638507" />
    <db:DatabarBarcode ID="ccCode128" runat="server" SymbologyID="Code128" ApplyTilde="true" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="(01)03600029145" />
    <db:DatabarBarcode ID="ccDatabar" runat="server" SymbologyID="Databar" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="(01)20012345678909" />
    <db:DatabarBarcode ID="ccTruncated" runat="server" DataBarSuggestedHeight="true" SymbologyID="DatabarTruncated" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="(01)20012345678909" />
    <db:DatabarBarcode ID="ccStacked" runat="server" SymbologyID="DatabarStacked" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="(01)00012345678905" />
    <db:DatabarBarcode ID="ccStackedOmni" runat="server" SymbologyID="DatabarStackedOmnidirectional" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="(01)00034567890125" />
    <db:DatabarBarcode ID="ccLimited" runat="server" SymbologyID="DatabarLimited" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="(01)15012345678907" />
    <db:DatabarBarcode ID="ccExpanded" runat="server" SymbologyID="DatabarExpanded" IsComposite="true" CompositeData="(21)ABC123" DataToEncode="(01)98898765432106(3202)012345" />
    <h3>Streamed by DatabarStream.aspx</h3>
    <img src="DatabarStream.aspx?data=MidaDex+streamed+128" alt="Code 128 streamed" />
    <img src="DatabarStream.aspx?symbology=DatabarStacked&amp;data=(01)00012345678905" alt="DataBar Stacked streamed" />
</body>
</html>
