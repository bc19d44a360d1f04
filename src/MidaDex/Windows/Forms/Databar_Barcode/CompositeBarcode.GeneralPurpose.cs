namespace MidaDex.Windows.Forms.Databar_Barcode
{
    public partial class CompositeBarcode
    {
        /// <summary>
        /// The general-purpose compaction of the data of a DataBar Expanded symbol, which follows
        /// bitsBefore bits. numericLast tells whether it ends in numeric mode, for the padding. With no
        /// composite columns there is no composite capacity, so a last lone digit always comes out
        /// with FNC1 in 7 bits; DatabarEncoder shortens it where the symbol has room for 4 only.
        /// </summary>
        internal static string CompactGeneralPurposeField(string data, int bitsBefore, out bool numericLast)
        {
            CompositeBarcode compaction = new CompositeBarcode("", 0);
            compaction.GeneralPurposeData = data;
            string bits = compaction.DoGeneralPurposeCompaction(bitsBefore);
            numericLast = compaction.blnNumericLastCompaction;
            return bits;
        }
    }
}
