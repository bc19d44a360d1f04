namespace MidaDex.Windows.Forms.Databar_Barcode {
	/// <summary>
	/// The DataBar steps PaintEntryPoint calls, done by the shared DatabarEncoder: they set the data
	/// error, the human-readable text and what the drawing reads (SpecialCaseStackedOmni,
	/// numFinderPatterns).
	/// </summary>
	public partial class Databar {
		/// <summary>
		/// Checks the GS1 data; "" when it cannot be encoded, with the reason in DataErrors.
		/// </summary>
		private string VerifyUserData(string data) {
			string errorDescription, humanReadableText;
			string verified = DatabarEncoder.VerifyUserData(data, symbology == Symbologies.DatabarExpanded, out errorDescription, out humanReadableText);
			DataErrors.ErrorDescription = errorDescription;
			HRText = new System.Text.StringBuilder(humanReadableText);
			return verified;
		}

		private string GetDatabarBarWidths(string data) {
			return Rejected(DatabarEncoder.GetDatabarBarWidths(data, isComposite, out SpecialCaseStackedOmni));
		}

		private string GetDatabarLimitedBarWidths(string data) {
			SpecialCaseStackedOmni = false;
			return Rejected(DatabarEncoder.GetDatabarLimitedBarWidths(data, isComposite), "GS1 DataBar Limited encodes only a GTIN that starts with 0 or 1");
		}

		private string GetDatabarExpandedBarWidths(string data) {
			SpecialCaseStackedOmni = false;
			return Rejected(DatabarEncoder.GetDatabarExpandedBarWidths(data, expandedStackedSegments, isComposite, out numFinderPatterns), "Too much data for GS1 DataBar Expanded");
		}

		/// <summary>
		/// Passes the widths on, setting the data error when the encoder rejected the data ("-1").
		/// </summary>
		private string Rejected(string widths, string reason = "The data cannot be encoded in this symbology") {
			if (widths == "-1")
				DataErrors.ErrorDescription = reason;
			return widths;
		}
	}
}
