/*
 * Static helpers that show message boxes captioned with the application's product name and append
 * exception details to an error log. ErrorMessage writes the log before showing the box, so the
 * entry exists while the dialog is still open.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DorteRa.Core
{
    public class MyApplication
    {

        // メッセージボックス
        public static void Message(Exception err)
        {
            Message(err.Message, err);
        }

        public static void Message(string message, Exception err)
        {
            MessageBox.Show(
                message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        // エラーメッセージボックス
        public static void ErrorMessage(Exception err)
        {
            WriteLog(err);
            MessageBox.Show(
                err.Message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        public static void ErrorMessage(string message, Exception err)
        {
            WriteLog(err);
            MessageBox.Show(
                message + "\r\n" + err.Message,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        public static void WriteLog(Exception err)
        {
            WriteLog(err.ToString());
        }

        public static void WriteLog(string message)
        {
            try
            {
                // Appends (second argument true) to err.log in the startup directory, writing a
                // timestamp line and then the message. Any exception while writing is caught and
                // dropped, so a failed write does not reach the caller.
                using (StreamWriter sw = new StreamWriter(Application.StartupPath + @"\err.log",true))
                {
                    sw.Write(DateTime.Now.ToString() + "\r\n" + message + "\r\n");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
