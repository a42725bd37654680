/*
 * Appends timestamped lines to a text file. The static FilePath is set by constructing a log
 * instance, and each Write call opens the file, writes one Encoding.Default line and closes it.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;


namespace MyDesk
{
    public class log
    {
       
        public static string FilePath;
        public log(string path)
        {
            FilePath = path;
        }
       
        //写
        public static void Write(string txt)
        {
            FileStream myfs;
            // Entry format: current time, four spaces, text, CRLF.
            byte[] txtbyte = Encoding.Default.GetBytes(DateTime.Now.ToString() + "    " + txt + "\r\n");
            if (!File.Exists(FilePath))
            {
                myfs = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite);
            }
            else
                myfs = new FileStream(FilePath, FileMode.Append);

            myfs.Write(txtbyte, 0, txtbyte.Length);
            myfs.Close();
        }

    }

   

}
