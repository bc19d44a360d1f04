namespace MidaDex.Windows.Forms.Databar_Barcode {
	/// <summary>
	/// Stands in for the GS1 DataBar encoder until it lands (it replaces this file): every
	/// DataBar symbology ends on the control's data error.
	/// </summary>
	public partial class Databar {
		private string VerifyUserData(string data) {
			DataErrors.ErrorDescription = "The DataBar encoder is not available yet";
			HRText = new System.Text.StringBuilder();
			return "";
		}

		private string GetDatabarBarWidths(string data) {
			DataErrors.ErrorDescription = "The DataBar encoder is not available yet";
			return "-1";
		}

		private string GetDatabarLimitedBarWidths(string data) {
			DataErrors.ErrorDescription = "The DataBar encoder is not available yet";
			return "-1";
		}

		private string GetDatabarExpandedBarWidths(string data) {
			DataErrors.ErrorDescription = "The DataBar encoder is not available yet";
			return "-1";
		}
	}
}
