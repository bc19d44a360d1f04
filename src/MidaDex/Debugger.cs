/*
 * Reports an exception: errorOut logs the header, the exception's source, message, inner exception
 * and stack trace to PropertyPageError.txt in the startup folder, then shows a message box, or a
 * fallback box if that fails.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace MidaDex {
    public class Debugger {
        public static void errorOut(string headerMesg, Exception ex) {
            string errMesg = "";
            string end = "";
            //generate the exception message
            try {
                if (!ReferenceEquals(ex, null)) {
                    // An exception that was never thrown has a null StackTrace, so ToString throws
                    // here and the catch uses the header as the message.
                    errMesg = ex.StackTrace.ToString();
                    end = ex.Source + " - " + ex.Message + " " + ex.InnerException;
                }
            }
            catch {
                end = headerMesg;
            }

            // File.CreateText overwrites any earlier log, so only the latest error is kept; a null
            // ex throws at TargetSite and reaches the fallback box.
            try {
                //Create error log
                StreamWriter sw = File.CreateText(Application.StartupPath + "\\PropertyPageError.txt");
                sw.WriteLine(headerMesg + ex.TargetSite.ToString());
                sw.WriteLine("-------------------------------------------------------------");
                sw.WriteLine(end);
                sw.WriteLine(errMesg);
                sw.WriteLine("-------------------------------------------------------------");
                //close the writer
                sw.Close();
                //notify the user
                MessageBox.Show(headerMesg + " unhandled error in (" + ex.TargetSite.ToString() + ")\n" + end, "ERROR - " + headerMesg);
            }
            catch (Exception e) {
                MessageBox.Show("Error reporting error: " + end + "\nin" + e.Source + " - " + e.Message + "\n" + e.StackTrace.ToString());
            }
        }
    }
}
